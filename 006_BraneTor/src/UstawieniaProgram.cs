using System;
using WzoryDrukowUstawienia;

namespace BraneTor
{
	/// <summary>
	/// Every member is a static expression-bodied property, so each read re-evaluates its
	/// expression and nothing is cached. Values built from WzoryDrukowUstawienia.Ustawienia follow
	/// any change made there.
	/// </summary>
	public abstract class UstawieniaProgram
	{
		private static UstawieniaProgram _instancjaUstawienia;

		#region Stałe kluczy w ustawieniach mechanizmu
		/// <summary>
		/// The returned text is the key itself. Renaming the property leaves the key unchanged, but
		/// editing the string changes which entry is read or written.
		/// </summary>
		public static string OtwieranyDrukPropertyName => "OtwieranyDrukPropertyName";                //MainWindow
		#endregion Stałe kluczy w ustawieniach mechanizmu

		#region Ustawienia oparte nie o plik Settings.xml
		/// <summary>
		/// Atrybut mówi o tym, czy drukować informacje Nordazo w wynikach drukowania.
		/// </summary>
		public static bool DrukujInformacjaNordazo => true;
		#endregion

		#region Ustawienia oparte na pliku Settings.xml
		#region Konfiguracja ostatnio otwartego w programie pliku

		/// <summary>
		/// Liczba ostatnich pozycji.
		/// </summary>
		public static int OstatnioOtwartyIloscPamietanych => 10;

		/// <summary>
		/// Liczba znaków na pozycji.
		/// </summary>
		public static int OstatnioOtwartyGranicznaLiczbaZnakow => 50;

		#endregion Konfiguracja ostatnio otwartego w programie pliku

		#region Limitowanie liczby zapisów w bazie danych
		public static int LiczbaOstatnichZmianBazaDruki => 20;

		public static int LiczbaNajpopularniejszychBazaDruki => 0;

		/// <summary>
		/// Liczba możliwych zapisów w bazie danych Bazy kontrahentów i Bazy druków w okresie 24h dla poszczególnych baz danych jeżeli użytkownik nie przejdzie na pełną wersję programu.
		/// </summary>
		public static int MaxDziennaLiczbaZapisowWersjaDarmowa => 10;

		/// <summary>
		/// Możliwość wyłączenia/włączenia poniżej limitu dziennych zapisów złoczących do bazy danych w wersji darmowej: maks. 10 w Bazie kontrahentów i 10 w Bazie druków.
		/// </summary>
		public static bool MaxDziennaLiczbaZapisowWersjaDarmowaWlaczana => false;
		#endregion Limitowanie liczby zapisów w bazie danych

		/// <summary>
		/// Liczba godzin pomiędzy cykliczną weryfikacją ważności licencji podczas ciągłej pracy programu
		/// </summary>
		public static int CykliczneSprawdzanieLicencji => 1;

		/// <summary>
		/// How many dictionary refreshes the user may run within an hour (the main window's refresh
		/// limit, whose comment gives 3 as its example).
		/// </summary>
		public static int MaksymalnaLiczbaAktualizacjiSlownikow => 3;

		#region Koniguracja Kopii bazy kontrahentow
		/// <summary>
		/// 		Rozszerzenie pliku z kopią bazy kontrahentów.
		/// </summary>
		public static string KopiaBazyKontrahentowRozszerzenie => ".kopia_bazy";

		///<summary>
		/// 		Model nazwy pliku z kopią bazy kontrahentów.
		/// </summary>
		public static string KopiaBazyKontrahentowNazwa => String.Format("Kopia {0}-{1}-{2}{3}", new object[]{
				DateTime.Now.Day,
				DateTime.Now.Month,
				DateTime.Now.Year,
				KopiaBazyKontrahentowRozszerzenie });

		/// <summary>
		/// Komunikat, gdy kopii bazy kontrahentów nie udało się przenieść.
		/// </summary>
		public static string PlikBazaKontrahenciPrzeniesienieBrak => "Nie udało się przenieść kopii bazy kontrahentów.";
		#endregion Koniguracja Kopii bazy kontrahentow

		/// <summary>
		/// Recomputed on every read from the user settings directory. It returns only the combined
		/// path and does not create anything on disk.
		/// </summary>
		public static string SciezkaOstatnioOtwarteDruki => System.IO.Path.Combine(WzoryDrukowUstawienia.Ustawienia.KatalogUstawieniaUzytkownika, "OstatnioOtwarteDruki");
		
		#region Linki do serwisu WWW Nordazo

		public static string LinkNordazo => @"https://www.nordazo.pl/";

		public static string LinkSgk => "https://www.nordazo.pl/wydawnictwo/#SGK";

		public static string LinkCzasopisma => "https://www.nordazo.pl/wydawnictwo/#Czasopisma";

