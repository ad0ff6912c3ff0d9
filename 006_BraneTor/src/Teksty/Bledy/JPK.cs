/*
 * Holds one JPK error text, the shared document-deletion message.
 */
namespace BraneTor.Teksty.Bledy
{
    public static class JPK
    {
        public static string ErrorDeleting { get { return Messages.bladPodczasPróbyUsunieciaDokumentu; } }
    }
}
