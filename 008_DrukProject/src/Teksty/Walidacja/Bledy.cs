/*
 * Provides validation messages as static properties; each getter reads its texts by id from
 * DrukTekstyLanguageHelper on every access and keeps no state.
 */
using System;
namespace DrukProject.Teksty.Walidacja
{
    /// <summary>
    /// Zawiera informacje dotyczące tekstów widocznych w sytuacjach problemowych z walidacją popranwości danych
    /// </summary>
    public abstract class Bledy
    {
        public static string QuestionFoundValidationErrorsStopPrinting
        {
            get {
                // A validation text, then a line break, then a question text, so one string
                // carries both the problem and the question.
                return DrukTekstyLanguageHelper.GetWalidacjaText(5508) + Environment.NewLine +
                       DrukTekstyLanguageHelper.GetPytanieText(5620);
            }
        }

        public static string QuestionFoundValidationErrorsStopImportIncomeDocument
        {
            get {
                // Built in the same two parts as above, using different ids.
                return DrukTekstyLanguageHelper.GetWalidacjaText(5748) + Environment.NewLine +
                       DrukTekstyLanguageHelper.GetPytanieText(5944);
            }
        }

        public static string Puste
        {
            get { return DrukTekstyLanguageHelper.GetWalidacjaText(6010); }
        }

        public static string Wypelnione
        {
            get { return DrukTekstyLanguageHelper.GetWalidacjaText(6060); }
        }
        
    }

}