		public static string LinkGazeta => @"https://www.nordazo.pl/shop/gazety/gazeta-podatkowa";

		public static string LinkForum => "https://forum.nordazo.pl/20,druki-podatkowe.html";

		public static string LinkKontakt => LinkNordazo;

		public static string LinkPomoc => WzoryDrukowUstawienia.Ustawienia.LinkPomocTechniczna;

		public static string LinkWsparcie => WzoryDrukowUstawienia.Ustawienia.LinkPomocTechniczna;

		public static string LinkPomocPakowanie => WzoryDrukowUstawienia.Ustawienia.LinkPomocTechniczna;

		public static string LinkPomocJpkV7 => LinkBraneTorDzialJpkV7;

		public static string LinkPropozycjaDruku => LinkZgloszenieDruku;

		public static string ZwrocLinkCzyszczenieHistoriiPolaczenLicencji() => LinkPomocTechnicznaAktywacjaPrzedluzanie;

		/// <summary>
		/// The update server's address and the two settings read with it are hidden strings of the program; they
		/// keep their placeholders.
		/// </summary>
		public static string AdresAktualizacji() => "#AdresAktualizacji";

		public static string PobierzPierwszeUstawienie() => "#PobierzPierwszeUstawienie";

		public static string PobierzDrugieUstawienie() => "#PobierzDrugieUstawienie";

		/// <summary>
		/// The values the error and form reports put in their page's query; hidden strings of the program, kept as
		/// placeholders.
		/// </summary>
		public static string ZgloszenieWyborDotyczyFormularza => "#ZgloszenieWyborDotyczyFormularza";

		public static string ZgloszenieWyborDotyczyProgramu => "#ZgloszenieWyborDotyczyProgramu";

		public static string ZgloszenieParameterFormDescription => "#ZgloszenieParameterFormDescription";

		public static string ZgloszenieParameterAttachmentDefinition => "#ZgloszenieParameterAttachmentDefinition";

		public static string ZgloszenieParameterApplicationName => "#ZgloszenieParameterApplicationName";

		public static string ZgloszenieParameterKeyNumber => "#ZgloszenieParameterKeyNumber";

		/// <summary>
		/// The string ends in "MSUSR=", so any text appended to it becomes the value of that last
		/// query parameter. The same holds for the other links ending this way.
		/// </summary>
		public static string LinkZgloszenieDruku => WzoryDrukowUstawienia.Ustawienia.LinkBraneTor + "/pomoc/branetor/zgloszenie-zalacznikow-przesylkowych?test=&MSUSR=";

		public static string LinkZgloszenieBledu => WzoryDrukowUstawienia.Ustawienia.LinkBraneTor + "/bledy/udostepnij-raport-z-bledu/";

		public static string LinkNewsletterBraneTor => "https://www.nordazo.pl/szkolenia-i-newslettery/subskrypcja-newslettera-druki-nordazo";

		public static string LinkSprawozdaniaFinansoweNordazo => (WzoryDrukowUstawienia.Ustawienia.LinkBraneTor + @"/ksiegi-rachunkowe/sprawozdanie-finansowe?test=&MSUSR=");

		public static string LinkBraneTorDzialJpkV7 => WzoryDrukowUstawienia.Ustawienia.LinkBraneTor + "/pomoc/branetor/jpk-faktura-i-jpk-fa-rr";

		public static string LinkBraneTorWersjaKomercyjna => WzoryDrukowUstawienia.Ustawienia.LinkBraneTor + @"/wersja-komercyjna?test=&MSUSR=";

		public static string TekstAdresSklep => "przejdź do sklepu Branetor.pl";

		/// <summary>
		/// Ends in "karta=", so anything appended lands in that parameter.
		/// </summary>
		public static string LinkMailing => "http://nordazo.pl/mailing-printing.php?karta=";
		
		public static string LinkSklep => @"https://www.branetor.pl/";

		public static string LinkZmianaHasla => @"https://nordazo.pl/aktywacja/change_password.php";
		
		public static string LinkFormularz => @"https://www.nordazo.pl/pomoc/branetor/zgloszenie-zalacznikow-przesylkowych?test=";		

		/// <summary>
		/// This relies on LinkSklep ending with "/". Removing that slash would glue the path onto
		/// the host name.
		/// </summary>
		public static string LinkSklepZamowLicencje => (LinkSklep + "licencja-serwerowa-i-wiele-komputerow-dla-branetorpl?sd=1&MSUSR=");

		public static string LinkPomocTechnicznaOtwieranieDruków => WzoryDrukowUstawienia.Ustawienia.LinkPomocTechniczna + @"/jak-otwierac-druki-nordazo";

		public static string LinkPomocTechnicznaAktywacjaPrzedluzanie => (WzoryDrukowUstawienia.Ustawienia.LinkPomocTechniczna + @"/instrukcja-zakupu-aktywacja-i-przedluzenie-licencji-branetor");

