using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Interfaces;
using Iesi.Collections.Generic;
using NHibernate;
using NHibernate.Linq;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// Podmiot (kontrahent) bazy podmiotów: dane identyfikacyjne, adres podstawowy i korespondencyjny, konto
    /// bankowe, kontakty, relacje z innymi podmiotami oraz wyniki sprawdzenia statusu VAT i konta.
    /// </summary>
    public class Kontrahent : INotifyPropertyChanged, ISubjectAddress, IModifyTimeRegistrable, IAddRowGuid, IWyszukiwanie
    {
        /// <summary>
        /// Contacts are assigned through the property so the handler that links added contacts is
        /// attached from the start. The relation sets are assigned through their fields.
        /// </summary>
        public Kontrahent()
        {
            Kontakty = new ObservableSet<Kontakt>();
            kontrahentRelacjaKontrahent1 = new ObservableSet<KontrahentRelacja>();
            kontrahentRelacjaKontrahent2 = new ObservableSet<KontrahentRelacja>();
        }

        /// <summary>
        /// Members are virtual so NHibernate can create proxies for the entity. The event is
        /// virtual for the same reason.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected virtual void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns false and raises nothing when the new value equals the current one under the
        /// default comparer, so strings compare by value. Callers use the result to raise dependent
        /// notifications only on a real change.
        /// </summary>
        private bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            NotifyPropertyChanged(propertyName);
            return true;
        }

        #region Dane rekordu
        private int id;
        public virtual int Id { get { return id; } set { Set(ref id, value); } }

        private int version;
        public virtual int Version { get { return version; } set { Set(ref version, value); } }

        private string rowGuid;
        public virtual string RowGuid { get { return rowGuid; } set { Set(ref rowGuid, value); } }

        private DateTime dataDodania;
        public virtual DateTime DataDodania { get { return dataDodania; } set { Set(ref dataDodania, value); } }

        private DateTime? dataModyfikacji;
        public virtual DateTime? DataModyfikacji { get { return dataModyfikacji; } set { Set(ref dataModyfikacji, value); } }

        /// <summary>
        /// Ustawiane przez okno, gdy zapis odrzucono, bo rekord w bazie zmienił się w międzyczasie; nie jest zapisywane.
        /// </summary>
        public virtual bool IsInStaleState { get; set; }

        /// <summary>
        /// Ustawiane przez okno, gdy dane podmiotu zmieniono, a nie zostały jeszcze zapisane; nie jest zapisywane.
        /// </summary>
        public virtual bool IsChanged { get; set; }

        private bool czyWyrozniony;
        /// <summary>
        /// Wyróżnienie wiersza na liście podmiotów (np. podmiot do poprawienia); nie jest zapisywane.
        /// </summary>
        public virtual bool CzyWyrozniony { get { return czyWyrozniony; } set { Set(ref czyWyrozniony, value); } }
        #endregion

        #region Dane identyfikacyjne
        private StatusPrawny statusPrawny;
        public virtual StatusPrawny StatusPrawny { get { return statusPrawny; } set { Set(ref statusPrawny, value); } }

        private IdentyfikatorPodatkowy identyfikatorPodatkowy;
        public virtual IdentyfikatorPodatkowy IdentyfikatorPodatkowy { get { return identyfikatorPodatkowy; } set { Set(ref identyfikatorPodatkowy, value); } }

        private string nazwa;
        public virtual string Nazwa { get { return nazwa; } set { Set(ref nazwa, value); } }

        private string nazwaSkrocona;
        public virtual string NazwaSkrocona { get { return nazwaSkrocona; } set { Set(ref nazwaSkrocona, value); } }

        private string imie1;
        public virtual string Imie1 { get { return imie1; } set { Set(ref imie1, value); } }

        private string imie2;
        public virtual string Imie2 { get { return imie2; } set { Set(ref imie2, value); } }

        private string nazwisko;
        public virtual string Nazwisko { get { return nazwisko; } set { Set(ref nazwisko, value); } }

        private string nazwiskoPanienskie;
        public virtual string NazwiskoPanienskie { get { return nazwiskoPanienskie; } set { Set(ref nazwiskoPanienskie, value); } }

        private Plec plec;
        public virtual Plec Plec { get { return plec; } set { Set(ref plec, value); } }

        private int dzienUrodzenia;
        /// <summary>
        /// DataUrodzenia is built from day, month and year, so a change to any part also announces
        /// it.
        /// </summary>
        public virtual int DzienUrodzenia { get { return dzienUrodzenia; } set { if (Set(ref dzienUrodzenia, value)) NotifyPropertyChanged(nameof(DataUrodzenia)); } }

        private int miesiacUrodzenia;
        public virtual int MiesiacUrodzenia { get { return miesiacUrodzenia; } set { if (Set(ref miesiacUrodzenia, value)) NotifyPropertyChanged(nameof(DataUrodzenia)); } }

        private int rokUrodzenia;
        public virtual int RokUrodzenia { get { return rokUrodzenia; } set { if (Set(ref rokUrodzenia, value)) NotifyPropertyChanged(nameof(DataUrodzenia)); } }

        /// <summary>
        /// Data urodzenia złożona z dnia, miesiąca i roku; null, gdy któregoś brakuje lub nie tworzą daty.
        /// </summary>
        public virtual DateTime? DataUrodzenia
        {
            get
            {
                // Year and month are checked before DaysInMonth, which throws for a month outside
                // 1–12 or a year below 1. The || stops at the first failed check. Example:
                // 29.2.2023 gives null and 29.2.2024 gives a date. A day, month or year of 0 gives
                // null.
                if (RokUrodzenia < 1 || MiesiacUrodzenia < 1 || MiesiacUrodzenia > 12 || DzienUrodzenia < 1 || DzienUrodzenia > DateTime.DaysInMonth(RokUrodzenia, MiesiacUrodzenia))
                    return null;
                return new DateTime(RokUrodzenia, MiesiacUrodzenia, DzienUrodzenia);
            }
        }

        private string obywatelstwo;
        public virtual string Obywatelstwo { get { return obywatelstwo; } set { Set(ref obywatelstwo, value); } }

        private string prefiksPodatnika;
        public virtual string PrefiksPodatnika { get { return prefiksPodatnika; } set { Set(ref prefiksPodatnika, value); } }

        private string nip;
        public virtual string Nip { get { return nip; } set { Set(ref nip, value); } }

        private string regon;
        public virtual string Regon { get { return regon; } set { Set(ref regon, value); } }

        private string pesel;
        public virtual string Pesel { get { return pesel; } set { Set(ref pesel, value); } }

        private string krs;
        public virtual string Krs { get { return krs; } set { Set(ref krs, value); } }

        private string sadRejonowy;
        public virtual string SadRejonowy { get { return sadRejonowy; } set { Set(ref sadRejonowy, value); } }

        private string urzadSkarbowy;
        public virtual string UrzadSkarbowy { get { return urzadSkarbowy; } set { Set(ref urzadSkarbowy, value); } }

        private DictionaryValue urzadSkarbowySlownik;
        public virtual DictionaryValue UrzadSkarbowySlownik { get { return urzadSkarbowySlownik; } set { Set(ref urzadSkarbowySlownik, value); } }

        private DictionaryValue naczelnikUrzeduSkarbowegoSlownik;
        public virtual DictionaryValue NaczelnikUrzeduSkarbowegoSlownik { get { return naczelnikUrzeduSkarbowegoSlownik; } set { Set(ref naczelnikUrzeduSkarbowegoSlownik, value); } }

        private string bankAccountNumber;
        public virtual string BankAccountNumber { get { return bankAccountNumber; } set { Set(ref bankAccountNumber, value); } }

        private string bankName;
        public virtual string BankName { get { return bankName; } set { Set(ref bankName, value); } }

        private bool jestWylaczonyZObslugi;
        /// <summary>
        /// Podmiot wyłączony z obsługi (np. ze sprawdzania statusu konta).
        /// </summary>
        public virtual bool JestWylaczonyZObslugi { get { return jestWylaczonyZObslugi; } set { Set(ref jestWylaczonyZObslugi, value); } }
        #endregion

        #region Adres
        private string ulica;
        public virtual string Ulica { get { return ulica; } set { Set(ref ulica, value); } }
        private string numerDomu;
        public virtual string NumerDomu { get { return numerDomu; } set { Set(ref numerDomu, value); } }
        private string numerMieszkania;
        public virtual string NumerMieszkania { get { return numerMieszkania; } set { Set(ref numerMieszkania, value); } }
        private string kodPocztowy;
        public virtual string KodPocztowy { get { return kodPocztowy; } set { Set(ref kodPocztowy, value); } }
        private string poczta;
        public virtual string Poczta { get { return poczta; } set { Set(ref poczta, value); } }
        private string miejscowosc;
        public virtual string Miejscowosc { get { return miejscowosc; } set { Set(ref miejscowosc, value); } }
        private string powiat;
        public virtual string Powiat { get { return powiat; } set { Set(ref powiat, value); } }
        private string gmina;
        public virtual string Gmina { get { return gmina; } set { Set(ref gmina, value); } }
        private DictionaryValue gminaSlownik;
        public virtual DictionaryValue GminaSlownik { get { return gminaSlownik; } set { Set(ref gminaSlownik, value); } }
        private Wojewodztwa wojewodztwo;
        public virtual Wojewodztwa Wojewodztwo { get { return wojewodztwo; } set { Set(ref wojewodztwo, value); } }
        private DictionaryValue wojewodztwoSlownik;
        public virtual DictionaryValue WojewodztwoSlownik { get { return wojewodztwoSlownik; } set { Set(ref wojewodztwoSlownik, value); } }
        private Kraje kraj;
        public virtual Kraje Kraj { get { return kraj; } set { Set(ref kraj, value); } }
        private DictionaryValue krajSlownik;
        public virtual DictionaryValue KrajSlownik { get { return krajSlownik; } set { Set(ref krajSlownik, value); } }

        private bool adresPodstawowyTakiSamJakKorespondencyjny;
        public virtual bool AdresPodstawowyTakiSamJakKorespondencyjny { get { return adresPodstawowyTakiSamJakKorespondencyjny; } set { Set(ref adresPodstawowyTakiSamJakKorespondencyjny, value); } }

        private string ulicaKorespondencja;
        public virtual string UlicaKorespondencja { get { return ulicaKorespondencja; } set { Set(ref ulicaKorespondencja, value); } }
        private string numerDomuKorespondencja;
        public virtual string NumerDomuKorespondencja { get { return numerDomuKorespondencja; } set { Set(ref numerDomuKorespondencja, value); } }
        private string numerMieszkaniaKorespondencja;
        public virtual string NumerMieszkaniaKorespondencja { get { return numerMieszkaniaKorespondencja; } set { Set(ref numerMieszkaniaKorespondencja, value); } }
        private string kodPocztowyKorespondencja;
        public virtual string KodPocztowyKorespondencja { get { return kodPocztowyKorespondencja; } set { Set(ref kodPocztowyKorespondencja, value); } }
        private string pocztaKorespondencja;
        public virtual string PocztaKorespondencja { get { return pocztaKorespondencja; } set { Set(ref pocztaKorespondencja, value); } }
        private string miejscowoscKorespondencja;
        public virtual string MiejscowoscKorespondencja { get { return miejscowoscKorespondencja; } set { Set(ref miejscowoscKorespondencja, value); } }
        private string powiatKorespondencja;
        public virtual string PowiatKorespondencja { get { return powiatKorespondencja; } set { Set(ref powiatKorespondencja, value); } }
        private string gminaKorespondencja;
        public virtual string GminaKorespondencja { get { return gminaKorespondencja; } set { Set(ref gminaKorespondencja, value); } }
        private DictionaryValue gminaKorespondencjaSlownik;
        public virtual DictionaryValue GminaKorespondencjaSlownik { get { return gminaKorespondencjaSlownik; } set { Set(ref gminaKorespondencjaSlownik, value); } }
        private Wojewodztwa wojewodztwoKorespondencja;
        public virtual Wojewodztwa WojewodztwoKorespondencja { get { return wojewodztwoKorespondencja; } set { Set(ref wojewodztwoKorespondencja, value); } }
        private DictionaryValue wojewodztwoKorespondencjaSlownik;
        public virtual DictionaryValue WojewodztwoKorespondencjaSlownik { get { return wojewodztwoKorespondencjaSlownik; } set { Set(ref wojewodztwoKorespondencjaSlownik, value); } }
        private Kraje krajKorespondencja;
        public virtual Kraje KrajKorespondencja { get { return krajKorespondencja; } set { Set(ref krajKorespondencja, value); } }
        private DictionaryValue krajKorespondencjaSlownik;
        public virtual DictionaryValue KrajKorespondencjaSlownik { get { return krajKorespondencjaSlownik; } set { Set(ref krajKorespondencjaSlownik, value); } }
        #endregion

        #region Powiązania
        private ISet<Kontakt> kontakty;
        /// <summary>
        /// Kontakty podmiotu; dodany kontakt wskazuje ten podmiot (Kontakt.Kontrahent).
        /// </summary>
        public virtual ISet<Kontakt> Kontakty
        {
            get { return kontakty; }
            set
            {
                kontakty = value;
                // A set that does not raise collection changes is stored without the handler, so
                // contacts added to it are not linked back automatically.
                if (kontakty is System.Collections.Specialized.INotifyCollectionChanged observable)
                {
                    // Removing before adding keeps a single subscription when the same collection
                    // is assigned again.
                    observable.CollectionChanged -= KontaktyChanged;
                    observable.CollectionChanged += KontaktyChanged;
                }
                // Raised on every assignment, even of the same collection.
                NotifyPropertyChanged();
            }
        }

        private void KontaktyChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only added contacts get the back reference. Removed ones keep pointing at this
            // subject.
            if (e.NewItems != null)
                foreach (Kontakt kontakt in e.NewItems)
                    kontakt.Kontrahent = this;
        }

        private ISet<KontrahentRelacja> kontrahentRelacjaKontrahent1;
        /// <summary>
        /// Relacje, w których ten podmiot jest pierwszą stroną.
        /// </summary>
        public virtual ISet<KontrahentRelacja> KontrahentRelacjaKontrahent1
        {
            get { return kontrahentRelacjaKontrahent1; }
            // KolekcjaRelacjiExtended is built from both sets, so replacing either set announces
            // it too. Only replacing the set does this, not adding to it.
            set { kontrahentRelacjaKontrahent1 = value; NotifyPropertyChanged(); NotifyPropertyChanged(nameof(KolekcjaRelacjiExtended)); }
        }

        private ISet<KontrahentRelacja> kontrahentRelacjaKontrahent2;
        /// <summary>
        /// Relacje, w których ten podmiot jest drugą stroną.
        /// </summary>
        public virtual ISet<KontrahentRelacja> KontrahentRelacjaKontrahent2
        {
            get { return kontrahentRelacjaKontrahent2; }
            set { kontrahentRelacjaKontrahent2 = value; NotifyPropertyChanged(); NotifyPropertyChanged(nameof(KolekcjaRelacjiExtended)); }
        }

        /// <summary>
        /// Wszystkie relacje podmiotu (z obu stron), każda widziana od strony tego podmiotu.
        /// </summary>
        public virtual List<KontrahentRelacjaExtended> KolekcjaRelacjiExtended
        {
            get
            {
                // Built anew on each read. Changes to the returned list do not reach the sets.
                var wynik = new List<KontrahentRelacjaExtended>();
                if (KontrahentRelacjaKontrahent1 != null)
                    wynik.AddRange(KontrahentRelacjaKontrahent1.Select(x => new KontrahentRelacjaExtended(x, this)));
                if (KontrahentRelacjaKontrahent2 != null)
                    wynik.AddRange(KontrahentRelacjaKontrahent2.Where(x => KontrahentRelacjaKontrahent1 == null || !KontrahentRelacjaKontrahent1.Contains(x)).Select(x => new KontrahentRelacjaExtended(x, this)));
                return wynik;
            }
        }

        private KontrahentStatusVat kontrahentStatusVat;
        public virtual KontrahentStatusVat KontrahentStatusVat { get { return kontrahentStatusVat; } set { Set(ref kontrahentStatusVat, value); } }

        private KontrahentStatusKonta kontrahentStatusKonta;
        public virtual KontrahentStatusKonta KontrahentStatusKonta { get { return kontrahentStatusKonta; } set { Set(ref kontrahentStatusKonta, value); } }
        #endregion

        #region Wartości wyliczane
        private static string Polacz(string separator, params string[] czesci)
        {
            // Blank parts are dropped and the rest trimmed, so separators never double up.
            // Example: Polacz(" ", " A ", null, "B") gives "A B", and all-blank parts give "".
            return string.Join(separator, czesci.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
        }

        public virtual string Imie1NazwiskoKontrahenta { get { return Polacz(" ", Imie1, Nazwisko); } }

        public virtual string NazwiskoImie1Kontrahenta { get { return Polacz(" ", Nazwisko, Imie1); } }

        /// <summary>
        /// Nazwa, a gdy jej brak: nazwisko i imiona.
        /// </summary>
        public virtual string NazwaPelnaKontrahenta
        {
            // Nazwa wins whenever it has any non-blank text, and is then trimmed.
            get { return string.IsNullOrWhiteSpace(Nazwa) ? Polacz(" ", Nazwisko, Imie1, Imie2) : Nazwa.Trim(); }
        }

        public virtual string NazwaNazwiskoImie { get { return Polacz(" ", Nazwa, Nazwisko, Imie1); } }

        public virtual string NazwaNazwiskoImie1Imie2Kontrahenta { get { return Polacz(" ", Nazwa, Nazwisko, Imie1, Imie2); } }

        private static string Adres(string ulica, string numerDomu, string numerMieszkania, string kodPocztowy, string miejscowosc)
        {
            // Example: street "A", house "5", flat "3", code "11-222" and town "B" give "A 5/3,
            // 11-222 B". Without the flat the result is "A 5, 11-222 B", and with only the town it
            // is "B".
            string numer = Polacz("/", numerDomu, numerMieszkania);
            return Polacz(", ", Polacz(" ", ulica, numer), Polacz(" ", kodPocztowy, miejscowosc));
        }

        public virtual string AdresPelny { get { return Adres(Ulica, NumerDomu, NumerMieszkania, KodPocztowy, Miejscowosc); } }

        public virtual string AdresPelnyKorespondencja
        {
            get { return Adres(UlicaKorespondencja, NumerDomuKorespondencja, NumerMieszkaniaKorespondencja, KodPocztowyKorespondencja, MiejscowoscKorespondencja); }
        }

        public virtual string WyszukiwanieFraza
        {
            // Blank fields are skipped, so the phrase holds only filled values separated by single
            // spaces.
            get { return Polacz(" ", Nazwa, NazwaSkrocona, Imie1, Imie2, Nazwisko, Nip, Regon, Pesel, Krs, Miejscowosc, Ulica); }
        }

        public override string ToString()
        {
            return NazwaPelnaKontrahenta;
        }

        /// <summary>
        /// Czyści dane identyfikacyjne i adresowe przed wypełnieniem ich z rejestru; kontakty, relacje i statusy zostają.
        /// </summary>
        public virtual void DataReset()
        {
            // Each assignment goes through its setter, so every changed field raises its own
            // notification. Bank account, bank name, the exclusion flag and the record fields (Id,
            // Version, RowGuid, dates) are kept.
            StatusPrawny = StatusPrawny.BRAK_DANYCH;
            IdentyfikatorPodatkowy = IdentyfikatorPodatkowy.BRAK_DANYCH;
            Nazwa = NazwaSkrocona = Imie1 = Imie2 = Nazwisko = NazwiskoPanienskie = null;
            Plec = Plec.BRAK_DANYCH;
            // Zeroing the parts makes DataUrodzenia null.
            DzienUrodzenia = MiesiacUrodzenia = RokUrodzenia = 0;
            Obywatelstwo = PrefiksPodatnika = Nip = Regon = Pesel = Krs = SadRejonowy = UrzadSkarbowy = null;
            UrzadSkarbowySlownik = NaczelnikUrzeduSkarbowegoSlownik = null;
            Ulica = NumerDomu = NumerMieszkania = KodPocztowy = Poczta = Miejscowosc = Powiat = Gmina = null;
            UlicaKorespondencja = NumerDomuKorespondencja = NumerMieszkaniaKorespondencja = KodPocztowyKorespondencja = null;
            PocztaKorespondencja = MiejscowoscKorespondencja = PowiatKorespondencja = GminaKorespondencja = null;
            GminaSlownik = GminaKorespondencjaSlownik = WojewodztwoSlownik = WojewodztwoKorespondencjaSlownik = KrajSlownik = KrajKorespondencjaSlownik = null;
            Wojewodztwo = WojewodztwoKorespondencja = Wojewodztwa.BRAK_DANYCH;
            Kraj = KrajKorespondencja = Kraje.Nieokreslony;
            AdresPodstawowyTakiSamJakKorespondencyjny = false;
        }
        #endregion

        #region Zapytania
        public static IEnumerable<Kontrahent> ListAll(ISession session)
        {
            // Loads every row, with no ordering.
            return session.QueryOver<Kontrahent>().List();
        }

        /// <summary>
        /// Podmioty posortowane po nazwie, nazwisku i imieniu.
        /// </summary>
        public static IEnumerable<Kontrahent> Lista(ISession session)
        {
            // Sorted by the database and materialized while the session is still open.
            return session.Query<Kontrahent>().OrderBy(x => x.Nazwa).ThenBy(x => x.Nazwisko).ThenBy(x => x.Imie1).ToList();
        }

        public static Kontrahent Dane(int idKontrahent, ISession session)
        {
            return session.Get<Kontrahent>(idKontrahent);
        }

        /// <summary>
        /// Podmioty, które mają choć jeden nieusunięty kontakt z adresem e-mail.
        /// </summary>
        public static IEnumerable<Kontrahent> ListWithEmails(ISession session)
        {
            // Filtered in memory after the sorted list is loaded, so the order of Lista is kept. A
            // contact marked deleted or without an e-mail does not count.
            return Lista(session).Where(x => x.Kontakty != null && x.Kontakty.Any(k => !k.IsDeleted && !string.IsNullOrWhiteSpace(k.Email))).ToList();
        }

        /// <summary>
        /// Podmioty z wartościami sprzed słowników: województwo, kraj lub gmina podane bez odpowiadającej wartości słownika.
        /// </summary>
        public static IEnumerable<Kontrahent> ListaKontrahentowDoAktualizacji(ISession session)
        {
            // Runs in memory over every loaded subject. A dictionary value counts as missing only
            // when the plain field holds something, so BRAK_DANYCH, Nieokreslony or a blank gmina
            // need no update.
            return ListAll(session).Where(x =>
                (x.Wojewodztwo != Wojewodztwa.BRAK_DANYCH && x.WojewodztwoSlownik == null)
                || (x.WojewodztwoKorespondencja != Wojewodztwa.BRAK_DANYCH && x.WojewodztwoKorespondencjaSlownik == null)
                || (x.Kraj != Kraje.Nieokreslony && x.KrajSlownik == null)
                || (x.KrajKorespondencja != Kraje.Nieokreslony && x.KrajKorespondencjaSlownik == null)
                || (!string.IsNullOrWhiteSpace(x.Gmina) && x.GminaSlownik == null)
                || (!string.IsNullOrWhiteSpace(x.GminaKorespondencja) && x.GminaKorespondencjaSlownik == null)).ToList();
        }

        public static int CountAll(ISession session)
        {
            return session.QueryOver<Kontrahent>().RowCount();
        }

        /// <summary>
        /// Podmioty, których konto może zostać sprawdzone: nie są wyłączone z obsługi i mają NIP oraz numer konta.
        /// </summary>
        public static IEnumerable<Kontrahent> ListSubjectsThatCanHaveAccountChecked(ISession session)
        {
            // Deferred query: it runs when enumerated, so the session must still be open then.
            // Only null and "" are excluded, so a NIP or account made of spaces passes.
            return session.Query<Kontrahent>().Where(x => !x.JestWylaczonyZObslugi && x.Nip != null && x.Nip != "" && x.BankAccountNumber != null && x.BankAccountNumber != "");
        }

        public static int CountSubjectsThatCantHaveAccountChecked(ISession session)
        {
            // Two separate queries. Example: 120 subjects with 95 eligible gives 25.
            return CountAll(session) - ListSubjectsThatCanHaveAccountChecked(session).Count();
        }

        private static string Normalize(string identifier)
        {
            // Keeps letters and digits only, uppercased invariantly, so spacing, dashes and case
            // do not matter. Example: "pl 123-45" gives "PL12345", and null gives "".
            return identifier == null ? string.Empty : new string(identifier.Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
        }

        private static Status GetSubjects(Func<Kontrahent, bool> condition, out List<Kontrahent> subjects)
        {
            // On failure subjects stays null. Callers must check the status before using the list.
            subjects = null;
            var status = new Status(true);
            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    // The condition is a delegate, so filtering runs in memory after all subjects
                    // are loaded. The list is built before the session closes.
                    subjects = ListAll(session).Where(condition).ToList();
                }
            }
            catch (Exception exc)
            {
                status.Success = false;
                // The fixed message is meant for the user, and the exception text goes to Details.
                status.Message = Messages.SubjectMessages.ErrorGettingData;
                status.Details = exc.Message;
            }
            return status;
        }

        public static Status GetSubjectsWithNip(string nip, out List<Kontrahent> subjects)
        {
            // A subject without a NIP never matches, even when the searched nip is empty.
            return GetSubjects(x => !string.IsNullOrEmpty(x.Nip) && Normalize(x.Nip) == Normalize(nip), out subjects);
        }

        public static Status GetSubjectsWithRegon(string regon, out List<Kontrahent> subjects)
        {
            return GetSubjects(x => !string.IsNullOrEmpty(x.Regon) && Normalize(x.Regon) == Normalize(regon), out subjects);
        }

        public static Status GetSubjectsWithNipAndAccount(string nip, string accountNumber, out List<Kontrahent> subjects)
        {
            // Normalize maps null to "", so a subject without an account matches a null or empty
            // accountNumber.
            return GetSubjects(x => !string.IsNullOrEmpty(x.Nip) && Normalize(x.Nip) == Normalize(nip) && Normalize(x.BankAccountNumber) == Normalize(accountNumber), out subjects);
        }

        public static Status GetSubjectsWithRegonAndAccount(string regon, string accountNumber, out List<Kontrahent> subjects)
        {
            return GetSubjects(x => !string.IsNullOrEmpty(x.Regon) && Normalize(x.Regon) == Normalize(regon) && Normalize(x.BankAccountNumber) == Normalize(accountNumber), out subjects);
        }

        /// <summary>
        /// Zapisuje podmiot (z jego statusami) w osobnej sesji i transakcji.
        /// </summary>
        public static Status SubjectSave(Kontrahent subject)
        {
            var status = new Status(true);
            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                using (ITransaction transaction = session.BeginTransaction())
                {
                    // Inserts a new subject and updates an existing one. An exception before
                    // Commit leaves the transaction uncommitted, and disposing it rolls back.
                    session.SaveOrUpdate(subject);
                    transaction.Commit();
                }
            }
            catch (Exception exc)
            {
                status.Success = false;
                status.Message = Teksty.Bledy.Kontrahent.ZapisDanych;
                status.Details = exc.Message;
            }
            return status;
        }

        /// <summary>
        /// Sukces, gdy podmiot o podanym id istnieje.
        /// </summary>
        public static Status CheckIfEntityExist(int idKontrahent)
        {
            // Starts as a failure; only a found subject turns it into success.
            var status = new Status(false);
            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    if (Dane(idKontrahent, session) != null)
                        status.Success = true;
                    else
                        status.Message = Teksty.Bledy.Kontrahent.KontrahentNieIstnieje;
                }
            }
            catch (Exception exc)
            {
                status.Success = false;
                // Unlike the other methods, the exception text goes to Message.
                status.Message = exc.Message;
            }
            return status;
        }

        /// <summary>
        /// Sprawdza, czy w bazie jest podmiot o podanym numerze NIP; status mówi o powodzeniu samego sprawdzenia.
        /// </summary>
        public static Status CheckIfEntityExistByNip(string nip, out bool exists)
        {
            exists = false;
            List<Kontrahent> subjects;
            var status = GetSubjectsWithNip(nip, out subjects);
            // Success is checked first because subjects is null when the lookup failed. exists is
            // false both when nothing matched and when the lookup failed.
            exists = status.Success && subjects.Any();
            return status;
        }
        #endregion
    }
}
