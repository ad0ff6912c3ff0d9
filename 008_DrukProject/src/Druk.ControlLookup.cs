/*
 * Finds the form's controls across all of its pages by Id or Guid, counts pages and errors, picks
 * a neighbouring page and sets dictionary-backed values. The constructor creates every collection,
 * including two lookup caches keyed by Id and by Guid. The Id lookups share one cache and the Guid
 * lookup uses the other. A key that finds no control is cached as null too, so a repeated lookup
 * of that key returns null without searching the pages again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using DrukProject.Entities;
using DrukProject.Enums;
using DrukProject.Import.Interfaces;
using DrukProject.Interfejsy;

namespace DrukProject
{
    public partial class Druk : MarshalByRefObject, INotifyPropertyChanged, IMinAppVersionsBackwardCompatible, IMinAppVersions, IImportDruk
    {
        /// <summary>
        /// Every collection and both caches are created here, so lookups and counts work on an
        /// empty form with no pages yet.
        /// </summary>
        public Druk()
        {
            UstawieniaRegionalne = new WzoryDrukowUstawienia.UstawieniaRegionalne().CultureInfo;
            this.DrukWalidacja = new DrukWalidacja();
            this.DrukStatusVat = new DrukStatusVat();
            this.OpcjeWydruku = new OpcjeWydruku();
            Strony = new List<Strona>();
            MinimalneWersjeAplikacji = new ObservableCollection<DrukProject.Kontrolki.MinimalnaWersjaAplikacji>();
            KontrolkiCacheById = new Dictionary<string, Kontrolka>();
            KontrolkiCacheByGuid = new Dictionary<string, Kontrolka>();
            GrupyDaneKontrahenta = new ObservableCollection<DrukProject.Import.Subjects.GrupaDaneKontrahenta>();
            ImportInfo = new ObservableCollection<DrukProject.Import.ImportInfo>();
            EDeklaracje = new DrukProject.Deklaracje.EDeklaracje();
            this.ElectronicFinancialStatements = new DrukProject.ElectronicFinancialStatements.ElectronicFinancialStatements();
            FinancialStatementAdditionalInformation = new DrukProject.ElectronicFinancialStatements.AdditionalInformation.AdditionalInformation();
            ExternalAttachmentsInformation = new DrukProject.ExternalAttachments.Entities.ExternalAttachmentsInformation();
        }

        public int LiczbaStron
        {
            get { return Strony.Count; }
        }

        public bool SaBledy
        {
            get
            {
                // True as soon as any control on any page has at least one entry in Bledy;
                // selecting Kod filters nothing, so an error with a null code still counts.
                return (from strona in Strony
                        from kontrolka in strona.Kontrolki
                        from blad in kontrolka.Bledy
                        select blad.Kod).Any();
            }
        }

        /// <summary>
        /// Prefers the lowest page numbered above the current one, otherwise the highest numbered
        /// below it, otherwise 0. With pages 1, 2, 3: from 2 it gives 3, from 3 it falls back to 2,
        /// and with only page 3 it gives 0 from 3.
        /// </summary>
        public int KolejnaDostepnaStrona(int numerStrony)
        {
            IOrderedEnumerable<Strona> posortowane = Strony.OrderBy(s => s.Numer);
            Strona strona = posortowane.FirstOrDefault(s => s.Numer > numerStrony);
            // A found page numbered 0 is only possible when numerStrony is negative, and it is
            // treated as no page found.
            if (strona == null || strona.Numer == 0)
            {
                strona = posortowane.LastOrDefault(s => s.Numer < numerStrony);
            }
            if (strona != null)
            {
                return strona.Numer;
            }
            return 0;
        }

        public Kontrolka KontrolkaByGuid(string guid)
        {
            // An empty or null guid returns null before the cache, so it is never stored as a key.
            if (string.IsNullOrEmpty(guid))
            {
                return null;
            }
            if (KontrolkiCacheByGuid.Keys.Contains(guid))
            {
                return KontrolkiCacheByGuid[guid];
            }
            // FirstOrDefault takes the first match in page order when several controls share a
            // Guid.
            Kontrolka kontrolka = (from strona in Strony
                                   from k in strona.Kontrolki
                                   where k.Guid == guid
                                   select k).FirstOrDefault();
            KontrolkiCacheByGuid[guid] = kontrolka;
            return kontrolka;
        }

        /// <summary>
        /// Shares the Id cache with KontrolkaById. When the kind does not match, the method returns
        /// null, but the control stays cached for later lookups.
        /// </summary>
        public Kontrolka KontrolkaByIdOrazRodzaj(string id, RodzajKontrolki rodzaj)
        {
            Kontrolka kontrolka = null;
            if (!string.IsNullOrEmpty(id))
            {
                if (KontrolkiCacheById.Keys.Contains(id))
                {
                    kontrolka = KontrolkiCacheById[id];
                }
                else
                {
                    // SingleOrDefault throws InvalidOperationException when two controls on any
                    // pages share this Id.
                    kontrolka = (from strona in Strony
                                 from k in strona.Kontrolki
                                 where k.Id == id
                                 select k).SingleOrDefault();
                    KontrolkiCacheById[id] = kontrolka;
                }
            }
            if (kontrolka == null || kontrolka.Rodzaj != rodzaj)
            {
                return null;
            }
            return kontrolka;
        }

        /// <summary>
        /// Unlike the other lookups, this one does not guard against a null id, and the dictionary
        /// rejects null keys.
        /// </summary>
        public Kontrolka KontrolkaById(string id)
        {
            if (KontrolkiCacheById.Keys.Contains(id))
            {
                return KontrolkiCacheById[id];
            }
            Kontrolka kontrolka = (from strona in Strony
                                   from k in strona.Kontrolki
                                   where k.Id == id
                                   select k).SingleOrDefault();
            KontrolkiCacheById[id] = kontrolka;
            return kontrolka;
        }

        /// <summary>
        /// Gives import code the same cached control, typed as KontrolkaBase.
        /// </summary>
        KontrolkaBase IImportDruk.KontrolkaById(string id)
        {
            return KontrolkaById(id);
        }

        /// <summary>
        /// A failed read that carries a message is shown as an error dialog owned by the main
        /// window. The value is still returned, so the caller must check Error itself.
        /// </summary>
        public KontrolkaWartosc<T> KontrolkaPobierzWartosc<T>(string idKontrolka)
        {
            KontrolkaWartosc<T> wartosc = KontrolkaById(idKontrolka).PobierzWartosc<T>(true);
            if (wartosc.Error && !string.IsNullOrEmpty(wartosc.Message))
            {
                WPFMessages.Error.Show(wartosc.Message, Application.Current.MainWindow);
            }
            return wartosc;
        }

        /// <summary>
        /// Searches the pages directly without the caches and counts every duplicate. Without pages
        /// it returns 0.
        /// </summary>
        public int KontrolkaCountById(string id)
        {
            int liczba = 0;
            if (Strony.Any())
            {
                liczba = (from strona in Strony
                          from k in strona.Kontrolki
                          where k.Id == id
                          select k).Count();
            }
            return liczba;
        }

        public bool KontrolkaZnajdzKodSlownika(Kontrolka kontrolka, string kodSlownika)
        {
            bool znaleziono = false;
            // A null control returns false without consulting the dictionaries.
            if (kontrolka != null)
            {
                znaleziono = SlownikHelper.DictionaryFindValue(kontrolka.RodzajSlownika, kodSlownika);
            }
            return znaleziono;
        }

        /// <summary>
        /// The control's dictionary kind selects which collection is searched. Any kind not listed
        /// leaves kolekcja null, and the call then changes nothing.
        /// </summary>
        public void KontrolkaUstawSlownik(string id, string kod, string wartosc)
        {
            List<DictionaryValue> kolekcja = null;
            RodzajSlownika rodzajSlownika = KontrolkaById(id).RodzajSlownika;
            switch (rodzajSlownika)
            {
                case RodzajSlownika.TKodGminy:
                    kolekcja = SlownikHelper.GminyKolekcjaZeSlownika;
                    break;
                case RodzajSlownika.TKodKraju:
                    kolekcja = SlownikHelper.KrajeKolekcjaZeSlownika;
                    break;
                case RodzajSlownika.TKodUS:
                    kolekcja = SlownikHelper.UrzedySkarboweKolekcjaZeSlownika;
                    break;
                case RodzajSlownika.TKodNaczUS:
                    kolekcja = SlownikHelper.NaczelnicyUrzedowSkarbowychKolekcjaZeSlownika;
                    break;
                case RodzajSlownika.TKodWojewodztw:
                    kolekcja = SlownikHelper.WojewodztwaKolekcjaZeSlownika;
                    break;
            }

            DictionaryValue pozycja = null;
            if (kolekcja != null)
            {
                // A non-empty code takes precedence: wartosc is ignored even when no entry has
                // that code.
                if (!string.IsNullOrEmpty(kod))
                {
                    pozycja = kolekcja.FirstOrDefault(d => d.Key == kod);
                }
                else if (!string.IsNullOrEmpty(wartosc))
                {
                    pozycja = kolekcja.FirstOrDefault(d => d.Value == wartosc);
                }
            }
            // Only a matched entry reaches the overload that takes a DictionaryValue; otherwise
            // the control is left unchanged.
            if (pozycja != null)
            {
                KontrolkaUstawSlownik(id, pozycja, true);
            }
        }
    }
}
