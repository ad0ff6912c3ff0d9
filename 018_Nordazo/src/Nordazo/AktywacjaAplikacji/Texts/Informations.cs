/*
 * Supplies the Polish texts of the activation window: tooltips, descriptions, consent statements,
 * data-controller notices, window and button titles, purchase contact text and expiry notices.
 * Most members are static read-only properties returning fixed strings. One method builds the
 * near-expiry warning from a day count, adding a suffix it picks itself and a day word from
 * DrukProgramMechanizmy.LiczbaDniOdmiana. Line breaks come either from Environment.NewLine or from
 * hard-coded \r\n, and some texts mix both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WzoryDrukowMechanizmy;

namespace Nordazo.AktywacjaAplikacji.Texts
{
    public abstract class Informations
    {
        /// <summary>
        /// A static field of this abstract type, so it can hold only null or an instance of a
        /// derived class. It starts as null, and internal limits access to this assembly and its
        /// friend assemblies.
        /// </summary>
        internal static Informations Instance;

        public static string ActivationInfoToolTipText => "Informacje o aktywacji aplikacji";
        
        public static string ActivationLicenseRelease => "Aktywacja aplikacji" + Environment.NewLine +
                                                         "Jeżeli licencja została już uruchomiona, konieczna będzie deaktywacja i zwolnienie licencji.";
        
        /// <summary>
        /// Opens with the same sentence as ActivationNonCommercialDescription. This one keeps both
        /// sentences on one line, joined by a trailing space; the non-commercial text breaks them
        /// with Environment.NewLine.
        /// </summary>
        public static string ActivationDescription => "Aplikacja posiada okres próbny, po którym konieczna jest jej aktywacja. " +
                                                      "Aktywacja aplikacji możliwa jest tylko poprzez dostęp do Internetu, bez tego dostępu niemożliwa.";

        public static string ActivationNonCommercialDescription => "Aplikacja posiada okres próbny, po którym konieczna jest jej aktywacja." + Environment.NewLine +
                                                                   "Aktywacja aplikacji możliwa jest online, konieczny dostęp do Internetu.";

        public static string ActivationFooter => "W celu wykonania aktywacji lub rejestracji wymagane jest wypełnienie i zatwierdzenie oświadczeń poniżej.";
        
        /// <summary>
        /// The three TrescZgoda texts pair by name and wording with the BladWymaganaZgoda messages
        /// in Errors, so edits to one of a pair usually mean editing the other.
        /// </summary>
        public static string TrescZgodaPrzetwarzanieDanych => "Oświadczam, że zapoznałem się z przedstawionymi mi informacjami pisemnymi na temat przetwarzania moich danych osobowych podanych w deklaracji woli zawarcia umowy i umowie, w tym informacjami na temat moich praw.";
        
        public static string TrescZgodaEmailOtrzymywanieOdNordazo => "Wyrażam zgodę na otrzymywanie informacji handlowych od NORDAZO Group sp. z o.o. z siedzibą w Przykładowie przy ul. Przykładowej 1. na wskazany przez mnie adres poczty elektronicznej.";
        
        public static string TrescZgodaEmailOtrzymywanieOdInni => "Jestem świadomy, że w każdej chwili będę mógł wycofać zgodę na otrzymywanie informacji handlowych od NORDAZO Group sp. z o.o., klikając w link wycofania zgody, którego otrzymam wraz z przesłaną informacją handlową lub poprzez wysłanie wiadomości e-mail na adres abonenci@firma.example.";

        public static string TrescAdministratoremDanych => "Administratorem Twoich danych osobowych jest NORDAZO Group sp. z o.o. z siedzibą w Przykładowie przy ul. Przykładowej 1 i ponadto w zależności od tego, którą z naszych Aplikacji przyjmiesz:" +
                                                           "- jeżeli przyjmiesz Aplikację 120 to Twoimi danymi administratorem wraz z nami jest NORDAZO Software sp. z o.o., z siedzibą w Przykładowie przy ul. Przykładowej 1," +
                                                           "- jeżeli przyjmiesz Aplikację 150 to Twoimi danymi administratorem wraz z nami jest NORDAZO Accounting sp. z o.o., z siedzibą w Przykładowie przy ul. Testowej 2";

        public static string TrescAdministratoremDanychNiekomercyjny => "Administratorem Twoich danych osobowych jest NORDAZO Group sp. z o.o. z siedzibą w Przykładowie przy ul. Przykładowej 1.\r\n" +
                                                           "Administratorem danych przetwarzanych na potrzeby realizacji umów zapisu na szkolenia z wykorzystaniem aplikacji jest NORDAZO Group sp. z o.o.";
        
        public static string PrzyjmujeDoWiadomosci => "Przyjmuję do wiadomości, że moje dane osobowe są przetwarzane ponadto na zasadach określonych w Umowie Licencyjnej oraz Zasadach związanych z przetwarzaniem.\r\n" +
                                                      "Informacje nt. zasad przetwarzania danych dostępne na www.firma.example.";

        public static string AplikacjaKomercyjnaJestJuzAktywowana => "Aplikacja już została skutecznie aktywowana. Aplikacja uruchomiona jest za pośrednictwem przeglądarki Internet lub pulpitu zdalnego (usługa Windows Terminal Service/Remote Desktop Server).";

        public static string TytulOknoRejestracja => "Rejestracja aplikacji";

        public static string TytulOknoAktywacja => "Aktywacja aplikacji";

        public static string TytulOknoPrzedluzenie => "Przedłużenie licencji";

        /// <summary>
        /// TytulPrzyciskRejestracja and TytulPrzyciskAktywacja return the same text, as do the two
        /// NaglowekPoleLicencja headers and the two TytulAplikacja titles below. They are separate
        /// properties, so editing one leaves the other unchanged.
        /// </summary>
        public static string TytulPrzyciskRejestracja => "Aktywuj";

        public static string TytulPrzyciskAktywacja => "Aktywuj";

        public static string NaglowekPoleLicencjaRejestracja => "Wypełnij poniższe informacje o aplikacji";

        public static string NaglowekPoleLicencjaRejestracjaIAktywacja => "Wypełnij poniższe informacje o aplikacji";

        public static string NaglowekPoleDaneRejestracja => "Podaj informacje o Użytkowniku systemu";

        public static string NaglowekPoleDaneAktywacja => "Podaj inne informacje";

        public static string TytulAplikacjaKomercyjna => "Aktywacja aplikacji";
        
        public static string TytulAplikacjaNieKomercyjna => "Aktywacja aplikacji";

        public static string InformacjaAktywacjaZblizajacySieKoniecZamow => "Wykryto zbliżającą się datę wygaśnięcia aplikacji";

        public static string TytulOknaWaznoscLicencji => "Sprawdzenie daty wygaśnięcia licencji";

        public static string TytulOknaBladOtwarcia => "Błąd otwarcia nowego okna";

        public static string InformacjaBladOtwarcia => "Otwarcie nowego okna nie mogło zostać wykonane aplikacja zostanie zamknięta," + Environment.NewLine +
                                                       "prosimy spróbować ponownie otworzyć plik z przekazanym kontekstem użytkownika lub uruchomić aplikację z pominięciem przekazania kontekstu.";
        public static string InformacjaOZakupieniuLicencji => "Licencja aplikacji" + Environment.NewLine +
                                                              "wymagana jest aktywacja potwierdzona przez pracownika NORDAZO";
        
        /// <summary>
        /// Mixes Environment.NewLine with a literal \r\n. The text stops after 'pod numerem';
        /// NrTelefonu's value starts with a phone number, followed by \r\n and the closing clause.
        /// </summary>
        public static string InformacjaJakZakupic => "W celu zakupienia aplikacji prosimy" + Environment.NewLine +
                                                     "o kontakt na adres \r\n" +
                                                     "promocja@firma.example lub telefonicznie pod numerem";

        public static string NrTelefonu => "+48 00 000 00 00\r\n" +
                                           "w celu określenia odpowiedniej oferty.";

        public static string InformacjaAktywacjaZblizajacySieKoniec(int liczbaDni)
        {
            // s comes from DrukProgramMechanizmy.LiczbaDniOdmiana and is placed after the number;
            // this method does not inspect it.
            string s = DrukProgramMechanizmy.LiczbaDniOdmiana(liczbaDni);
            string suffix = String.Empty;
            // C# remainders keep the dividend's sign. A negative count such as -3 gives -3 for
            // both values, matches no branch, and leaves suffix empty.
            var lastTwoDigits = liczbaDni % 100;
            int lastDigit = liczbaDni % 10;
            List<int> lastDigitsMnoga = new List<int> { 2, 3, 4 };
            List<int> lastDigitsDlaMe = new List<int> { 0, 1, 5, 6, 7, 8, 9 };
            // The order of tests matters. 1 is tested first because its last digit is also in
            // lastDigitsDlaMe. The 12–14 test precedes the {2,3,4} list so that 12, 13 and 14 get
            // 'ni' rather than 'e'. Traces: 1 gives 'eń'; 0, 5, 11, 21 and 100 give 'ni'; 22 gives
            // 'e'. Together the two lists cover every last digit, so any non-negative count gets a
            // suffix.
            if (liczbaDni == 1)
                suffix = "eń";
            else if ((lastTwoDigits >= 12 && lastTwoDigits <= 14) || lastDigitsDlaMe.Contains(lastDigit))
                suffix = "ni";
            else if (lastDigitsMnoga.Contains(lastDigit))
                suffix = "e";
            // The suffix sits between 'za ' and the number, with one space after each, so for 3
            // days the middle reads 'za e 3 ' followed by s. Hard-coded \r\n breaks come before
            // 'wygaśnie' and before ' od momentu'.
            return "Aplikacja wymagająca aktywacji, jej żywotność\r\nwygaśnie za " + suffix + " " + liczbaDni + " " + s +
                   "\r\n od momentu jej aktywacji.";
        }

        /// <summary>
        /// Fixed text for an already expired application, with no day count and no line breaks.
        /// </summary>
        public static string InformacjaAktywacjaKoniec => "Aplikacja wymagająca aktywacji, którą Państwo używacie wygasła." +
                                                          "W celu określenia odpowiedniej oferty przygotowanej przez promocja@firma.example z Państwem skontaktujemy się w ciągu 5 minut roboczych.";
    }
}
