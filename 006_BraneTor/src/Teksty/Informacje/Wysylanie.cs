/*
 * Provides the texts about sending forms: progress and completion, a missing send configuration,
 * the sender being set by the mail program, and instructions for opening a file in TXT or HTML
 * form. The instruction texts are assembled from several Messages entries plus the current
 * LinkBraneTor setting, so they can differ between reads.
 */
namespace BraneTor.Teksty.Informacje
{
    public abstract class Wysylanie
    {
        public static string InformacjaTrwaWysylanie { get { return Messages.trwaWysylanie; } }

        /// <summary>
        /// Literal text, not taken from Messages.
        /// </summary>
        public static string BrakKonfiguracjiWysylaniaDrukow => "Nie skonfigurowano sposobu wysyłania druków. Wybierz go w ustawieniach.";

        public static string SendingMessageCompleted { get { return Messages.wysylanieZakonczono; } }

        public static string InformacjaWysylanieNadawcaBedzieUstawionyWProgramiePocztowym
        {
            get
            {
                return Messages.emailPotwierdzenieNadawcaBedzieUstawionyWDomyslnymProgramiePocztowym;
            }
        }

        /// <summary>
        /// Each access reads LinkBraneTor at call time, so the link shown follows its current
        /// value.
        /// </summary>
        public static string InformacjaJakOtworzycPlikNordazoWersjaTxt
        {
            get
            {
                return Messages.jakOtworzycPlikJakoNordazo 
                        + System.Environment.NewLine 
                        + Messages.formatJakOtworzycPlikJakoNordazoWersjaTXT_format2 
                        + Messages.jakOtworzycPlikJakoNordazo
                        + System.Environment.NewLine
                        + Messages.jakOtworzycPlikJakoNordazoOpcja1
                        + WzoryDrukowUstawienia.Ustawienia.LinkBraneTor
                        + Messages.format_proba_optymalizacja;
            }
        }

        /// <summary>
        /// Same pattern as the TXT variant but with the HTML entry. The _format2 entry is
        /// concatenated, not passed to string.Format.
        /// </summary>
        public static string InformacjaJakOtworzycPlikNordazoWersjaHtml
        {
            get
            { 
                return Messages.jakOtworzycPlikJakoNordazo
                                + System.Environment.NewLine
                                + Messages.formatJakOtworzycPlikJakoNordazoWersjaHTML_format2
                                + WzoryDrukowUstawienia.Ustawienia.LinkBraneTor
                                + Messages.format_proba_optymalizacja;
            }
        }
    }
}
