/*
 * Models a single document record that is loaded and saved through NHibernate, with change
 * notification for data binding and static queries over such records. Each settable property keeps
 * a private field and raises PropertyChanged through NotifyPropertyChanged only when the value
 * actually changes. A few setters also derive companion values: integer codes are parsed into
 * enums, and the status code also announces the computed success flag. The RelatedFiles set is
 * observed, so files added or removed attach or detach a per-item handler, and changes are
 * re-raised on the document so bound views refresh. The static methods work on a session the
 * caller opens: GetAll turns a DokumentFiltr into Criteria restrictions, Get and GetByDocumentUid
 * find one record, AddRelatedFileToTheDocument links a file inside its own transaction and reports
 * a Status, and GetFilePathToSendToDeclarationsService builds a path from the latest file flagged
 * for sending.
 */
using ClassExtensionProject;
using FluentNHibernate.Mapping;
using HappyNomad.BidirectionalAssociations;
using Iesi.Collections.Generic;
using BazaKontrahentowProject.Interfaces;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Criterion;
using NHibernate.Linq;
using StatusOperacji;
using System.ComponentModel;
using System;
using System.Collections.Specialized;
using System.Linq.Expressions;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using BazaKontrahentowProject.Enums;

namespace BazaKontrahentowProject.Entities
{
    /// <summary>
    /// All members are virtual, which NHibernate needs in order to build lazy-loading proxies of
    /// the class, so any new public member should be virtual too. Every change notification goes
    /// through NotifyPropertyChanged, which passes its sender argument through unchanged.
    /// </summary>
    public class Dokument : INotifyPropertyChanged, IAddRowGuid
    {
        #region Fields

        private int version;

        private int id;

        private string rowGuid;

        private int idAplikacja;

        private string schematXsd;

        private string deklaracjaNazwa;

        private string uid;

        private DateTime dataUtworzenia;

        /// <summary>
        /// The unsuffixed, 1 and 2 groups of party fields below have the same shape and are handled
        /// identically by this class; of them, only Podmiot and IdentyfikatorPodatnika are used by
        /// GetAll's filters.
        /// </summary>
        private string podmiot;

        private string identyfikatorPodatnika;

        private string podmiot1;

        private string podmiot2;

        private int rola1;

        private string identyfikatorPodatnika1;

        private string imiePierwsze1;

        private string nazwisko1;

        private DateTime? dataUrodzenia1;

        private int rola2;

        private string identyfikatorPodatnika2;

        private string imiePierwsze2;

        private string nazwisko2;

        private DateTime? dataUrodzenia2;

        private string nrReferencyjny;

        private DateTime? dataWyslania;

        private string kodUrzedu;

        private DictionaryValue urzadSkarbowySlownikEsp;

        private string nazwaUrzeduSkarbowego;

        private bool? osobaFizyczna;

        private string statusPrzetworzenia;

        private bool podpisano;

        private bool uzupelnionoUpo;

        private bool odebranoDokument;

        private bool wyeksportowanoDoInnegoSystemu;

        private int kodStatusu;

        private int typPodpisu;

        /// <summary>
        /// Kept as an int next to the enum field that follows; the int setter parses the number
        /// into the enum, so the two stay in step only when the int property is the one assigned.
        /// </summary>
        private int rodzajDokumentuDeklaracji;

        private DeclarationType rodzajDokumentuDeklaracjiEnum;

        /// <summary>
        /// Same int and enum pairing as rodzajDokumentuDeklaracji, here with JpkType.
        /// </summary>
        private int typDokumentuJPK;

        private JpkType typDokumentuJPKEnum;

        /// <summary>
        /// Same int and enum pairing, with UpoType; note that the enum field's name does not mirror
        /// this field's name.
        /// </summary>
        private int typUpo;

        private UpoType typDokumentuUpoEnum;

        private string kodPodpisu;

        private string nazwaPliku;

        private string plikNrReferencyjny;

        private string kodFormularza;

        private string kodSystemowy;

        private string wersjaSchemy;

        private string rodzajDokumentuJPK;

        private bool archiwalny;

        private bool usuniety;

        private string numerNipPodatnika;

        private string numerKrsPodatnika;

        private string numerPeselPodatnika;

        private string numerRegonPodatnika;

        private string numerNipPodatnika1;

        private string numerKrsPodatnika1;

        private string numerPeselPodatnika1;

        private string numerRegonPodatnika1;

        private string numerNipPodatnika2;

        private string numerKrsPodatnika2;

        private string numerPeselPodatnika2;

        private string numerRegonPodatnika2;

        private string aliasPodatnika1;

        private string aliasPodatnika2;

        private string uwagi;

