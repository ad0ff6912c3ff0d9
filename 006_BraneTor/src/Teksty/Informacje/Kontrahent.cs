/*
 * Builds the informational and validation texts for customer data: import and export results,
 * wrong NIP, REGON or PESEL formats, legacy-value warnings and search feedback. Fixed texts are
 * static getters over Messages, and some are joined with Environment.NewLine into two lines. Texts
 * that take a value are static methods that insert it by string.Format or by plain concatenation.
 * The three field-format properties all route through BlednyFormatDanych, so one template governs
 * them.
 */
namespace BraneTor.Teksty.Informacje
{
    public abstract class Kontrahent
    {
        public static string ExportPowodzenie { get { return Messages.eksportZakonczonyPowodzeniem; } }
        public static string ImportPowodzenie { get { return Messages.importZakonczonyPowodzeniem; } }

        public static string DrukNiePosiadaFunkcjiImportuDanychKontrahentow 
        { 
            get 
            { 
                return Messages.drukNiePosiadaFunkcjiImportowaniaDanychKontrahentow;
            } 
        }

        /// <summary>
        /// The second line is the shared Messages.suwakKontrahent entry, which
        /// KontrahentNiePosiadaRelacjiDoImportu also appends.
        /// </summary>
        public static string KontrahentNiePosiadaKontaktowDoImportu
        {
            get
            {
                return Messages.kontrahentNiePosiadaKontaktowDoImportu
                       + System.Environment.NewLine
                       + Messages.suwakKontrahent;
            }
        }

        public static string KontrahentNiePosiadaRelacjiDoImportu
        {
            get
            {
                return Messages.kontrahentNiePosiadaRelacjiDoImportu
                       + System.Environment.NewLine
                       + Messages.suwakKontrahent;
            }
        }

        public static string WartoscPrzedKonwersjaDoEDeklaracji { get { return Messages.wartoscWPolu; } }
        public static string BlednyNIP { get { return BlednyFormatDanych(Messages.NIP); } }
        public static string BlednyREGON 
        { 
            get 
            { 
                return BlednyFormatDanych(pole: Messages.REGON);
            } 
        }
        public static string BlednyPESEL { get { return BlednyFormatDanych(Messages.PESEL); } }

        /// <summary>
        /// Example: BlednyNIP passes Messages.NIP, which lands in the template's {0}. A null pole
        /// is formatted as an empty string.
        /// </summary>
        public static string BlednyFormatDanych(string pole)
        {
            return string.Format(Messages.niepoprawnyFormatZTaksaPiaty_Format2, pole);
        }

        public static string WykrytoStareWartosciKontrahentow { get {
                return Messages.wykrytoKontrahentowPosiadajacychSTARE + System.Environment.NewLine
                       + Messages.wymaganaKonwersjaBazyKontrahentow;
        } }
        
        public static string BrakWynikowWyszukiwania(string fraza)
        {
            return string.Format(Messages.brakWynikowDlaWyszukiwaniaFraza_Format1, fraza);
        }

        public static string SearchValueCantBeEmpty
        {
            get
            {
                return Messages.fraszaNieMozeBycPusta;
            }
        }

        /// <summary>
        /// Joins by concatenation, not string.Format: the prefix, then searchBy, then the suffix. A
        /// null searchBy adds nothing.
        /// </summary>
        public static string WrongSearchValue(string searchBy)
        {
            return Messages.fraszaWyszukiwaniaNiePrawidlowa + searchBy + Messages.format_proba_optymalizacja;
        }

        public static string NoRecordFromGUS
        {
            get
            {
                return Messages.brakDanych;
            }
        }
    }
}
