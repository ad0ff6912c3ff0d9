namespace BraneTor.Teksty
{
    /// <summary>
    /// The texts the Teksty classes read (their resource class Messages); found before the BraneTor.Messages namespace.
    /// </summary>
    internal static class Messages
    {
        /// <summary>
        /// Every getter returns a fixed Polish literal. Texts ending in _format or _Format are
        /// format strings, but their placeholders follow the text, not the suffix.
        /// </summary>
        internal static string ConnectionErrorDictionaries { get { return "Brak połączenia z serwerem słowników."; } }
        internal static string DictionariesUpdateError { get { return "Wystąpił błąd podczas pobierania słowników."; } }
        internal static string DictionaryError { get { return "Wystąpił błąd podczas zapisu słownika."; } }
        internal static string DictionaryOpenError { get { return "Wystąpił błąd podczas otwierania bazy słowników."; } }
        /// <summary>
        /// NIP, PESEL and REGON are shown as they stand, as field labels.
        /// </summary>
        internal static string NIP { get { return "NIP"; } }
        internal static string PESEL { get { return "PESEL"; } }
        internal static string REGON { get { return "REGON"; } }
        internal static string bladKonfiguracjaFiltraDokumentow { get { return "Błąd konfiguracji filtra dokumentów."; } }
        internal static string bladPobieraniaDokumentow { get { return "Błąd pobierania dokumentów."; } }
        internal static string bladPodczasImportuDanych { get { return "Błąd podczas importu danych."; } }
        internal static string bladPodczasMetodyImport { get { return "Błąd podczas importu."; } }
        internal static string bladPodczasPobieraniDanychZGUS { get { return "Błąd podczas pobierania danych z GUS."; } }
        internal static string bladPodczasPobieraniaAktualizacji { get { return "Błąd podczas pobierania aktualizacji."; } }
        internal static string bladPodczasPobieraniaWersjiJpkFa { get { return "Błąd podczas pobierania wersji JPK_FA."; } }
        internal static string bladPodczasPróbyUsunieciaDokumentu { get { return "Błąd podczas próby usunięcia dokumentu."; } }
        internal static string bladPodczasSprawdzaniaDostepnychAktualizacji { get { return "Błąd podczas sprawdzania dostępnych aktualizacji."; } }
        internal static string bladPodczasTworzeniaNowejBazyKontrahentow { get { return "Błąd podczas tworzenia nowej bazy kontrahentów."; } }
        internal static string bladPodczasTworzeniaJPKFA { get { return "Błąd podczas tworzenia JPK_FA."; } }
        internal static string bladPodczasTworzeniaJPKPKPiR { get { return "Błąd podczas tworzenia JPK_PKPiR."; } }
        internal static string bladPodczasTworzeniaRekorduJPKEWPwBazieDanych { get { return "Błąd podczas tworzenia rekordu JPK_EWP w bazie danych."; } }
        internal static string bladPodczasTworzeniaRekorduJPKFAwBazieDanych { get { return "Błąd podczas tworzenia rekordu JPK_FA w bazie danych."; } }
        internal static string bladPodczasTworzeniaRekorduJPKPKPiRwBazieDanych { get { return "Błąd podczas tworzenia rekordu JPK_PKPiR w bazie danych."; } }
        internal static string bladPodczasUruchamianiaInstalatora { get { return "Błąd podczas uruchamiania instalatora."; } }
        internal static string bladPodczasWypelaniaKontrahentaDanymiPobranymiZGus { get { return "Błąd podczas wypełniania kontrahenta danymi pobranymi z GUS."; } }
        /// <summary>
        /// One placeholder. It takes the name of the failing step.
        /// </summary>
        internal static string bladPodczasWypelnianiaDokumentuMetodaTekstowy_format1 { get { return "Błąd podczas wypełniania dokumentu ({0})."; } }
        internal static string bladPodczasWyszukiwaniaDanychMetoda_format1 { get { return "Błąd podczas wyszukiwania danych ({0})."; } }
        internal static string bladPodczasZapisuAutoSprawdzaniaAktualizacji { get { return "Błąd podczas zapisu ustawienia automatycznego sprawdzania aktualizacji."; } }
        internal static string bladUstawianieFiltraDokumentow { get { return "Błąd ustawiania filtra dokumentów."; } }
        internal static string bladUstawianieOknaInformacyjnego { get { return "Błąd ustawiania okna informacyjnego."; } }
        internal static string brakDanych { get { return "Brak danych."; } }
        /// <summary>
        /// One placeholder, for the searched phrase.
        /// </summary>
        internal static string brakWynikowDlaWyszukiwaniaFraza_Format1 { get { return "Brak wyników dla wyszukiwanej frazy: {0}"; } }
        internal static string drukNiePosiadaFunkcjiImportowaniaDanychKontrahentow { get { return "Druk nie posiada funkcji importowania danych kontrahentów."; } }
        internal static string eksportZakonczonyPowodzeniem { get { return "Eksport zakończony powodzeniem."; } }
        internal static string emailPotwierdzenieNadawcaBedzieUstawionyWDomyslnymProgramiePocztowym { get { return "Nadawca zostanie ustawiony w domyślnym programie pocztowym."; } }
        /// <summary>
        /// Despite the _format2 suffix, this text and the next have no placeholders. string.Format
        /// with arguments returns them unchanged.
        /// </summary>
        internal static string formatJakOtworzycPlikJakoNordazoWersjaHTML_format2 { get { return "Plik w formacie Nordazo można otworzyć w wersji HTML."; } }
        internal static string formatJakOtworzycPlikJakoNordazoWersjaTXT_format2 { get { return "Plik w formacie Nordazo można otworzyć w wersji tekstowej."; } }
        /// <summary>
        /// Starts with a period and a space, so it reads right only when appended after a text that
        /// has no closing period.
        /// </summary>
        internal static string format_proba_optymalizacja { get { return ". Spróbuj zmienić frazę wyszukiwania."; } }
        internal static string fraszaNieMozeBycPusta { get { return "Fraza nie może być pusta."; } }
        /// <summary>
        /// Ends with a colon and a space so that the rejected phrase can follow directly.
        /// </summary>
        internal static string fraszaWyszukiwaniaNiePrawidlowa { get { return "Nieprawidłowa fraza wyszukiwania: "; } }
        internal static string importZakonczonyPowodzeniem { get { return "Import zakończony powodzeniem."; } }
        internal static string jakOtworzycPlikJakoNordazo { get { return "Jak otworzyć plik w formacie Nordazo:"; } }
        /// <summary>
        /// Lowercase, as it continues the heading in jakOtworzycPlikJakoNordazo.
        /// </summary>
        internal static string jakOtworzycPlikJakoNordazoOpcja1 { get { return "otwórz go w programie BraneTor."; } }
        internal static string kontrahentNiePosiadaKontaktowDoImportu { get { return "Kontrahent nie posiada kontaktów do importu."; } }
        internal static string kontrahentNiePosiadaRelacjiDoImportu { get { return "Kontrahent nie posiada relacji do importu."; } }
        /// <summary>
        /// Only {0} despite the _Format2 suffix. string.Format ignores a second argument.
        /// </summary>
        internal static string niepoprawnyFormatZTaksaPiaty_Format2 { get { return "Niepoprawny format pola {0}."; } }
        internal static string poprawnaWalidacja { get { return "Walidacja zakończona poprawnie."; } }
        internal static string serwerWymagaUwierzytelnienia { get { return "Serwer wymaga uwierzytelnienia."; } }
        internal static string suwakKontrahent { get { return "Kontrahent"; } }
        internal static string trwaWysylanie { get { return "Trwa wysyłanie..."; } }
        /// <summary>
        /// No closing punctuation, so another text must complete the sentence.
        /// </summary>
        internal static string wartoscWPolu { get { return "Wartość w polu"; } }
        internal static string wprowadzonoBladData { get { return "Wprowadzono błędną datę."; } }
        internal static string wykrytoKontrahentowPosiadajacychSTARE { get { return "Wykryto kontrahentów posiadających stare dane."; } }
        internal static string wykupNowaWersjeNordazo { get { return "Wykup nową wersję programu."; } }
        internal static string wymaganaKonwersjaBazyKontrahentow { get { return "Wymagana jest konwersja bazy kontrahentów."; } }
        internal static string wymaganaNowszaWersjaNordazo { get { return "Wymagana jest nowsza wersja programu."; } }
        internal static string wystapilBladPodczasAktualizacjiBazyDanychWybraneDokumentyMoglyNieZostacZaktualizowane { get { return "Wystąpił błąd podczas aktualizacji bazy danych. Wybrane dokumenty mogły nie zostać zaktualizowane."; } }
        internal static string wysylanieZakonczono { get { return "Wysyłanie zakończono."; } }
    }
}