        /// <summary>
        /// Must always hold a set that implements INotifyCollectionChanged, because the
        /// RelatedFiles setter casts to that interface to subscribe.
        /// </summary>
        private ISet<DocumentRelatedFile> relatedFiles;

        #endregion

        #region Properties

        /// <summary>
        /// Every setter in this region follows one pattern: compare with the stored value, and only
        /// on a difference store it and raise PropertyChanged. Assigning the same value twice
        /// therefore raises one event, not two.
        /// </summary>
        public virtual int Version
        {
            get { return version; }
            set
            {
                if (version != value)
                {
                    version = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Version));
                }
            }
        }

        /// <summary>
        /// Stays null until a listener subscribes, which NotifyPropertyChanged checks before
        /// raising.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        public virtual int Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Id));
                }
            }
        }

        public virtual string RowGuid
        {
            get { return rowGuid; }
            set
            {
                if (rowGuid != value)
                {
                    rowGuid = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.RowGuid));
                }
            }
        }

        public virtual int IdAplikacja
        {
            get { return idAplikacja; }
            set
            {
                if (idAplikacja != value)
                {
                    idAplikacja = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.IdAplikacja));
                }
            }
        }

        public virtual string SchematXsd
        {
            get { return schematXsd; }
            set
            {
                if (schematXsd != value)
                {
                    schematXsd = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.SchematXsd));
                }
            }
        }

        public virtual string DeklaracjaNazwa
        {
            get { return deklaracjaNazwa; }
            set
            {
                if (deklaracjaNazwa != value)
                {
                    deklaracjaNazwa = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.DeklaracjaNazwa));
                }
            }
        }

        public virtual string Uid
        {
            get { return uid; }
            set
            {
                // Unlike the == checks in the other string setters, String.Compare is a
                // culture-sensitive comparison. Null equals null and sorts before any string, so
                // going from null to a value, and back again, each raise an event.
                if (String.Compare(uid, value) != 0)
                {
                    uid = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Uid));
                }
            }
        }

        public virtual DateTime DataUtworzenia
        {
            get { return dataUtworzenia; }
            set
            {
                if (dataUtworzenia != value)
                {
                    dataUtworzenia = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.DataUtworzenia));
                }
            }
        }

        public virtual string Podmiot
        {
            get { return podmiot; }
            set
            {
                if (podmiot != value)
                {
                    podmiot = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Podmiot));
                }
            }
        }

        public virtual string IdentyfikatorPodatnika
        {
            get { return identyfikatorPodatnika; }
            set
            {
                if (identyfikatorPodatnika != value)
                {
                    identyfikatorPodatnika = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.IdentyfikatorPodatnika));
                }
            }
        }

        public virtual string Podmiot1
        {
            get { return podmiot1; }
            set
            {
                if (podmiot1 != value)
                {
                    podmiot1 = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Podmiot1));
                }
            }
        }

        public virtual string Podmiot2
        {
            get { return podmiot2; }
            set
            {
                if (podmiot2 != value)
                {
                    podmiot2 = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Podmiot2));
                }
            }
        }

        public virtual int Rola1
        {
            get { return rola1; }
            set
            {
                if (rola1 != value)
                {
                    rola1 = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Rola1));
                }
            }
        }

        public virtual string IdentyfikatorPodatnika1
        {
            get { return identyfikatorPodatnika1; }
            set
            {
                if (identyfikatorPodatnika1 != value)
                {
                    identyfikatorPodatnika1 = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.IdentyfikatorPodatnika1));
                }
            }
        }

        public virtual string ImiePierwsze1
        {
            get { return imiePierwsze1; }
            set
            {
                if (imiePierwsze1 != value)
                {
                    imiePierwsze1 = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.ImiePierwsze1));
                }
            }
        }

        public virtual string Nazwisko1
        {
            get { return nazwisko1; }
            set
            {
                if (nazwisko1 != value)
                {
                    nazwisko1 = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Nazwisko1));
                }
            }
        }

        /// <summary>
        /// Nullable comparison: null and null count as equal, while null and any date count as
        /// different, so clearing a stored date raises an event.
        /// </summary>
        public virtual DateTime? DataUrodzenia1
        {
            get { return dataUrodzenia1; }
            set
            {
                if (dataUrodzenia1 != value)
                {
                    dataUrodzenia1 = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.DataUrodzenia1));
                }
            }
        }

        public virtual int Rola2
        {
            get { return rola2; }
            set
            {
                if (rola2 != value)
                {
                    rola2 = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Rola2));
                }
            }
        }

        public virtual string IdentyfikatorPodatnika2
        {
            get { return identyfikatorPodatnika2; }
            set
            {
                if (identyfikatorPodatnika2 != value)
                {
                    identyfikatorPodatnika2 = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.IdentyfikatorPodatnika2));
                }
            }
        }

        public virtual string ImiePierwsze2
        {
            get { return imiePierwsze2; }
            set
            {
                if (imiePierwsze2 != value)
                {
                    imiePierwsze2 = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.ImiePierwsze2));
                }
            }
        }

        public virtual string Nazwisko2
        {
            get { return nazwisko2; }
            set
            {
                if (nazwisko2 != value)
                {
                    nazwisko2 = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Nazwisko2));
                }
            }
        }

        public virtual DateTime? DataUrodzenia2
        {
            get { return dataUrodzenia2; }
            set
            {
                if (dataUrodzenia2 != value)
                {
                    dataUrodzenia2 = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.DataUrodzenia2));
                }
            }
        }

        public virtual string NrReferencyjny
        {
            get { return nrReferencyjny; }
            set
            {
                if (nrReferencyjny != value)
                {
                    nrReferencyjny = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.NrReferencyjny));
                }
            }
        }

        public virtual DateTime? DataWyslania
        {
            get { return dataWyslania; }
            set
            {
                if (dataWyslania != value)
                {
                    dataWyslania = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.DataWyslania));
                }
            }
        }

        public virtual string KodUrzedu
        {
            get { return kodUrzedu; }
            set
            {
                if (kodUrzedu != value)
                {
                    kodUrzedu = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.KodUrzedu));
                }
            }
        }

        public virtual DictionaryValue UrzadSkarbowySlownikEsp
        {
            get { return urzadSkarbowySlownikEsp; }
            set
            {
                if (urzadSkarbowySlownikEsp != value)
                {
                    // A null value or one with an empty or null Key is treated as no office, and
                    // the field is cleared instead of keeping the object.
                    if (value == null || string.IsNullOrEmpty(value.Key))
                    {
                        urzadSkarbowySlownikEsp = null;
                    }
                    else
                    {
                        urzadSkarbowySlownikEsp = value;
                    }

                    // Raised whenever the incoming reference differed from the stored one. This
                    // includes the case where the field ends up null both before and after, for
                    // example when null is replaced by a value whose Key is empty.
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.UrzadSkarbowySlownikEsp));
                }
            }
        }

        public virtual string NazwaUrzeduSkarbowego
        {
            get { return nazwaUrzeduSkarbowego; }
            set
            {
                if (nazwaUrzeduSkarbowego != value)
                {
                    nazwaUrzeduSkarbowego = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.NazwaUrzeduSkarbowego));
                }
            }
        }

        /// <summary>
        /// Three states: true, false, or null for not set. The setter treats each of the three as
        /// distinct.
        /// </summary>
        public virtual bool? OsobaFizyczna
        {
            get { return osobaFizyczna; }
            set
            {
                if (osobaFizyczna != value)
                {
                    osobaFizyczna = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.OsobaFizyczna));
                }
            }
        }

        public virtual string StatusPrzetworzenia
        {
            get { return statusPrzetworzenia; }
            set
            {
                if (statusPrzetworzenia != value)
                {
                    statusPrzetworzenia = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.StatusPrzetworzenia));
                }
            }
        }

        public virtual bool Podpisano
        {
            get { return podpisano; }
            set
            {
                if (podpisano != value)
                {
                    podpisano = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Podpisano));
                }
            }
        }

        public virtual bool UzupelnionoUpo
        {
            get { return uzupelnionoUpo; }
            set
            {
                if (uzupelnionoUpo != value)
                {
                    uzupelnionoUpo = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.UzupelnionoUpo));
                }
            }
        }

        /// <summary>
        /// Computed on every read from KodStatusu and the success code held in
        /// WzoryDrukowUstawienia.Ustawienia. Nothing is stored, so its change notification has to
        /// come from the KodStatusu setter.
        /// </summary>
        public virtual bool KodStatusuSukces
        {
            get
            {
                if (KodStatusu == WzoryDrukowUstawienia.Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public virtual bool OdebranoDokument
        {
            get { return odebranoDokument; }
            set
            {
                if (odebranoDokument != value)
                {
                    odebranoDokument = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.OdebranoDokument));
                }
            }
        }

        public virtual bool WyeksportowanoDoInnegoSystemu
        {
            get { return wyeksportowanoDoInnegoSystemu; }
            set
            {
                if (wyeksportowanoDoInnegoSystemu != value)
                {
                    wyeksportowanoDoInnegoSystemu = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.WyeksportowanoDoInnegoSystemu));
                }
            }
        }

        public virtual int KodStatusu
        {
            get { return kodStatusu; }
            set
            {
                if (kodStatusu != value)
                {
                    kodStatusu = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.KodStatusu));
                    // KodStatusuSukces has no setter of its own, so listeners learn that it may
                    // have changed only from this second notification.
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.KodStatusuSukces));
                }
            }
        }

        public virtual int TypPodpisu
        {
            get { return typPodpisu; }
            set
            {
                if (typPodpisu != value)
                {
                    typPodpisu = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.TypPodpisu));
                }
            }
        }

        public virtual int RodzajDokumentuDeklaracji
        {
            get { return rodzajDokumentuDeklaracji; }
            set
            {
                if (rodzajDokumentuDeklaracji != value)
                {
                    rodzajDokumentuDeklaracji = value;
                    // Enum.Parse receives a numeric string such as "3", so any int yields an enum
                    // value, even one with no named member, and no exception is raised. The enum
                    // is set before this property's own notification, so its event fires first and
                    // a listener of RodzajDokumentuDeklaracji already reads the new enum.
                    RodzajDokumentuDeklaracjiEnum = (DeclarationType)Enum.Parse(typeof(DeclarationType), value.ToString());
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.RodzajDokumentuDeklaracji));
                }
            }
        }

        /// <summary>
        /// Assigning this property directly leaves rodzajDokumentuDeklaracji unchanged; only the
        /// int setter keeps the two in step.
        /// </summary>
        public virtual DeclarationType RodzajDokumentuDeklaracjiEnum
        {
            get { return rodzajDokumentuDeklaracjiEnum; }
            set
            {
                if (rodzajDokumentuDeklaracjiEnum != value)
                {
                    rodzajDokumentuDeklaracjiEnum = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.RodzajDokumentuDeklaracjiEnum));
                }
            }
        }

        public virtual bool DocumentIsFinancialStatement
        {
            get
            {
                // True only for the four SPRAWOZDANIE members. It is computed from the enum on
                // each read and raises no notification of its own.
                return RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_KAS
                    || RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_KRS
                    || RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_US
                    || RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_US_SAMORZ_ZAKL_BUDZETOWY;
            }
        }

        public virtual int TypDokumentuJPK
        {
            get { return typDokumentuJPK; }
            set
            {
                if (typDokumentuJPK != value)
                {
                    typDokumentuJPK = value;
                    // Same numeric-string parse as in RodzajDokumentuDeklaracji: any int gives a
                    // JpkType value, named or not, and the enum's own event fires before this
                    // property's.
                    TypDokumentuJPKEnum = (JpkType)Enum.Parse(typeof(JpkType), value.ToString());
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.TypDokumentuJPK));
                }
            }
        }

        public virtual JpkType TypDokumentuJPKEnum
        {
            get { return typDokumentuJPKEnum; }
            set
            {
                if (typDokumentuJPKEnum != value)
                {
                    typDokumentuJPKEnum = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.TypDokumentuJPKEnum));
                }
            }
        }

        public virtual int TypUpo
        {
            get { return typUpo; }
            set
            {
                if (typUpo != value)
                {
                    typUpo = value;
                    // Same numeric-string parse into UpoType, done before this property's own
                    // notification.
                    TypDokumentuUpoEnum = (UpoType)Enum.Parse(typeof(UpoType), value.ToString());
                    // The notified name is a string literal here, so renaming the property means
                    // updating this string by hand; bindings listen for the exact name.
                    NotifyPropertyChanged(this, "TypUpo");
                }
            }
        }

        /// <summary>
        /// Setting this enum directly does not change typUpo; only the TypUpo setter updates both.
        /// </summary>
        public virtual UpoType TypDokumentuUpoEnum
        {
            get { return typDokumentuUpoEnum; }
            set
            {
                if (typDokumentuUpoEnum != value)
                {
                    typDokumentuUpoEnum = value;
                    NotifyPropertyChanged(this, "TypDokumentuUpoEnum");
                }
            }
        }


        public virtual string KodPodpisu
        {
            get { return kodPodpisu; }
            set
            {
                if (kodPodpisu != value)
                {
                    kodPodpisu = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.KodPodpisu));
                }
            }
        }

        public virtual string NazwaPliku
        {
            get { return nazwaPliku; }
            set
            {
                if (nazwaPliku != value)
                {
                    nazwaPliku = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.NazwaPliku));
                }
            }
        }

        public virtual string PlikNrReferencyjny
        {
            get { return plikNrReferencyjny; }
            set
            {
                if (plikNrReferencyjny != value)
                {
                    plikNrReferencyjny = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.PlikNrReferencyjny));
                }
            }
        }

        public virtual string KodFormularza
        {
            get { return kodFormularza; }
            set
            {
                if (kodFormularza != value)
                {
                    kodFormularza = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.KodFormularza));
                }
            }
        }


        public virtual string KodSystemowy
        {
            get { return kodSystemowy; }
            set
            {
                if (kodSystemowy != value)
                {
                    kodSystemowy = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.KodSystemowy));
                }
            }
        }

        public virtual string WersjaSchemy
        {
            get { return wersjaSchemy; }
            set
            {
                if (wersjaSchemy != value)
                {
                    wersjaSchemy = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.WersjaSchemy));
                }
            }
        }

        public virtual string RodzajDokumentuJPK
        {
            get { return rodzajDokumentuJPK; }
            set
            {
                if (rodzajDokumentuJPK != value)
                {
                    rodzajDokumentuJPK = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.RodzajDokumentuJPK));
                }
            }
        }

        /// <summary>
        /// GetAll selects on this flag when ArchiveFilter is 1 (false only) or 2 (true only).
        /// </summary>
        public virtual bool Archiwalny
        {
            get { return archiwalny; }
            set
            {
                if (archiwalny != value)
                {
                    archiwalny = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Archiwalny));
                }
            }
        }

        public virtual bool Usuniety
        {
            get { return usuniety; }
            set
            {
                if (usuniety != value)
                {
                    usuniety = value;
                    NotifyPropertyChanged(this, MembersOf<Dokument>.GetName(x => x.Usuniety));
                }
            }
        }

        /// <summary>
        /// From here on the setters pass string literals, and each one must match its property name
        /// exactly for bound views to update.
        /// </summary>
        public virtual string NumerNipPodatnika
        {
            get { return numerNipPodatnika; }
            set
            {
                if (numerNipPodatnika != value)
                {
                    numerNipPodatnika = value;
                    NotifyPropertyChanged(this, "NumerNipPodatnika");
                }
            }
        }

        public virtual string NumerKrsPodatnika
        {
            get { return numerKrsPodatnika; }
            set
            {
                if (numerKrsPodatnika != value)
                {
                    numerKrsPodatnika = value;
                    NotifyPropertyChanged(this, "NumerKrsPodatnika");
                }
            }
        }

        public virtual string NumerPeselPodatnika
        {
            get { return numerPeselPodatnika; }
            set
            {
                if (numerPeselPodatnika != value)
                {
                    numerPeselPodatnika = value;
                    NotifyPropertyChanged(this, "NumerPeselPodatnika");
                }
            }
        }

        public virtual string NumerRegonPodatnika
        {
            get { return numerRegonPodatnika; }
            set
            {
                if (numerRegonPodatnika != value)
                {
                    numerRegonPodatnika = value;
                    NotifyPropertyChanged(this, "NumerRegonPodatnika");
                }
            }
        }

        public virtual string NumerNipPodatnika1
        {
            get { return numerNipPodatnika1; }
            set
            {
                if (numerNipPodatnika1 != value)
                {
                    numerNipPodatnika1 = value;
                    NotifyPropertyChanged(this, "NumerNipPodatnika1");
                }
            }
        }

        public virtual string NumerKrsPodatnika1
        {
            get { return numerKrsPodatnika1; }
            set
            {
                if (numerKrsPodatnika1 != value)
                {
                    numerKrsPodatnika1 = value;
                    NotifyPropertyChanged(this, "NumerKrsPodatnika1");
                }
            }
        }

        public virtual string NumerPeselPodatnika1
        {
            get { return numerPeselPodatnika1; }
            set
            {
                if (numerPeselPodatnika1 != value)
                {
                    numerPeselPodatnika1 = value;
                    NotifyPropertyChanged(this, "NumerPeselPodatnika1");
                }
            }
        }

        public virtual string NumerRegonPodatnika1
        {
            get { return numerRegonPodatnika1; }
            set
            {
                if (numerRegonPodatnika1 != value)
                {
                    numerRegonPodatnika1 = value;
                    NotifyPropertyChanged(this, "NumerRegonPodatnika1");
                }
            }
        }

        public virtual string NumerNipPodatnika2
        {
            get { return numerNipPodatnika2; }
            set
            {
                if (numerNipPodatnika2 != value)
                {
                    numerNipPodatnika2 = value;
                    NotifyPropertyChanged(this, "NumerNipPodatnika2");
                }
            }
        }

        public virtual string NumerKrsPodatnika2
        {
            get { return numerKrsPodatnika2; }
            set
            {
                if (numerKrsPodatnika2 != value)
                {
                    numerKrsPodatnika2 = value;
                    NotifyPropertyChanged(this, "NumerKrsPodatnika2");
                }
            }
        }

        public virtual string NumerPeselPodatnika2
        {
            get { return numerPeselPodatnika2; }
            set
            {
                if (numerPeselPodatnika2 != value)
                {
                    numerPeselPodatnika2 = value;
                    NotifyPropertyChanged(this, "NumerPeselPodatnika2");
                }
            }
        }

        public virtual string NumerRegonPodatnika2
        {
            get { return numerRegonPodatnika2; }
            set
            {
                if (numerRegonPodatnika2 != value)
                {
                    numerRegonPodatnika2 = value;
                    NotifyPropertyChanged(this, "NumerRegonPodatnika2");
                }
            }
        }

        public virtual string AliasPodatnika1
        {
            get { return aliasPodatnika1; }
            set
            {
                if (aliasPodatnika1 != value)
                {
                    aliasPodatnika1 = value;
                    NotifyPropertyChanged(this, "AliasPodatnika1");
                }
            }
        }

        public virtual string AliasPodatnika2
        {
            get { return aliasPodatnika2; }
            set
            {
                if (aliasPodatnika2 != value)
                {
                    aliasPodatnika2 = value;
                    NotifyPropertyChanged(this, "AliasPodatnika2");
                }
            }
        }

        public virtual string Uwagi
        {
            get { return uwagi; }
            set
            {
                if (uwagi != value)
                {
                    uwagi = value;
                    NotifyPropertyChanged(this, "Uwagi");
                }
            }
        }

        /// <summary>
        /// The setter needs a non-null set that implements INotifyCollectionChanged. A null value
        /// throws on the first subscription, and a set without that interface throws
        /// InvalidCastException.
        /// </summary>
        public virtual ISet<DocumentRelatedFile> RelatedFiles
        {
            get { return relatedFiles; }
            set
            {
                // The field is replaced before subscribing, so the handlers below attach to the
                // new set.
                relatedFiles = value;
                ((INotifyCollectionChanged)relatedFiles).CollectionChanged -= new OneToManyAssocSync(this, MembersOf<DocumentRelatedFile>.GetName(x => x.Document)).UpdateManySide;
                ((INotifyCollectionChanged)relatedFiles).CollectionChanged += new OneToManyAssocSync(this, MembersOf<DocumentRelatedFile>.GetName(x => x.Document)).UpdateManySide;

                ((INotifyCollectionChanged)relatedFiles).CollectionChanged -= RelatedFiles_CollectionChanged;
                ((INotifyCollectionChanged)relatedFiles).CollectionChanged += RelatedFiles_CollectionChanged;
            }
        }

        #endregion

        #region RelatedFiles handling logic

        /// <summary>
        /// Runs on each change of the observed set. New items get
        /// DocumentRelatedFile_PropertyChanged attached, removed items have it detached, and then
        /// the document raises a RelatedFiles notification. Items must be DocumentRelatedFile, or
        /// the loops throw InvalidCastException.
        /// </summary>
        private void RelatedFiles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // NewItems and OldItems are each null when a change has no items on that side, as with
            // a Reset, so each half is skipped on its own.
            if (e.NewItems != null)
            {
                foreach (DocumentRelatedFile newItem in e.NewItems)
                {
                    // Removing before adding keeps a single subscription even if the same file is
                    // reported as added more than once.
                    newItem.PropertyChanged -= DocumentRelatedFile_PropertyChanged;
                    newItem.PropertyChanged += DocumentRelatedFile_PropertyChanged;
                }
            }

            // Detaching removed files stops their later property changes from being relayed
            // through this document.
            if (e.OldItems != null)
            {
                foreach (var oldItem in e.OldItems)
                {
                    ((DocumentRelatedFile)oldItem).PropertyChanged -= DocumentRelatedFile_PropertyChanged;
                }
            }

            NotifyPropertyChanged(this, "RelatedFiles");    //informs, that some of the collection items was changed - forces the MVVM view binding refresh
        }

        /// <summary>
        /// Relays a related file's change through this document's PropertyChanged event, with the
        /// file itself as sender rather than the document.
        /// </summary>
        private void DocumentRelatedFile_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender, "PropertyName");  //informs, that some  otf the collection items was changed - forces the MVVM view binding refresh
        }

        #endregion

        public Dokument()
        {
            // This assigns the set through the RelatedFiles setter, so it gets the handlers the
            // setter attaches. ObservableSet is used because the setter casts the set
            // to INotifyCollectionChanged.
            RelatedFiles = new ObservableSet<DocumentRelatedFile>();
        }


        /// <summary>
        /// Returns a deferred LINQ query. Nothing runs until the result is enumerated, and the
        /// session must still be open at that point.
        /// </summary>
        public static IEnumerable<Dokument> GetAll(ISession session)
        {
            return from dokument in session.Query<Dokument>()
                   select dokument;
        }

        /// <summary>
        /// Builds a Criteria query whose restrictions are all combined with AND. With a null
        /// filter, or a filter whose YearFilter is null, it falls back to the same unfiltered query
        /// as GetAll(session), and the month, archive and additional filters are then ignored.
        /// </summary>
        public static IEnumerable<Dokument> GetAll(ISession session, DokumentFiltr dokumentFiltr)
        {
            var query = session.CreateCriteria(typeof(Dokument));

            if (dokumentFiltr != null && dokumentFiltr.YearFilter != null)
            {
                // YearFilter is a tuple: Item1 is the nullable reference date, Item2 asks for rows
                // from that date up to now, and Item3 asks for rows in the same calendar year.
                // Both flags can apply together.
                var filterDate = dokumentFiltr.YearFilter.Item1;

                // A null date skips both date restrictions, but the month, archive and additional
                // filters below still apply.
                if (filterDate.HasValue)
                {
                    var filterLastMonths = dokumentFiltr.YearFilter.Item2;
                    var filterMatchYear = dokumentFiltr.YearFilter.Item3;

                    // The upper bound is one minute past the current time, so a document created
                    // moments ago is still included.
                    if (filterLastMonths)
                    {
                        //szuka wszytskich, które były tworzone do aktualnej daty
                        query.Add(
                            Restrictions.Where<Dokument>(x => x.DataUtworzenia >= filterDate
                                                           && x.DataUtworzenia < DateTime.Now.AddMinutes(1)));
                    }

                    // Compares only the year part. With both flags set a row must pass both, so
                    // for example a reference date early in a year gives rows from that date to
                    // the end of that year, or up to now if that comes sooner.
                    if (filterMatchYear)
                    {
                        query.Add(
                            Restrictions.Where<Dokument>(x => x.DataUtworzenia.Year == filterDate.Value.Year));
                    }
                }

                // MonthFilter 0 means any month. Other values are compared with the month number
                // of DataUtworzenia, in every year unless a year restriction also applies.
                if (dokumentFiltr.MonthFilter != 0)
                {
                    query.Add(
                        Restrictions.Where<Dokument>(x => x.DataUtworzenia.Month == dokumentFiltr.MonthFilter));
                }

                // 0 adds nothing, 1 keeps non-archived rows and 2 keeps archived rows; any other
                // value also adds nothing.
                if (dokumentFiltr.ArchiveFilter != 0)
                {
                    if (dokumentFiltr.ArchiveFilter == 1)
                    {
                        query.Add(
                            Restrictions.Where<Dokument>(x => x.Archiwalny == false));

                    }
                    else if (dokumentFiltr.ArchiveFilter == 2)
                    {
                        query.Add(
                            Restrictions.Where<Dokument>(x => x.Archiwalny));
                    }
                }


                // Blank or whitespace-only text filters are skipped, and each non-blank one adds a
                // substring match.
                if (dokumentFiltr.AdditionaDocumentFilter != null)
                {
                    if (!string.IsNullOrWhiteSpace(dokumentFiltr.AdditionaDocumentFilter.DocumentNameFilter))
                    {
                        // InsensitiveLike with MatchMode.Anywhere wraps the text in wildcards and
                        // ignores case, so "abc" matches a name containing "ABC" anywhere in it.
                        query.Add(Restrictions.InsensitiveLike("DeklaracjaNazwa", dokumentFiltr.AdditionaDocumentFilter.DocumentNameFilter, MatchMode.Anywhere));
                    }

                    if (!string.IsNullOrWhiteSpace(dokumentFiltr.AdditionaDocumentFilter.SubjectNameFilter))
                    {
                        query.Add(Restrictions.InsensitiveLike("Podmiot", dokumentFiltr.AdditionaDocumentFilter.SubjectNameFilter, MatchMode.Anywhere));
                    }

                    if (!string.IsNullOrWhiteSpace(dokumentFiltr.AdditionaDocumentFilter.SubjectIdentityFilter))
                    {
                        // The identifier uses plain Like rather than InsensitiveLike, so case
                        // handling is left to the database's comparison rules.
                        query.Add(Restrictions.Like("IdentyfikatorPodatnika", dokumentFiltr.AdditionaDocumentFilter.SubjectIdentityFilter, MatchMode.Anywhere));
                    }

                    // The enum's default (zero) value means no filter. Any other value is
                    // compared, as its int, with the stored RodzajDokumentuDeklaracji.
                    if (dokumentFiltr.AdditionaDocumentFilter.DeclarationTypeFilter != default(DeclarationType))
                    {
                        query.Add(
                            Restrictions.Where<Dokument>(x => x.RodzajDokumentuDeklaracji == (int)dokumentFiltr.AdditionaDocumentFilter.DeclarationTypeFilter));
                    }

                    // Zero means no status filter, and values other than the four cases below add
                    // no restriction.
                    if (dokumentFiltr.AdditionaDocumentFilter.DocumentStatusFilter != 0)
                    {
                        switch (dokumentFiltr.AdditionaDocumentFilter.DocumentStatusFilter)
                        {
                            // Unsent means the reference number is empty or null.
                            case DocumentStatus.NIEWYSLANY:
                                query.Add(
                                    Restrictions.Where<Dokument>(x => x.NrReferencyjny == string.Empty || x.NrReferencyjny == null));
                                break;

                            // Sent means any reference number other than the empty string.
                            case DocumentStatus.WYSLANY:
                                query.Add(
                                    Restrictions.Where<Dokument>(x => x.NrReferencyjny != string.Empty));
                                break;

                            // Only the UPO flag is checked here, whatever the reference number
                            // holds.
                            case DocumentStatus.POBRANO_UPO:
                                query.Add(
                                    Restrictions.Where<Dokument>(x => x.UzupelnionoUpo == true));
                                break;

                            // Sent but without a UPO: a non-empty reference number combined with
                            // the UPO flag set to false.
                            case DocumentStatus.NIE_POBRANO_UPO:
                                query.Add(
                                    Restrictions.Where<Dokument>(x => x.NrReferencyjny != string.Empty && x.UzupelnionoUpo == false));
                                break;
                        }
                    }
                }

                // List runs the query immediately and returns a filled list, unlike the deferred
                // query returned by the fallback below.
                return query.List<Dokument>();
            }

            return from dokument in session.Query<Dokument>()
                   select dokument;
        }

        /// <summary>
        /// Runs at once against a stateless session, so the returned entities are not tracked for
        /// changes by a session cache.
        /// </summary>
        public static IEnumerable<Dokument> ListAllStatless(IStatelessSession session)
        {
            return session.QueryOver<Dokument>().List<Dokument>();
        }

        /// <summary>
        /// Reports failures through Status instead of throwing. A non-positive id fails without
        /// touching the session, and any exception inside the transaction is caught and returned
        /// with its message.
        /// </summary>
        public static Status AddRelatedFileToTheDocument(int documentId, string fileName, bool shouldBeSendToDeclarationsService, ISession session)
        {
            if (documentId <= 0)
            {
                return new Status(false, "Pusty identyfikator dokumentu nie pozwala na dowiązanie do niego pliku.");
            }

            try
            {
                // The lookup and the save share one transaction. If anything throws before Commit,
                // disposing the transaction rolls the save back.
                using (var tx = session.BeginTransaction())
                {
                    var document = Dokument.Get(documentId, session);

                    var relatedFile = new DocumentRelatedFile()
                    {
                        FileName = fileName,
                        ShouldSendToDeclarationsService = shouldBeSendToDeclarationsService,
                        Document = document
                    };

                    // The file is saved on its own, pointing at the document through the Document
                    // it was given above.
                    session.SaveOrUpdate(relatedFile);

                    tx.Commit();

                    return new Status(true);
                }
            }
            catch (Exception ex)
            {
                // The exception message is carried as the third Status argument, next to the fixed
                // message shown to the user.
                return new Status(false, "Błąd podczas wiązania pliku z dokumentem.", ex.Message);
            }
        }

        /// <summary>
        /// Only files linked to this document and flagged for the declarations service count.
        /// Precondition: the folder, document.Uid and the file name must be non-null when a match
        /// exists, since Path.Combine throws ArgumentNullException on a null part.
        /// </summary>
        public static string GetFilePathToSendToDeclarationsService(Dokument document, string declarationsDocumentsFolderPath, ISession session)
        {
            // Only files marked for sending are considered, and the one linked last is taken.
            var documentRelatedFile = session.Query<DocumentRelatedFile>().Where(file => file.Document.Id == document.Id && file.ShouldSendToDeclarationsService == true).OrderByDescending(file => file.Id).FirstOrDefault();

            // An empty string, not null, signals that no flagged file is linked to the document.
            if (documentRelatedFile == null)
            {
                return string.Empty;
            }

            // Joins folder, Uid and file name, for example folder "out", Uid "A1" and file "f.xml"
            // give out\A1\f.xml on Windows; a rooted file name would replace the earlier parts.
            return Path.Combine(declarationsDocumentsFolderPath, document.Uid, documentRelatedFile.FileName);
        }


        /// <summary>
        /// Takes the sender as a parameter so that relayed events can name a related file instead
        /// of this document.
        /// </summary>
        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns null when no document has this id; AddRelatedFileToTheDocument uses this lookup.
        /// </summary>
        public static Dokument Get(int id, ISession session)
        {
            return session.Query<Dokument>().Where(d => d.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// With no ordering applied, if several rows share a Uid the one returned is whichever the
        /// database yields first, and null comes back when none match.
        /// </summary>
        public static Dokument GetByDocumentUid(string uid, ISession session)
        {
            return session.Query<Dokument>().Where(d => d.Uid == uid).FirstOrDefault();
        }
    }
}
