/*
 * Checks text typed into form controls against rules chosen by the control's ZakresZnakow.
 * IsInputTextValid judges a single keystroke or paste before it is applied, while IsTextValid
 * judges the finished value and returns a ValidationInfo with a message. Both pick a regex pattern
 * from the Teksty.Ogolne text resources and build decimal patterns around the decimal separator.
 * They then apply extra checks on that separator and on the allowed number of decimal places
 * through LiczbaZnakowPoPrzecinku. The separator field is shared state: it is read once from the
 * regional settings and may be swapped for its regex form by either method.
 */
using System;
using System.Linq;
using BraneTorSharedEntities;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Globalization;
using CheckingVatStatus;
using WzoryDrukowUstawienia;

namespace DrukProject.Validators
{
    /// <summary>
    /// Jest to konstruktor tak naprawdę klasy statycznej, ale z racji tego, iż klasy statyczne nie mogą być przekazywane
    /// jako parametr w xaml, zatem kod zawarty w tej klasie musi znaleźć sie w klasie, która nie jest statyczna, ale posiada tylko jedną instancje, która jest tworzona
    /// w zasobach i używana w całej aplikacji.
    /// </summary>
    public class TextBoxValidator
    {
        /// <summary>
        /// Decimal separator used both inside regex patterns and in plain string searches. It is
        /// set in the constructor and may be replaced by the decimal cases of both validation
        /// methods, after which the replaced value stays for all later calls on this instance.
        /// </summary>
        private String separator;

        public TextBoxValidator()
        {
            // Read from the application's regional settings singleton, so validation follows
            // whatever culture those settings hold when the validator is created.
            separator = UstawieniaRegionalne.Instance.CultureInfo.NumberFormat.NumberDecimalSeparator;
        }

