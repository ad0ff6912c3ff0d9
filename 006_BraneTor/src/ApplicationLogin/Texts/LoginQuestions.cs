/*
 * Exposes the delete-confirmation question text by reading LoginWindowTitle.ConfirmDelete on every
 * get.
 */
namespace BraneTor.ApplicationLogin.Texts
{
    public static class LoginQuestions
    {
        public static string ConfirmDelete
        {
            get
            {
                return Texts.LoginWindowTitle.ConfirmDelete;
            }
        }
    }
}
