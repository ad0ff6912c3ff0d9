/*
 * Supplies the fixed user-facing texts for the internet connection check. The error, info and
 * question messages are static getters, and two methods format a message around a tested address.
 * Nothing holds state, so each call returns a string without side effects.
 */
namespace BraneTor.InternetConnection.Texts
{
    public class InternetConnectionTexts
    {
        #region -- Errors --

        public static string Error_NoInternetConnection
        {
            get { return "Brak połączenia z internetem";}
        }

        public static string Error_NoInternetConnection_CheckDetails
        {
            get { return "Sprawdź szczegóły połączenia z internetem, które powodują niemożność skorzystania z programu";}
        }

        public static string Info_NoInternetConnection_MessageHeader
        {
            get { return "Do poprawnego działania aplikacja wymaga połączenia z internetem"; }
        }

        public static string Info_NoInternetConnection_WindowTitle
        {
            // This title reuses the error text, so editing Error_NoInternetConnection also changes
            // this window title.
            get { return Error_NoInternetConnection; }
        }
        
        public static string Info_CheckingInternetConnection_WindowTitle
        {
            get { return "Sprawdzanie Połączenia z Internetem"; }
        }

        public static string Question_NoInternetConnection_Refresh
        {
            get { return "Czy chcesz ponowić proces sprawdzenia połączenia z internetem?"; }
        }


        public static string Info_CheckingInternetConnectionWithAddress(string address)
        {
            // The address fills the {0} slot, and a null address leaves that slot empty rather
            // than throwing.
            return string.Format("Testowe połączenie z adresem {0}", address);
        }

        public static string Info_CheckingInternetConnectionWithAddress_WorksOK(string address)
        {
            return string.Format("Połączenie z adresem {0} przebiegło pomyślnie", address);
        }

        public static string Error_ThereStillAreConnectionErrors_SummaryMessage
        {
            // Unlike the other texts, this one carries inline <i> tags, so a plain-text display
            // would show them literally.
            get { return "<i>Mimo ponownej próby</i>, występujące błędy połączenia uniemożliwiają korzystanie z aplikacji"; }
        }
        #endregion
    }
}
