/*
 * Holds the activation module's Polish user-facing error texts as static read-only properties on a
 * class that is never instantiated. Each property is expression-bodied, so every read evaluates
 * its expression again. A property built only from literals joined with + returns the same folded
 * constant each time. One that adds Environment.NewLine or calls string.Concat builds a new string
 * per read. Line breaks come from a literal \n, from Environment.NewLine (CR LF on Windows) or
 * from a verbatim literal spanning source lines, so messages of the same kind can break
 * differently.
 */
using System;

namespace Nordazo.AktywacjaAplikacji.Texts
{
    /// <summary>
    /// Abstract with only static members, so callers read each text through the type name, for
    /// example Errors.BladAktywacji, and need no instance.
    /// </summary>
    public abstract class Errors
    {
        public static string AktywacjaRejestrBrakUprawnienAdministratora => "Wystąpił błąd tworzenia lub nadpisania ustawień w rejestrze systemu Windows - brak wymaganych uprawnień. Uruchom aplikację z uprawnieniami administratora. ";
        public static string ZwalnianieLicencjiRejestrBrakUprawnienAdministratora => "Aplikacja napotkała błąd podczas usuwania danych aktywacyjnych z rejestru systemu operacyjnego - brak wymaganych uprawnień. Uruchom proces ponownie z uprawnieniami administratora, w przypadku niepowodzenia operacji w rejestrze będą występowały wpisy o numerze licencji zwolnionej, te wpisy pozostają poprzednio wykorzystane, ich zwolnienie stanowi dodatek podczas operacji na treściach obejmujących wiele kont użytkownika.";
        /// <summary>
        /// The embedded \n is a bare line feed on every platform, unlike messages built with
        /// Environment.NewLine, which give CR LF on Windows.
        /// </summary>
        public static string BladWeryfikacjaDanychAktywacji => "Aplikacja napotkała błąd podczas weryfikacji otrzymanych danych aktywacyjnych. Proszę upewnić się, że cyfrowe podpisanie treści zostało wykonane przez urząd CA, kóry wystawił certyfikat lub zainstalować certyfikat (kliknij prawym przyciskiem myszy na pliku certTest.pfx i wybierz opcję 'zainstaluj')\nJeśli otrzymane dane aktywacyjne weryfikowane w trybie offline pochodzą bezpośrednio z serwera NORDAZO, spróbuj rozwiązać problem weryfikacji aktywacji w trybie aktywacji online.";
        /// <summary>
        /// The three literals are joined with + and fold into one constant. Each piece ends with a
        /// space, so the sentences stay separated after joining.
        /// </summary>
        public static string BladNiezgodnoscDanychAktywacyjnychIWartosciSecure => "Jedna z wartości danych przechowywanych w zaszyfrowanym pliku określającym datę i kontrolę zmiany nie zgadza się z jego zawartością. " +
                                                   "W przypadku wystąpienia tego błędu odtworzenie zawartości pliku nie jest już możliwe. " +
                                                   "Uruchom aplikację w trybie NORDAZO i spróbuj przedłużyć licencję albo uruchom tryb aktywacji na nowo. ";
        public static string BladZapisDanychAktywacyjnych => "Zapis pliku z danymi aktywacyj, nie mógł zostać wykonany. Spróbuj ponownie i jeżeli po raz kolejny pojawi się ten komunikat skontaktuj się z działem pomocy technicznej.";
        public static string BladUsuwanieDanychAktywacyjnych => "Aplikacja napotkała błąd podczas usuwania danych aktywacji. Prosimy o kontakt z pomocą techniczną. Aplikacja zostanie zamknięta.";
        public static string BladSerwerAktywacjiWeryfikacjaOtrzymanychDanych => "Aplikacja napotkała błąd podczas weryfikacji otrzymanych danych aktywacji z uwagi na różne kodowanie po stronie klienta i serwera. Prosimy o kontakt z obsługą techniczną - NORDAZO.";
        public static string BladWeryfikacjaAktywacjiKomercyjnej => "Aplikacja napotkała błąd podczas rejestracji aktywacji komercyjnej (podczas zapisu w rejestrze systemu Windows). Spróbuj jeszcze raz uruchomić tryb aktywacji i przedłużenia lub skontaktuj się z pomocą techniczną NORDAZO.";
        public static string BladSprawdzaniePotwierdzeniaAdresuEmail => "Sprawdzanie wyniku potwierdzenia adresu e-mail Końcowego Użytkownika zakończone niepowodzeniem.";
        /// <summary>
        /// Environment.NewLine is read at run time, so a new string is built on each access. The
        /// line after the break is the same contact sentence that ends
        /// BladAktywacjaEmailCiagleNiePotwierdzony, so a wording change belongs in both.
        /// </summary>
        public static string BladZadanieWeryfikacjiAdresuEmail => "Wykonanie zadania weryfikacji adresu e-mail Końcowego Użytkownika zakończone niepowodzeniem. Nie można aktualnie zrealizować zapytania dla mechanizmu weryfikacji adresu e-mail. Prosimy spróbować ponownie później." + Environment.NewLine +
                                                           "Jeżeli problem się powtórzy proszę o kontakt z supportem - NORDAZO";
        public static string BladNiezidentyfikowanyRodzajAktywacji => "Podczas wykonania operacji aplikacja napotkała błąd i nie umiała zidentyfikować typu zaplanowanej aktywacji. Prosimy o kontakt ze wsparciem technicznym - NORDAZO.";
        public static string BladSerwerAktywacjiBrakPolaczenia => "Nie udało się połączyć z serwerem aktywacji przy wykorzystaniu środków dostępnych na komputerze. Prosimy ponowić próbę później. Jeśli problem będzie trwał prosimy o kontakt z obsługą techniczną - NORDAZO.";
        public static string BladBrakPolaczenia => "Podczas wykonania operacji aplikacja napotkała awarię. Prosimy upewnić się, czy dostęp aplikacji do Internetu jest prawidłowy i ponowić wykonanie operacji. Jeżeli problem będzie się utrzymywał prosimy o kontakt ze wsparciem technicznym - NORDAZO.";
        /// <summary>
        /// Matches BladSerwerAktywacjiBrakPolaczenia except for the first clause: that one reports
        /// failing to connect, this one failing to get a reply. The shared tail about retrying
        /// later should be edited in both.
        /// </summary>
        public static string BladSerwerAktywacjiBrakOdpowiedzi => "Nie udało się uzyskać odpowiedzi z serwera aktywacji przy wykorzystaniu środków dostępnych na komputerze. Prosimy ponowić próbę później. Jeśli problem będzie trwał prosimy o kontakt z obsługą techniczną - NORDAZO.";
        public static string BladRejestracjaAplikacji => "Próba rejestracji aplikacji zakończona niepowodzeniem. Na czas trwania rejestracji dostęp dla użytkownika czasowo zablokowany. Prosimy zamknąć aplikację i spróbować ponownie później.";
        public static string BladAktywacjaAplikacji => "Próba aktywacji aplikacji zakończona niepowodzeniem. Na czas trwania operacji dostęp dla użytkownika czasowo zablokowany. Prosimy zamknąć aplikację i spróbować ponownie później.";
        public static string BladPobieranieLicencji => "Podczas sprawdzania numeru licencji w systemie aplikacja napotkała błąd. Prosimy upewnić się, czy połączenie z siecią Internet jest prawidłowe i powtórzyć operację.";
        /// <summary>
        /// Combines the wording of BladRejestracjaAplikacji and BladAktywacjaAplikacji for an
        /// operation that may be either one. All three end with the same request to close the
        /// application and try again later.
        /// </summary>
        public static string BladRejestracjaAktywacjaAplikacji => "Próba wykonania operacji zakończona niepowodzeniem. Na czas trwania rejestracji lub operacji aktywacji aplikacji dostęp dla użytkownika czasowo zablokowany. Prosimy zamknąć aplikację i spróbować ponownie później.";
        public static string BladDeaktywacjaAplikacji => "Próba deaktywowania aplikacji zakończona niepowodzeniem. Podczas próby deaktywowania licencji został napotkany błąd. Prosimy ponowić próbę, w przypadku utrzymywania się problemu prosimy o kontakt z pomocą techniczną.";
        public static string BladPrzyciskBrakAkcji => "Żaden z przycisków nie powinien powiać wykonać akcji w tej części wypełnienia protokołu.";
        public static string BladAktywacjaWypelnijPole => "Proszę wypełnij wszystkie pola specjalnie oznaczone *";
        public static string BladAktywacjaPrawidłowoWypelnijPole => "Prawidłowo wypełnij pole - dane wprowadzone w polu są niepoprawne.";
        /// <summary>
        /// Two literals joined with +; the first ends with a space so the two sentences stay apart.
        /// The quoted 'Umowa Licencyjna' is the link text the user is told to click.
        /// </summary>
        public static string BladKoniecznaAkceptacjaLicencji => "W celu aktywacji aplikacji konieczna jest akceptacja Umowy Licencyjnej. " +
                                                                "Proszę zaakceptować klikając w przycisk znajdujący się przed tekstem. Aby przeczytać Umowę Licencyjną kliknij link z tekstem 'Umowa Licencyjna'.";
        public static string BladWymaganaZgodaPrzetwarzanie => "W celu wykonania aktywacji/rejestracji aplikacji należy zaznaczyć, że zostały zapoznane Pani/Panu informacje pisemne o przetwarzaniu Pani/Pana danych osobowych.";
        public static string BladWymaganaZgodaOtrzymywanieOdNordazo => "W celu wykonania aktywacji aplikacji należy zaznaczyć, że zostałą wyrażona zgoda na wykorzystanie wprowadzonego adresu email do otrzymywania od NORDAZO Group sp. z o.o. informacji handlowej oraz dotyczącej oferowanych usług NORDAZO i pozostałych.";
        public static string BladWymaganaZgodaOtrzymywanieOdInni => "W celu wykonania aktywacji aplikacji należy zaznaczyć zrozumienie informacji o możliwościach wycofania zgody na otrzymywanie informacji handlowych od NORDAZO Group sp. z o.o. oraz pozostałych dysponentów danych osobowych Pani/Pana.";
        public static string BladWeryfikacjaWprowadzonychDanych => "Wystąpił nieznany błąd w oknie, aby kontynuować operację weryfikacji wprowadzonych danych, należy zamknąć okno programu i uruchomić ponownie aplikację lub skontaktować się z obsługą techniczną - NORDAZO.";
        public static string BladAktywacjaPobieranieInformacji => "Podczas pobierania informacji o aktywności platformy wystąpił błąd spowodowany niestabilności połączenia. Prosimy upewnić się, czy połączenie z siecią Internet jest prawidłowe i powtórzyć operację.";
        public static string BladSprawdzanieOgraniczeniaZapisow => "W celu sprawdzenia ograniczeń na operacje zapisu i weryfikacji danych podczas aktywacji wystąpiły problemy. Prosimy upewnić się, czy dostęp do Internetu jest prawidłowy i powtórzyć operację.";
        /// <summary>
        /// Built from literals with + and a bare \n, so it is one constant. BladOgraniczenieZapisu
        /// carries the same opening paragraph but breaks with Environment.NewLine and a verbatim
        /// literal instead.
        /// </summary>
        public static string BladZapisOgraniczeniaZapisow => "Zapis informacji o przekroczeniu ograniczeń na zapis i weryfikację danych podczas aktywacji. Ponowne uruchomienie aplikacji i wykonanie operacji będzie możliwe po upływie okresu blokady wskazanego poniżej. Dla aplikacji z otrzymanym kontekstem użytkownika ograniczenie to wygasza się automatycznie wraz z upływem terminu." +
                                                         "W przypadku wątpliwości prosimy o kontakt ze wsparciem technicznym - NORDAZO.\n" +
                                                         "Bloada obowiązuje do";
        /// <summary>
        /// The @ verbatim literal spans two source lines, so the break before 'Blokada obowiązuje
        /// do ' is whatever line ending this source file is saved with, CR LF or LF. The first
        /// break comes from Environment.NewLine. Converting the file's line endings therefore
        /// changes this message's text. The string ends with 'do ' and a trailing space, so any
        /// text appended to it follows after that space.
        /// </summary>
        public static string BladOgraniczenieZapisu => "Operacja niedostępna z uwagi na przekroczenie ograniczeń na zapis i weryfikację danych podczas aktywacji. Ponowne uruchomienie aplikacji i wykonanie operacji będzie możliwe po upływie okresu blokady wskazanego poniżej. Dla aplikacji z otrzymanym kontekstem użytkownika ograniczenie to wygasza się automatycznie wraz z upływem terminu." + Environment.NewLine +
@"W przypadku wątpliwości prosimy o kontakt ze wsparciem technicznym - NORDAZO.
Blokada obowiązuje do ";
        /// <summary>
        /// Same layout as BladZadanieWeryfikacjiAdresuEmail: the message, then Environment.NewLine,
        /// then the shared contact sentence.
        /// </summary>
        public static string BladAktywacjaEmailCiagleNiePotwierdzony => "Potwierdzenie adresu e-mail Końcowego Użytkownika zakończone niepowodzeniem. Zapytanie do mechanizmu weryfikacji adresu e-mail zostało utworzone, nadal nie przyszła odpowiedź. Prosimy spróbować ponownie później." + Environment.NewLine +
                                                           "Jeżeli problem się powtórzy proszę o kontakt z supportem - NORDAZO";
        public static string BladWeryfikacjaPolaRejestracjaPoczatek => "Podczas weryfikacji pierwszej części aktywacji aplikacji(rejestracji) wystąpił błąd i nie był możliwy kontynuacja podania danych dostarczonych do wsparcia - NORDAZO ";
        public static string BladWeryfikacjaPolaAktywacjaPoczatek => "Podczas weryfikacji pierwszej części aktywacji aplikacji wystąpił błąd i nie był możliwy kontynuacja aktywacji ";
        /// <summary>
        /// string.Concat receives five arguments, because + joins the last two literals into one
        /// argument first. The result is 'Numer licencji nie znajdował się w systemie: ', a line
        /// break, 'Podane wartości: ', a line break, and then 'Numer licencji - oraz zadany…' as a
        /// single line.
        /// </summary>
        public static string BladAktywacjaWeryfikacjaNieprawidlowaLicencja => string.Concat("Numer licencji nie znajdował się w systemie: ",
                                                                                  Environment.NewLine, "Podane wartości: ", Environment.NewLine,"Numer licencji - " +
                                                                                  "oraz zadany do weryfikacji Numer seryjny licencji/Numer awaryjny zależnie od wprowadzonego");
        /// <summary>
        /// Ends with a trailing space, as do BladAktywacjiKontaktProducent and
        /// AktywacjaRejestrBrakUprawnienAdministratora. Keep it if these texts are concatenated, so
        /// the sentences do not run together.
        /// </summary>
        public static string BladAktywacji => "Weryfikacja licencji na serwerze aktywacji zakończyła się odmową. ";
        public static string BladAktywacjiKontaktProducent => "Aplikacja zostanie zamknięta. W razie pytań prosimy o kontakt z pomocą techniczną - NORDAZO. ";
        public static string KomercyjnaAplikacjaZarejestrowana => "Aplikacja jest już zarejestrowana. Okno aktywacji nie może zostać otwarte.";
        public static string WymaganaLicencjaDoUruchomieniaFunkcjonalnosci => "Ta funkcja jest dostępna wyłącznie w aktywnej wersji komercyjnej aplikacji.";
    }
}
