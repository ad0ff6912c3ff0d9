/*
 * Holds one static text, fetched by id from the general lookup on each read.
 */
namespace DrukProject.Teksty
{
    public static class General
    {
        public static string FunkcjonalnoscDostepnaKomercyjnie
        {
            get { return DrukTekstyLanguageHelper.GetGeneralText(5392); }
        }
    }
}