		public static int PrzypomnieniePierwszeKoniecAbonamentu => 9;

		/// <summary>
		/// Number of days to check if license can be extended after it expiration.
		/// </summary>
		public static int DaysToCheckIfLicenseCanBeExtendedAfterItExpiration => 30;

		public static string LinkSplashScreenOffLine => "https://www.branetor.pl/splash-screen-offline/";

		public static string LinkStronaOprogramie => WzoryDrukowUstawienia.Ustawienia.LinkBraneTor + "/strona-o-oprogramie/";

		/// <summary>
		/// LinkStronaOprogramie ends with "/", so this becomes LinkBraneTor +
		/// "/strona-o-oprogramie/film/".
		/// </summary>
		public static string LinkStronaOprogramieFilm => (LinkStronaOprogramie + "film/");

		public static string LinkStronaZFilmami => WzoryDrukowUstawienia.Ustawienia.LinkPomocTechniczna + "/filmy/druki-podatkowe/jak-działa-program-druki-nordazo";

		public static string LinkPomocSprawozdanieFinansowe => WzoryDrukowUstawienia.Ustawienia.LinkPomocTechniczna + "/sprawozdanie-finansowe";

		public static string LinkSearchBrowser => WzoryDrukowUstawienia.Ustawienia.LinkBraneTor + "/szukaj-w-programie?search=&MSUSR=";

		public static string LinkFilmPobieranieFormularzy => GenerujLinkDoFilmuInstruktazowego("aktualizacja-formularzy-podatkowych-w-programie-php");

		public static string LinkFilmEDeklaracje => GenerujLinkDoFilmuInstruktazowego("skladanie-e-deklaracji");

		public static string LinkFilmPodmioty => GenerujLinkDoFilmuInstruktazowego("podmioty-program-branetor-php");

		public static string LinkFilmEksportDrukuIWysylka => GenerujLinkDoFilmuInstruktazowego("eksport-i-wysylka-dokumentu");

		public static string LinkFilmDrukowanie => GenerujLinkDoFilmuInstruktazowego("drukowanie-deklaracji-podatkowych-php");

		public static string LinkSendingJPK => GenerujLinkDoFilmuInstruktazowego("przesylanie-jpk");

		public static string LinkSharedDatabase => GenerujLinkDoFilmuInstruktazowego("wspoldzielona-baza");

		public static string LinkSprawozdania => GenerujLinkDoFilmuInstruktazowego("instrukcja-sprawozdanie-finansowe");

		/// <summary>
		/// Joins LinkPomocTechniczna, KatalogFilmowInstruktazowych and the slug with no separator
		/// handling. For example, "skladanie-e-deklaracji" gives LinkPomocTechniczna +
		/// "/filmy/druki-podatkowe/skladanie-e-deklaracji". A null slug concatenates as empty and
		/// yields the bare directory link.
		/// </summary>
		public static string GenerujLinkDoFilmuInstruktazowego(string trescLinku)
		{
			// A slug starting with "/" would produce a double slash, because the directory part
			// already ends with one.
			return (WzoryDrukowUstawienia.Ustawienia.LinkPomocTechniczna + KatalogFilmowInstruktazowych + trescLinku);
		}

		internal static string SciezkaFilmowDrukiPodatkowe => "/filmy/druki-podatkowe/";
		
		/// <summary>
		/// Has both a leading and a trailing slash, which matters in the concatenation above.
		/// SciezkaFilmowDrukiPodatkowe and the literal in LinkStronaZFilmami hold the same path
		/// separately, so editing one leaves the others unchanged.
		/// </summary>
		internal static string KatalogFilmowInstruktazowych => "/filmy/druki-podatkowe/";
		#endregion Linki do serwisu WWW Nordazo
		
		/// <summary>
		/// 		Link do Centralnej pomocy technicznej
		/// </summary>
		public static string LinkCentralnaPomocTechnicznaAktywacja => "http://www.branetor.pl/funkcje/aktywacja-programu";

		public static string SslCertificateExtension => ".p12";

		public static string SslCertificateExtensionDescription => "Certyfikaty dla plików *.p12";

		public static string DatabaseNameDefaultValue => ("testowa");

		/// <summary>
		/// Hidden-string getter of the main service address (Program.cs); it decodes nothing and gives a placeholder.
		/// </summary>
		internal static string vk9OvTp8u() => "#vk9OvTp8u";

		/// <summary>
		/// Hidden-string getters of the update server's addresses (the installers' folder and the version information); they
		/// decode nothing and give placeholders, so the update check reports that it could not ask.
		/// </summary>
		internal static string GetApplicationAddress() => "#GetApplicationAddress";

		internal static string GetVersionInfoAddress() => "#GetVersionInfoAddress";
		#endregion
	}
}