        /// <summary>
        /// Returns whether tekstWpisany may be inserted at pozycjaKursora into tekstObecny. The
        /// stages run in order: a pattern match on the inserted text alone, then a position rule
        /// for one special text. Numeric ranges add a once-only rule for that text, and decimal
        /// ranges add separator and decimal-place limits. Each stage returns early once nothing
        /// further applies, so an earlier failure is never overturned.
        /// </summary>
        public Boolean IsInputTextValid(String tekstObecny, String tekstWpisany, Int32 pozycjaKursora, Kontrolka kontrolkaDruk)
        {
            Boolean wynik = true;
            String pattern = String.Empty;
            ZakresZnakow zakresZnakow = kontrolkaDruk.ZakresZnakow;
            switch (zakresZnakow)
            {
                case ZakresZnakow.LiczbyCalkowite:
                    pattern = Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaCalkowita;
                    break;
                case ZakresZnakow.LiczbyDodatniecalkowite:
                    pattern = Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaCalkowitaDodatnia;
                    break;
                case ZakresZnakow.LiczbyUjemnecalkowite:
                    pattern = Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaCalkowita;
                    break;
                case ZakresZnakow.LiczbyRzeczywiste:
                case ZakresZnakow.LiczbyUjemneRzeczywiste:
                    // When the separator equals the plain comma resource, it is replaced by the
                    // resource meant for use inside a regex before being concatenated into the
                    // pattern. The field keeps the new value afterwards.
                    if (separator == Teksty.Ogolne.Instance.Pust_NieRegex_PrzecinkowySeparatorDziesietny)
                    {
                        separator = Teksty.Ogolne.Instance.Pust_Regex_PrzecinkowySeparatorDziesietny;
                    }
                    pattern = String.Concat(
                           Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaDziesietna_CzesciaPoczatkowa
                           , separator
                           , Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaDziesietna_CzesciaKoncowa);
                    break;
                case ZakresZnakow.LiczbyDyskretne:
                    if (separator == Teksty.Ogolne.Instance.Pust_NieRegex_PrzecinkowySeparatorDziesietny)
                    {
                        separator = Teksty.Ogolne.Instance.Pust_Regex_PrzecinkowySeparatorDziesietny;
                    }
                    pattern = String.Concat(
                           Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaDziesietna_CzesciaPoczatkowa
                           , separator
                           , Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaDziesietnaDodatnia_CzesciaKoncowa);
                    break;
                case ZakresZnakow.Nip:
                    pattern = Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_Nip;
                    break;
                case ZakresZnakow.Pesel:
                    pattern = Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_Pesel;
                    break;
                case ZakresZnakow.Regon:
                    pattern = Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_Regon;
                    break;
                default:
                    break;
            }

            // Ranges without a pattern, such as the default case, skip the match, so any text
            // passes this stage.
            if (!String.IsNullOrEmpty(pattern))
            {
                Regex regex = new Regex(pattern);
                if (!regex.IsMatch(tekstWpisany))
                {
                    wynik = false;
                }
            }

            // This text is accepted only at position 0 for the four ranges listed.
            // LiczbyDodatniecalkowite and LiczbyDyskretne are not in the list, so their cursor
            // position is not checked here.
            if (wynik && tekstWpisany == Teksty.Ogolne.Instance.Pust_Regex_WzoryWyrazen_LiczbaCalkowita)
            {
                //znak dopuszczalny tylko na początku
                if ((zakresZnakow == ZakresZnakow.LiczbyCalkowite
                    || zakresZnakow == ZakresZnakow.LiczbyRzeczywiste
                    || zakresZnakow == ZakresZnakow.LiczbyUjemnecalkowite
                    || zakresZnakow == ZakresZnakow.LiczbyUjemneRzeczywiste)
                    && pozycjaKursora != 0)
                {
                    wynik = false;
                }
            }

            if (!wynik)
            {
                return wynik;
            }

            // Ranges outside the numeric ones, such as Nip, Pesel and Regon, end here with only
            // the pattern result.
            if (zakresZnakow != ZakresZnakow.LiczbyCalkowite
                && zakresZnakow != ZakresZnakow.LiczbyRzeczywiste
                && zakresZnakow != ZakresZnakow.LiczbyDodatniecalkowite
                && zakresZnakow != ZakresZnakow.LiczbyUjemnecalkowite
                && zakresZnakow != ZakresZnakow.LiczbyDyskretne
                && zakresZnakow != ZakresZnakow.LiczbyUjemneRzeczywiste)
            {
                return wynik;
            }

            // Rejects the text when the field already contains it, so it appears at most once.
            if (tekstWpisany == Teksty.Ogolne.Instance.Pust_Regex_WzoryWyrazen_LiczbaCalkowita)
            {
                //znak może wystąpić tylko raz
                if (tekstObecny.Contains(Teksty.Ogolne.Instance.Pust_Regex_WzoryWyrazen_LiczbaCalkowita))
                {
                    wynik = false;
                }
            }

            // Integer ranges stop here; the separator and decimal-place checks below apply only to
            // the three decimal ranges.
            if (zakresZnakow != ZakresZnakow.LiczbyRzeczywiste
                && zakresZnakow != ZakresZnakow.LiczbyDyskretne
                && zakresZnakow != ZakresZnakow.LiczbyUjemneRzeczywiste)
            {
                return wynik;
            }

            // A second separator is rejected. wynik is not returned at once, so the check below
            // still runs, but it can only keep the result false.
            if (tekstWpisany == separator)
            {
                //przecinek może być tylko jeden
                if (tekstObecny.Contains(separator))
                {
                    wynik = false;
                }

            }

            // When the field already has a separator, only typing to the right of it is limited by
            // LiczbaMiejscPoPrzecinku.
            if (tekstObecny.Contains(separator))
            {
                Int32 pozycjaPrzecinka = tekstObecny.IndexOf(separator);
                if (pozycjaKursora > pozycjaPrzecinka)
                {
                    //jesteśmy już za przecinkiem
                    String tekstPoTestWpisaniu = tekstObecny + tekstWpisany;

                    if (LiczbaZnakowPoPrzecinku(tekstPoTestWpisaniu) > kontrolkaDruk.LiczbaMiejscPoPrzecinku)
                    {
                        //liczba znaków po przecinku jest za duża
                        wynik = false;
                    }
                }
            }
            else
            {
                //przecinka nie ma, wstawienie go nie może dać zbyt wielu znaków po przecinku
                if (tekstWpisany == separator)
                {
                    // Inserting the separator turns everything right of the cursor into decimals.
                    // Example: "12345" with the cursor at 2 leaves "345", three characters, so
                    // with two places allowed the separator is refused.
                    if (tekstObecny.Substring(pozycjaKursora).Length > kontrolkaDruk.LiczbaMiejscPoPrzecinku)
                        return false;
                }
            }

            return wynik;
        }

