/*
 * Holds one invoice record as a change-notifying entity that is read and written through
 * NHibernate: header and party data, VAT totals per rate, flags with their detail fields,
 * correction data, and a set of invoice lines. Most setters write the backing field only when the
 * new value differs, then raise PropertyChanged with the property's name. The lines set is wired
 * so that adding or removing a line reattaches handlers, and any property change on a line is
 * raised again from the invoice. A static helper fetches one invoice by Id from a session the
 * caller supplies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NHibernate.Linq;
using BazaKontrahentowProject.Interfaces;

namespace BazaKontrahentowProject.Entities
{
	/// <summary>
	/// Deriving from MarshalByRefObject means that code in another AppDomain gets a proxy to this
	/// invoice rather than a copy. Members are virtual because NHibernate lazy-loading proxies
	/// override them.
	/// </summary>
	public class Faktura : MarshalByRefObject, INotifyPropertyChanged, IFaktura, IAddRowGuid
	{
		/// <summary>
		/// Both sets start empty, not null. The lines set is assigned through the FakturaWiersze
		/// setter, so its collection handlers are attached from the start.
		/// </summary>
		public Faktura()
		{
			FakturaWiersze = new Iesi.Collections.Generic.ObservableSet<FakturaWiersz>();
			// This set is an auto-property, so unlike the lines set it gets no collection
			// handlers, and changes to it raise no PropertyChanged.
			ZestawieniaJPKFA = new Iesi.Collections.Generic.ObservableSet<ZestawienieJPKFA>();
		}

		/// <summary>
		/// Every backed property below follows one pattern: compare, assign, notify. Assigning an
		/// equal value is a no-op that raises no event, so bindings are not refreshed by redundant
		/// writes.
		/// </summary>
		private string rowGuid;
		public virtual string RowGuid
		{
			get
			{
				return rowGuid;
			}
			set
			{
				// String != compares by value and ordinally, so "abc" over "abc" raises nothing,
				// but "" over null counts as a change and raises an event.
				if (rowGuid != value)
				{
					rowGuid = value;
					NotifyPropertyChanged(this, "RowGuid");
				}
			}
		}

		private int version;
		public virtual int Version
		{
			get
			{
				return version;
			}
			set
			{
				// Any int differing from the current one raises "Version"; no ordering or range is
				// enforced here.
				if (version != value)
				{
					version = value;
					NotifyPropertyChanged(this, "Version");
				}
			}
		}

        private int id;
		public virtual int Id
		{
			get
			{
				return id;
			}
			set
			{
				if (id != value)
				{
					id = value;
					NotifyPropertyChanged(this, "Id");
				}
			}
		}

		private DateTime? dataWystawienia;
		public virtual DateTime? DataWystawienia
		{
			get
			{
				return dataWystawienia;
			}
			set
			{
				// Lifted DateTime? comparison treats null and null as equal, and null against any
				// date as different. Clearing an already empty date is silent, while setting the
				// same date with a different Kind raises nothing, because only ticks are compared.
				if (dataWystawienia != value)
				{
					dataWystawienia = value;
					NotifyPropertyChanged(this, "DataWystawienia");
				}
			}
		}

		private string nrFaktury;
		public virtual string NrFaktury
		{
			get
			{
				return nrFaktury;
			}
			set
			{
				// Stored as given, with no format or uniqueness check in this class.
				if (nrFaktury != value)
				{
					nrFaktury = value;
					NotifyPropertyChanged(this, "NrFaktury");
				}
			}
		}

		private string nazwaNabywcy;
		public virtual string NazwaNabywcy
		{
			get
			{
				return nazwaNabywcy;
			}
			set
			{
				if (nazwaNabywcy != value)
				{
					nazwaNabywcy = value;
					NotifyPropertyChanged(this, "NazwaNabywcy");
				}
			}
		}

		private string adresNabywcy;
		public virtual string AdresNabywcy
		{
			get
			{
				return adresNabywcy;
			}
			set
			{
				if (adresNabywcy != value)
				{
					adresNabywcy = value;
					NotifyPropertyChanged(this, "AdresNabywcy");
				}
			}
		}

		private string nazwaSprzedawcy;
		public virtual string NazwaSprzedawcy
		{
			get
			{
				return nazwaSprzedawcy;
			}
			set
			{
				if (nazwaSprzedawcy != value)
				{
					nazwaSprzedawcy = value;
					NotifyPropertyChanged(this, "NazwaSprzedawcy");
				}
			}
		}

		private string adresSprzedawcy;
		public virtual string AdresSprzedawcy
		{
			get
			{
				return adresSprzedawcy;
			}
			set
			{
				if (adresSprzedawcy != value)
				{
					adresSprzedawcy = value;
					NotifyPropertyChanged(this, "AdresSprzedawcy");
				}
			}
		}


		private string prefiksPodatnikaVATUE;
		public virtual string PrefiksPodatnikaVATUE
		{
			get
			{
				return prefiksPodatnikaVATUE;
			}
			set
			{
				if (prefiksPodatnikaVATUE != value)
				{
					// The prefix and number fields are independent strings. Nothing here keeps a
					// prefix consistent with its number or requires both to be set.
					prefiksPodatnikaVATUE = value;
					NotifyPropertyChanged(this, "PrefiksPodatnikaVATUE");
				}
			}
		}

		private string nrVATUEPodatnika;
		public virtual string NrVATUEPodatnika
		{
			get
			{
				return nrVATUEPodatnika;
			}
			set
			{
				if (nrVATUEPodatnika != value)
				{
					nrVATUEPodatnika = value;
					NotifyPropertyChanged(this, "NrVATUEPodatnika");
				}
			}
		}

		private string prefiksNabywcyVATUE;
		public virtual string PrefiksNabywcyVATUE
		{
			get
			{
				return prefiksNabywcyVATUE;
			}
			set
			{
				if (prefiksNabywcyVATUE != value)
				{
					prefiksNabywcyVATUE = value;
					NotifyPropertyChanged(this, "PrefiksNabywcyVATUE");
				}
			}
		}

		private string nrVATUENabywcy;
		public virtual string NrVATUENabywcy
		{
			get
			{
				return nrVATUENabywcy;
			}
			set
			{
				if (nrVATUENabywcy != value)
				{
					nrVATUENabywcy = value;
					NotifyPropertyChanged(this, "NrVATUENabywcy");
				}
			}
		}

		private DateTime? dataOtrzymaniaZaplaty;
		public virtual DateTime? DataOtrzymaniaZaplaty
		{
			get
			{
				return dataOtrzymaniaZaplaty;
			}
			set
			{
				if (dataOtrzymaniaZaplaty != value)
				{
					dataOtrzymaniaZaplaty = value;
					NotifyPropertyChanged(this, "DataOtrzymaniaZaplaty");
				}
			}
		}

		private decimal? sumaSprzedazyNetto23;
		public virtual decimal? SumaSprzedazyNetto23
		{
			get
			{
				return sumaSprzedazyNetto23;
			}
			set
			{
				// Decimal equality ignores scale, so with 1.0 stored, assigning 1.00 leaves the
				// field at 1.0 and raises no event. A later read still returns 1.0, not the newly
				// written scale.
				if (sumaSprzedazyNetto23 != value)
				{
					sumaSprzedazyNetto23 = value;
					NotifyPropertyChanged(this, "SumaSprzedazyNetto23");
				}
			}
		}

		private decimal? kwotaPodatku23;
		public virtual decimal? KwotaPodatku23
		{
			get
			{
				return kwotaPodatku23;
			}
			set
			{
				if (kwotaPodatku23 != value)
				{
					// No member derives this tax from SumaSprzedazyNetto23 or from any Stawka
					// value. Whatever a caller assigns is kept, so the three amounts for one rate
					// can disagree.
					kwotaPodatku23 = value;
					NotifyPropertyChanged(this, "KwotaPodatku23");
				}
			}
		}

		private decimal? kwotaPodatkuPrzeliczona23;
		public virtual decimal? KwotaPodatkuPrzeliczona23
		{
			get
			{
				return kwotaPodatkuPrzeliczona23;
			}
			set
			{
				if (kwotaPodatkuPrzeliczona23 != value)
				{
					// Kept separate from KwotaPodatku23; this class performs no conversion between
					// the two.
					kwotaPodatkuPrzeliczona23 = value;
					NotifyPropertyChanged(this, "KwotaPodatkuPrzeliczona23");
				}
			}
		}

		private decimal? sumaSprzedazyNetto8;
		public virtual decimal? SumaSprzedazyNetto8
		{
			get
			{
				return sumaSprzedazyNetto8;
			}
			set
			{
				if (sumaSprzedazyNetto8 != value)
				{
					// Same pattern as the 23 group. A null amount and a zero amount are different
					// values, so switching from null to 0 raises an event.
					sumaSprzedazyNetto8 = value;
					NotifyPropertyChanged(this, "SumaSprzedazyNetto8");
				}
			}
		}

		private decimal? kwotaPodatku8;
		public virtual decimal? KwotaPodatku8
		{
			get
			{
				return kwotaPodatku8;
			}
			set
			{
				if (kwotaPodatku8 != value)
				{
					kwotaPodatku8 = value;
					NotifyPropertyChanged(this, "KwotaPodatku8");
				}
			}
		}

		private decimal? kwotaPodatkuPrzeliczona8;
		public virtual decimal? KwotaPodatkuPrzeliczona8
		{
			get
			{
				return kwotaPodatkuPrzeliczona8;
			}
			set
			{
				if (kwotaPodatkuPrzeliczona8 != value)
				{
					kwotaPodatkuPrzeliczona8 = value;
					NotifyPropertyChanged(this, "KwotaPodatkuPrzeliczona8");
				}
			}
		}

		private decimal? sumaSprzedazyNetto5;
		public virtual decimal? SumaSprzedazyNetto5
		{
			get
			{
				return sumaSprzedazyNetto5;
			}
			set
			{
				if (sumaSprzedazyNetto5 != value)
				{
					// The 5 group repeats the 23 and 8 pattern with its own three fields; none is
					// summed with the others anywhere in this class.
					sumaSprzedazyNetto5 = value;
					NotifyPropertyChanged(this, "SumaSprzedazyNetto5");
				}
			}
		}

		private decimal? kwotaPodatku5;
		public virtual decimal? KwotaPodatku5
		{
			get
			{
				return kwotaPodatku5;
			}
			set
			{
				if (kwotaPodatku5 != value)
				{
					kwotaPodatku5 = value;
					NotifyPropertyChanged(this, "KwotaPodatku5");
				}
			}
		}

		private decimal? kwotaPodatkuPrzeliczona5;
		public virtual decimal? KwotaPodatkuPrzeliczona5
		{
			get
			{
				return kwotaPodatkuPrzeliczona5;
			}
			set
			{
				if (kwotaPodatkuPrzeliczona5 != value)
				{
					kwotaPodatkuPrzeliczona5 = value;
					NotifyPropertyChanged(this, "KwotaPodatkuPrzeliczona5");
				}
			}
		}

		private decimal? sumaSprzedazyNettoRez1;
		public virtual decimal? SumaSprzedazyNettoRez1
		{
			get
			{
				return sumaSprzedazyNettoRez1;
			}
			set
			{
				if (sumaSprzedazyNettoRez1 != value)
				{
					// The Rez1 group has three fields, while the Rez2 group has only net and tax,
					// with no converted amount.
					sumaSprzedazyNettoRez1 = value;
					NotifyPropertyChanged(this, "SumaSprzedazyNettoRez1");
				}
			}
		}

		private decimal? kwotaPodatkuNettoRez1;
		public virtual decimal? KwotaPodatkuNettoRez1
		{
			get
			{
				return kwotaPodatkuNettoRez1;
			}
			set
			{
				if (kwotaPodatkuNettoRez1 != value)
				{
					kwotaPodatkuNettoRez1 = value;
					NotifyPropertyChanged(this, "KwotaPodatkuNettoRez1");
				}
			}
		}

		private decimal? kwotaPodatkuPrzeliczonaRez1;
		public virtual decimal? KwotaPodatkuPrzeliczonaRez1
		{
			get
			{
				return kwotaPodatkuPrzeliczonaRez1;
			}
			set
			{
				if (kwotaPodatkuPrzeliczonaRez1 != value)
				{
					kwotaPodatkuPrzeliczonaRez1 = value;
					NotifyPropertyChanged(this, "KwotaPodatkuPrzeliczonaRez1");
				}
			}
		}


		private decimal? sumaSprzedazyNettoRez2;
		public virtual decimal? SumaSprzedazyNettoRez2
		{
			get
			{
				return sumaSprzedazyNettoRez2;
			}
			set
			{
				if (sumaSprzedazyNettoRez2 != value)
				{
					sumaSprzedazyNettoRez2 = value;
					NotifyPropertyChanged(this, "SumaSprzedazyNettoRez2");
				}
			}
		}

		private decimal? kwotaPodatkuNettoRez2;
		public virtual decimal? KwotaPodatkuNettoRez2
		{
			get
			{
				return kwotaPodatkuNettoRez2;
			}
			set
			{
				if (kwotaPodatkuNettoRez2 != value)
				{
					kwotaPodatkuNettoRez2 = value;
					NotifyPropertyChanged(this, "KwotaPodatkuNettoRez2");
				}
			}
		}


		private decimal? sumaSprzedazyNetto0;
		public virtual decimal? SumaSprzedazyNetto0
		{
			get
			{
				return sumaSprzedazyNetto0;
			}
			set
			{
				if (sumaSprzedazyNetto0 != value)
				{
					// A lone net total with no matching tax field in this class.
					sumaSprzedazyNetto0 = value;
					NotifyPropertyChanged(this, "SumaSprzedazyNetto0");
				}
			}
		}

		private decimal? sumaSprzedazyZwolnionej;
		public virtual decimal? SumaSprzedazyZwolnionej
		{
			get
			{
				return sumaSprzedazyZwolnionej;
			}
			set
			{
				if (sumaSprzedazyZwolnionej != value)
				{
					sumaSprzedazyZwolnionej = value;
					NotifyPropertyChanged(this, "SumaSprzedazyZwolnionej");
				}
			}
		}

		private decimal? kwotaNaleznosciOgolem;
		public virtual decimal? KwotaNaleznosciOgolem
		{
			get
			{
				return kwotaNaleznosciOgolem;
			}
			set
			{
				if (kwotaNaleznosciOgolem != value)
				{
					// Not computed from the per-rate totals or from the lines; it changes only
					// when assigned.
					kwotaNaleznosciOgolem = value;
					NotifyPropertyChanged(this, "KwotaNaleznosciOgolem");
				}
			}
		}

		private bool faMetodaKasowa;
		public virtual bool FaMetodaKasowa
		{
			get
			{
				return faMetodaKasowa;
			}
			set
			{
				if (faMetodaKasowa != value)
				{
					// Boolean flags raise an event only on a real true/false flip, so setting
					// false on a new invoice (default false) is silent.
					faMetodaKasowa = value;
					NotifyPropertyChanged(this, "FaMetodaKasowa");
				}
			}
		}

		private bool faSamofakturowanie;
		public virtual bool FaSamofakturowanie
		{
			get
			{
				return faSamofakturowanie;
			}
			set
			{
				if (faSamofakturowanie != value)
				{
					faSamofakturowanie = value;
					NotifyPropertyChanged(this, "FaSamofakturowanie");
				}
			}
		}

		private bool faOdwrotneObciazenie;
		public virtual bool FaOdwrotneObciazenie
		{
			get
			{
				return faOdwrotneObciazenie;
			}
			set
			{
				if (faOdwrotneObciazenie != value)
				{
					faOdwrotneObciazenie = value;
					NotifyPropertyChanged(this, "FaOdwrotneObciazenie");
				}
			}
		}

		private bool faZwolnionaZVAT;
		public virtual bool FaZwolnionaZVAT
		{
			get
			{
				return faZwolnionaZVAT;
			}
			set
			{
				if (faZwolnionaZVAT != value)
				{
					faZwolnionaZVAT = value;
					NotifyPropertyChanged(this, "FaZwolnionaZVAT");
				}
			}
		}

		private bool faPodzielonaPlatnosc;
		public virtual bool FaPodzielonaPlatnosc
		{
			get
			{
				return faPodzielonaPlatnosc;
			}
			set
			{
				if (faPodzielonaPlatnosc != value)
				{
					faPodzielonaPlatnosc = value;
					NotifyPropertyChanged(this, "FaPodzielonaPlatnosc");
				}
			}
		}


		private bool faNoweSrodkiTransportu;
		public virtual bool FaNoweSrodkiTransportu
		{
			get
			{
				return faNoweSrodkiTransportu;
			}
			set
			{
				if (faNoweSrodkiTransportu != value)
				{
					faNoweSrodkiTransportu = value;
					NotifyPropertyChanged(this, "FaNoweSrodkiTransportu");
				}
			}
		}

		private string podstPrZwolnienia;
		public virtual string PodstPrZwolnienia
		{
			get
			{
				return podstPrZwolnienia;
			}
			set
			{
				if (podstPrZwolnienia != value)
				{
					// The three exemption-basis strings are not tied to FaZwolnionaZVAT; they can
					// be filled while that flag is false.
					podstPrZwolnienia = value;
					NotifyPropertyChanged(this, "PodstPrZwolnienia");
				}
			}
		}

		private string podstPrUEZwolnienia;
		public virtual string PodstPrUEZwolnienia
		{
			get
			{
				return podstPrUEZwolnienia;
			}
			set
			{
				if (podstPrUEZwolnienia != value)
				{
					podstPrUEZwolnienia = value;
					NotifyPropertyChanged(this, "PodstPrUEZwolnienia");
				}
			}
		}

		private string podstPrInneZwolnienia;
		public virtual string PodstPrInneZwolnienia
		{
			get
			{
				return podstPrInneZwolnienia;
			}
			set
			{
				if (podstPrInneZwolnienia != value)
				{
					podstPrInneZwolnienia = value;
					NotifyPropertyChanged(this, "PodstPrInneZwolnienia");
				}
			}
		}

		private bool faKomornik;
		public virtual bool FaKomornik
		{
			get
			{
				return faKomornik;
			}
			set
			{
				if (faKomornik != value)
				{
					// Nothing here links this flag to NazwaKomornika or AdresKomornika. Clearing
					// the flag leaves those strings as they were.
					faKomornik = value;
					NotifyPropertyChanged(this, "FaKomornik");
				}
			}
		}

		private string nazwaKomornika;
		public virtual string NazwaKomornika
		{
			get
			{
				return nazwaKomornika;
			}
			set
			{
				if (nazwaKomornika != value)
				{
					nazwaKomornika = value;
					NotifyPropertyChanged(this, "NazwaKomornika");
				}
			}
		}

		private string adresKomornika;
		public virtual string AdresKomornika
		{
			get
			{
				return adresKomornika;
			}
			set
			{
				if (adresKomornika != value)
				{
					adresKomornika = value;
					NotifyPropertyChanged(this, "AdresKomornika");
				}
			}
		}

		private bool faPrzedstawicielPodatkowy;
		public virtual bool FaPrzedstawicielPodatkowy
		{
			get
			{
				return faPrzedstawicielPodatkowy;
			}
			set
			{
				if (faPrzedstawicielPodatkowy != value)
				{
					// Likewise independent of the representative's name, address and NIP fields
					// below.
					faPrzedstawicielPodatkowy = value;
					NotifyPropertyChanged(this, "FaPrzedstawicielPodatkowy");
				}
			}
		}

		private string nazwaPrzedstawiciela;
		public virtual string NazwaPrzedstawiciela
		{
			get
			{
				return nazwaPrzedstawiciela;
			}
			set
			{
				if (nazwaPrzedstawiciela != value)
				{
					nazwaPrzedstawiciela = value;
					NotifyPropertyChanged(this, "NazwaPrzedstawiciela");
				}
			}
		}

		private string adresPrzedstawiciela;
		public virtual string AdresPrzedstawiciela
		{
			get
			{
				return adresPrzedstawiciela;
			}
			set
			{
				if (adresPrzedstawiciela != value)
				{
					adresPrzedstawiciela = value;
					NotifyPropertyChanged(this, "AdresPrzedstawiciela");
				}
			}
		}

		private string nrNipPrzedstawiciela;
		public virtual string NrNipPrzedstawiciela
		{
			get
			{
				return nrNipPrzedstawiciela;
			}
			set
			{
				if (nrNipPrzedstawiciela != value)
				{
					nrNipPrzedstawiciela = value;
					NotifyPropertyChanged(this, "NrNipPrzedstawiciela");
				}
			}
		}

		private DateTime? dataDopuszczeniaNowegoSrodkaTransportuDoUzytkowania;
		public virtual DateTime? DataDopuszczeniaNowegoSrodkaTransportuDoUzytkowania
		{
			get
			{
				return dataDopuszczeniaNowegoSrodkaTransportuDoUzytkowania;
			}
			set
			{
				if (dataDopuszczeniaNowegoSrodkaTransportuDoUzytkowania != value)
				{
					// Not linked to FaNoweSrodkiTransportu; the date may be set or null regardless
					// of that flag.
					dataDopuszczeniaNowegoSrodkaTransportuDoUzytkowania = value;
					NotifyPropertyChanged(this, "DataDopuszczeniaNowegoSrodkaTransportuDoUzytkowania");
				}
			}
		}

		private string przebiegPojazdu;
		public virtual string PrzebiegPojazdu
		{
			get
			{
				return przebiegPojazdu;
			}
			set
			{
				if (przebiegPojazdu != value)
				{
					// Held as free text; no numeric parsing or unit check happens in this class.
					przebiegPojazdu = value;
					NotifyPropertyChanged(this, "PrzebiegPojazdu");
				}
			}
		}

		private string liczbaGodzinRoboczychUzywania;
		public virtual string LiczbaGodzinRoboczychUzywania
		{
			get
			{
				return liczbaGodzinRoboczychUzywania;
			}
			set
			{
				if (liczbaGodzinRoboczychUzywania != value)
				{
					liczbaGodzinRoboczychUzywania = value;
					NotifyPropertyChanged(this, "LiczbaGodzinRoboczychUzywania");
				}
			}
		}

		private bool faTransakcjeTrojstronne;
		public virtual bool FaTransakcjeTrojstronne
		{
			get
			{
				return faTransakcjeTrojstronne;
			}
			set
			{
				if (faTransakcjeTrojstronne != value)
				{
					faTransakcjeTrojstronne = value;
					NotifyPropertyChanged(this, "FaTransakcjeTrojstronne");
				}
			}
		}

		private bool faMarzaBiuraPodrozy;
		public virtual bool FaMarzaBiuraPodrozy
		{
			get
			{
				return faMarzaBiuraPodrozy;
			}
			set
			{
				if (faMarzaBiuraPodrozy != value)
				{
					faMarzaBiuraPodrozy = value;
					NotifyPropertyChanged(this, "FaMarzaBiuraPodrozy");
				}
			}
		}

		private bool faTowaryUzywane;
		public virtual bool FaTowaryUzywane
		{
			get
			{
				return faTowaryUzywane;
			}
			set
			{
				if (faTowaryUzywane != value)
				{
					faTowaryUzywane = value;
					NotifyPropertyChanged(this, "FaTowaryUzywane");
				}
			}
		}


		private string rodzajFaMarza;
		public virtual string RodzajFaMarza
		{
			get
			{
				return rodzajFaMarza;
			}
			set
			{
				if (rodzajFaMarza != value)
				{
					// Plain string with no set of allowed values checked here.
					rodzajFaMarza = value;
					NotifyPropertyChanged(this, "RodzajFaMarza");
				}
			}
		}

		private string rodzajFaktury;
		public virtual string RodzajFaktury
		{
			get
			{
				return rodzajFaktury;
			}
			set
			{
				if (rodzajFaktury != value)
				{
					// Plain string. Nothing in this class makes the correction fields below depend
					// on its value.
					rodzajFaktury = value;
					NotifyPropertyChanged(this, "RodzajFaktury");
				}
			}
		}

		private string przyczynaKorekty;
		public virtual string PrzyczynaKorekty
		{
			get
			{
				return przyczynaKorekty;
			}
			set
			{
				if (przyczynaKorekty != value)
				{
					przyczynaKorekty = value;
					NotifyPropertyChanged(this, "PrzyczynaKorekty");
				}
			}
		}

		private string nrFaKorygowanej;
		public virtual string NrFaKorygowanej
		{
			get
			{
				return nrFaKorygowanej;
			}
			set
			{
				if (nrFaKorygowanej != value)
				{
					nrFaKorygowanej = value;
					NotifyPropertyChanged(this, "NrFaKorygowanej");
				}
			}
		}

		private string okresFaKorygowanej;
		public virtual string OkresFaKorygowanej
		{
			get
			{
				return okresFaKorygowanej;
			}
			set
			{
				if (okresFaKorygowanej != value)
				{
					okresFaKorygowanej = value;
					NotifyPropertyChanged(this, "OkresFaKorygowanej");
				}
			}
		}

		private decimal? zalZaplata;
		public virtual decimal? ZalZaplata
		{
			get
			{
				return zalZaplata;
			}
			set
			{
				if (zalZaplata != value)
				{
					// Nullable like the other amounts. Null and 0 are distinct states, and a
					// change between them raises an event.
					zalZaplata = value;
					NotifyPropertyChanged(this, "ZalZaplata");
				}
			}
		}

		private decimal? zalPodatek;
		public virtual decimal? ZalPodatek
		{
			get
			{
				return zalPodatek;
			}
			set
			{
				if (zalPodatek != value)
				{
					zalPodatek = value;
					NotifyPropertyChanged(this, "ZalPodatek");
				}
			}
		}

		private string faWaluta;
		public virtual string FaWaluta
		{
			get
			{
				return faWaluta;
			}
			set
			{
				if (faWaluta != value)
				{
					// The currency code and FaKursWaluty are strings, and no parsing or rate
					// conversion is done on them here.
					faWaluta = value;
					NotifyPropertyChanged(this, "FaWaluta");
				}
			}
		}

		/// <summary>
		/// Backing field for the lines. It is null only if the setter is never called; the
		/// constructor always calls it.
		/// </summary>
		private ISet<FakturaWiersz> fakturaWiersze;
		/// <summary>
		/// XmlSerializer skips this property, so an invoice serialized to XML carries no lines.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual ISet<FakturaWiersz> FakturaWiersze
		{
			get
			{
				return fakturaWiersze;
			}
			// Unlike the other setters, this one neither compares nor raises PropertyChanged. The
			// value must be non-null and implement INotifyCollectionChanged, or the cast below
			// throws. Each handler is removed before being added so that a repeated subscription
			// is not doubled. Lines already in an assigned set get no PropertyChanged relay until
			// they pass through an add event of that set.
			set
			{
				fakturaWiersze = value;

				((System.Collections.Specialized.INotifyCollectionChanged)fakturaWiersze).CollectionChanged -= new HappyNomad.BidirectionalAssociations.OneToManyAssocSync(this, ClassExtensionProject.MembersOf<FakturaWiersz>.GetName(x => x.Faktura)).UpdateManySide;
				((System.Collections.Specialized.INotifyCollectionChanged)fakturaWiersze).CollectionChanged += new HappyNomad.BidirectionalAssociations.OneToManyAssocSync(this, ClassExtensionProject.MembersOf<FakturaWiersz>.GetName(x => x.Faktura)).UpdateManySide;

				((System.Collections.Specialized.INotifyCollectionChanged)fakturaWiersze).CollectionChanged -= FakturaWiersze_CollectionChanged;
				((System.Collections.Specialized.INotifyCollectionChanged)fakturaWiersze).CollectionChanged += FakturaWiersze_CollectionChanged;
			}
		}

		private Zamowienie zamowienie;
		public virtual Zamowienie Zamowienie
		{
			get
			{
				return zamowienie;
			}
			set
			{
				// Compared with !=. Assigning the same instance again raises nothing.
				if (zamowienie != value)
				{
					zamowienie = value;
					NotifyPropertyChanged(this, "Zamowienie");
				}
			}
		}

		/// <summary>
		/// Also hidden from XmlSerializer; NHibernate can still replace it, since the setter is
		/// public.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual ISet<ZestawienieJPKFA> ZestawieniaJPKFA { get; set; }

		private decimal? stawka1;
		public virtual decimal? Stawka1
		{
			get
			{
				return stawka1;
			}
			set
			{
				// The five rate values are stored independently; no code here applies them to any
				// amount.
				if (stawka1 != value)
				{
					stawka1 = value;
					NotifyPropertyChanged(this, "Stawka1");
				}
			}
		}

		private decimal? stawka2;
		public virtual decimal? Stawka2
		{
			get
			{
				return stawka2;
			}
			set
			{
				if (stawka2 != value)
				{
					stawka2 = value;
					NotifyPropertyChanged(this, "Stawka2");
				}
			}
		}

		private decimal? stawka3;
		public virtual decimal? Stawka3
		{
			get
			{
				return stawka3;
			}
			set
			{
				if (stawka3 != value)
				{
					stawka3 = value;
					NotifyPropertyChanged(this, "Stawka3");
				}
			}
		}

		private decimal? stawka4;
		public virtual decimal? Stawka4
		{
			get
			{
				return stawka4;
			}
			set
			{
				if (stawka4 != value)
				{
					stawka4 = value;
					NotifyPropertyChanged(this, "Stawka4");
				}
			}
		}

		private decimal? stawka5;
		public virtual decimal? Stawka5
		{
			get
			{
				return stawka5;
			}
			set
			{
				if (stawka5 != value)
				{
					stawka5 = value;
					NotifyPropertyChanged(this, "Stawka5");
				}
			}
		}

		private string faNumeryFakturZaliczkowych;
		public virtual string FaNumeryFakturZaliczkowych
		{
			get
			{
				return faNumeryFakturZaliczkowych;
			}
			set
			{
				if (faNumeryFakturZaliczkowych != value)
				{
					// Several advance-invoice numbers share this one string; no splitting or
					// validation is done here.
					faNumeryFakturZaliczkowych = value;
					NotifyPropertyChanged(this, "FaNumeryFakturZaliczkowych");
				}
			}
		}

		private string faWersjaJpkFa;
		public virtual string FaWersjaJpkFa
		{
			get
			{
				return faWersjaJpkFa;
			}
			set
			{
				if (faWersjaJpkFa != value)
				{
					faWersjaJpkFa = value;
					NotifyPropertyChanged(this, "FaWersjaJpkFa");
				}
			}
		}

		private string faKursWaluty;
		public virtual string FaKursWaluty
		{
			get
			{
				return faKursWaluty;
			}
			set
			{
				if (faKursWaluty != value)
				{
					faKursWaluty = value;
					NotifyPropertyChanged(this, "FaKursWaluty");
				}
			}
		}

		/// <summary>
		/// The two auto-properties raise no PropertyChanged, so a binding to them does not refresh
		/// when they change.
		/// </summary>
		public virtual bool IsObsolete { get; set; }

		public virtual bool NeedToBeUpdatedToNewVersion { get; set; }

		/// <summary>
		/// Keeps per-line subscriptions in step with set membership, then reports the whole lines
		/// set as changed.
		/// </summary>
		private void FakturaWiersze_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// For a Reset event NewItems and OldItems are null. Neither loop runs, so removed
			// lines keep their handler, but the notification below is still raised.
			if (e.NewItems != null)
			{
				// The foreach casts each item. A non-FakturaWiersz entry throws
				// InvalidCastException here, before the notification is raised.
				foreach (FakturaWiersz item in e.NewItems)
				{
					// Removing first makes a re-added line end up with exactly one handler.
					// Without it, each re-add would relay that line's changes one extra time.
					item.PropertyChanged -= FakturaWierszeWiersz_PropertyChanged;
					item.PropertyChanged += FakturaWierszeWiersz_PropertyChanged;
				}
			}

			if (e.OldItems != null)
			{
				foreach (FakturaWiersz item in e.OldItems)
				{
					item.PropertyChanged -= FakturaWierszeWiersz_PropertyChanged;
				}
			}

			// The name comes from a lambda rather than a literal, so a rename of FakturaWiersze
			// keeps this event name in step with the property.
			NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<Faktura>.GetName(x => x.FakturaWiersze));
		}

		/// <summary>
		/// Relays a line's change as if it came from the invoice: the sender becomes this invoice
		/// and the property name is kept. If a line has a property with the same name as one on the
		/// invoice, listeners cannot tell which object changed.
		/// </summary>
		private void FakturaWierszeWiersz_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			NotifyPropertyChanged(this, e.PropertyName);
		}


		public virtual event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// All shown calls pass this as sender. When nobody has subscribed the method does nothing,
		/// so setters stay usable on an invoice without listeners.
		/// </summary>
		private void NotifyPropertyChanged(object sender, string propertyName)
		{
            if (PropertyChanged != null)
			{
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Builds an NHibernate LINQ query filtered on Id and takes the first match. It returns
		/// null when no invoice has that id. The session must be open; this method neither opens
		/// nor closes it.
		/// </summary>
		public static Faktura FakturaPobierz(int id, NHibernate.ISession session)
		{
			return session.Query<Faktura>().Where(f => f.Id == id).FirstOrDefault();
		}
	}
}