        /// <summary>
        /// Checks a complete value and returns a ValidationInfo that starts valid with an empty
        /// message. On failure Status becomes false, and Komunikat holds a specific message for the
        /// two negative ranges or the general invalid-value message otherwise. It uses the
        /// complete-value patterns, including a separate one for LiczbyUjemnecalkowite.
        /// </summary>
        public ValidationInfo IsTextValid(String text, Kontrolka kontrolkaDruk)
        {
            ValidationInfo validationInfo = new ValidationInfo(true, String.Empty);
            String pattern = String.Empty;
            String information = String.Empty;
            switch (kontrolkaDruk.ZakresZnakow)
            {
                case ZakresZnakow.LiczbyCalkowite:
                    pattern = Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaCalkowitaKompletna;
                    break;
                case ZakresZnakow.LiczbyDodatniecalkowite:
                    pattern = Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaCalkowitaDodatniaKompletna;
                    break;
                case ZakresZnakow.LiczbyUjemnecalkowite:
                    pattern = Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaCalkowitaUjemnaKompletna;
                    information = Teksty.Bledy.Druk.BladWpisanaWartoscMusiBycUjemnaICalkowita;
                    break;
                case ZakresZnakow.LiczbyRzeczywiste:
                    // Same swap as in IsInputTextValid. Because the field is shared, a swap made
                    // in either method also affects the other.
                    if (separator == Teksty.Ogolne.Instance.Pust_NieRegex_PrzecinkowySeparatorDziesietny)
                    {
                        separator = Teksty.Ogolne.Instance.Pust_Regex_PrzecinkowySeparatorDziesietny;
                    }
                    pattern = String.Concat(Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaDziesietnaKompletna_CzesciaPoczatkowa, separator, Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaDziesietnaKompletna_CzesciaKoncowa);
                    break;
                case ZakresZnakow.LiczbyDyskretne:
                    if (separator == Teksty.Ogolne.Instance.Pust_NieRegex_PrzecinkowySeparatorDziesietny)
                    {
                        separator = Teksty.Ogolne.Instance.Pust_Regex_PrzecinkowySeparatorDziesietny;
                    }
                    pattern = String.Concat(Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaDziesietnaDodatniaKompletna_CzesciaPoczatkowa, separator, Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaDziesietnaKompletna_CzesciaKoncowa);
                    break;
                case ZakresZnakow.LiczbyUjemneRzeczywiste:
                    if (separator == Teksty.Ogolne.Instance.Pust_NieRegex_PrzecinkowySeparatorDziesietny)
                    {
                        separator = Teksty.Ogolne.Instance.Pust_Regex_PrzecinkowySeparatorDziesietny;
                    }
                    pattern = String.Concat(Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaDziesietnaUjemnaKompletna_CzesciaPoczatkowa, separator, Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_LiczbaDziesietnaKompletna_CzesciaKoncowa);
                    information = Teksty.Bledy.Druk.BladWpisanaWartoscMusiBycUjemna;
                    break;
                case ZakresZnakow.Nip:
                    pattern = Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_NipKompletny;
                    break;
                case ZakresZnakow.Pesel:
                    pattern = Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_PeselKompletny;
                    break;
                case ZakresZnakow.Regon:
                    pattern = Teksty.Ogolne.Instance.Pust_NieRegex_WzoryWyrazen_RegonKompletny;
                    break;
                default:
                    break;
            }
            // Without a pattern, this stage always reports the value as valid.
            if (!string.IsNullOrEmpty(pattern))
            {
                Regex regex = new Regex(pattern);
                if (!regex.IsMatch(text))
                {
                    validationInfo.Status = false;
                    if (!String.IsNullOrEmpty(information))
                        validationInfo.Komunikat = information;
                    else
                        validationInfo.Komunikat = Teksty.Bledy.Druk.BladPoleNieprawidlowaWpisanaWartosc;
                }
            }
            // The decimal-place limit is checked only after the pattern has passed. Its failure
            // always uses the general message, even for LiczbyUjemneRzeczywiste.
            if (validationInfo.Status
                && (kontrolkaDruk.ZakresZnakow == ZakresZnakow.LiczbyRzeczywiste
                    || kontrolkaDruk.ZakresZnakow == ZakresZnakow.LiczbyDyskretne
                    || kontrolkaDruk.ZakresZnakow == ZakresZnakow.LiczbyUjemneRzeczywiste))
            {
                if (LiczbaZnakowPoPrzecinku(text) > kontrolkaDruk.LiczbaMiejscPoPrzecinku)
                {
                    validationInfo.Status = false;
                    validationInfo.Komunikat = Teksty.Bledy.Druk.BladPoleNieprawidlowaWpisanaWartosc;
                }
            }
            return validationInfo;
        }

        /// <summary>
        /// Asks the VAT status service about the given NIP. It fails only when the lookup succeeds
        /// and reports a status other than PODMIOT_VAT_CZYNNY; a lookup that does not succeed
        /// leaves the result valid. Komunikat stays empty in both outcomes.
        /// </summary>
        public ValidationInfo IsActiveVatPayer(String text)
        {
            ValidationInfo validationInfo = new ValidationInfo(true, String.Empty);
            var result = VatStatus.CheckSubjectVatStatus(text, null, CheckingVatStatus.Enums.VatStatusApiMethod.SEARCH_BY_NIP, true, ProductServerAddressManager.Instance);
            if (result.Status.Success)
            {
                if (result.ResultStatusKind != BazaKontrahentowProject.Enums.VatStatusKind.PODMIOT_VAT_CZYNNY)
                {
                    validationInfo.Status = false;
                }
            }
            return validationInfo;
        }

        /// <summary>
        /// Returns the number of pieces produced by splitting on the separator, which is one more
        /// than the separator count. With "," as separator, "1,2,3" gives 3, and text without a
        /// separator gives 1.
        /// </summary>
        public Int32 LiczbaSeparatorowDziesietnych(String text)
        {
            String[] listaZnakow = text.Split(new String[] { separator }, StringSplitOptions.None);
            return listaZnakow.Length;
        }

        /// <summary>
        /// Counts the characters after the last separator, or returns 0 when there is none. Example
        /// with ",": "12,345" has the separator at index 2, so the result is 6 - 2 - 1 = 3.
        /// </summary>
        public Int32 LiczbaZnakowPoPrzecinku(String tekst)
        {
            if (tekst.Contains(separator))
            {
                int pozycjaPrzecinka = tekst.LastIndexOf(separator);
                return tekst.Length - pozycjaPrzecinka - 1;
            }
            return 0;
        }

    }
}
