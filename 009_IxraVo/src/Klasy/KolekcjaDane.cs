/*
 * Loads documents from the database into one shared static collection and returns a single sorted
 * page of it. PobierzDokumenty first calls UzupelnijKolekcjeDane, which opens an NHibernate
 * session, queries the documents and replaces the collection's contents. It then orders a copy by
 * the named column, reverses it for descending order, and copies out the requested window. Because
 * every call reloads the shared collection, a page and its total reflect the filters of the latest
 * load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using NHibernate.Criterion;
using NHibernate;
using ClassExtensionProject;
using System.Collections.Concurrent;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;

namespace IxraVo.Klasy
{
    public abstract class KolekcjaDane
    {
        /// <summary>
        /// lista Dokumentow z bazy <see cref="Dokument"/>
        /// </summary>
        private static readonly ObservableCollection<Dokument> DokumentyKolekcja = new ObservableCollection<Dokument>();

        /// <summary>
        /// pobiera wszystkie Dokumenty z bazy
        /// <para>* resetuje liste Dokumentow z bazy, ponownie uzupelnia i zwraca tylko wymagana liste Dokumentow</para>
        /// </summary>
        /// <param name="start">wskaznik startu</param>
        /// <param name="iloscPozycji">ilosc pozycji do pobrania</param>
        /// <param name="calkowitaIlosc">calkowita ilosc pobranych Dokumentow</param>
        public static ObservableCollection<Dokument> PobierzDokumenty(int start, int iloscPozycji,
            string kolumnaSortowania, bool ascending, out int calkowitaIlosc, CreationDateFilterItem creationDateFilter,
            int monthFilter, AdditionalDocumentFilter additionalDocumentFilter, int archiveFilter)
        {
            // The reload runs before the count, so calkowitaIlosc is the number of rows matching
            // the current filters, not the page size.
            UzupelnijKolekcjeDane(creationDateFilter, monthFilter, additionalDocumentFilter, archiveFilter);

            // The same total bounds the paging loop below, so a start at or beyond it returns an
            // empty page.
            calkowitaIlosc = DokumentyKolekcja.Count;
            var tempDokumenty = new ObservableCollection<Dokument>();
            switch (kolumnaSortowania)
            {
                case "Id":
                    tempDokumenty = new ObservableCollection<Dokument>(DokumentyKolekcja.OrderBy(d => d.Id));
                    break;

                case "RodzajDokumentuDeklaracji":
                    tempDokumenty = new ObservableCollection<Dokument>(DokumentyKolekcja.OrderBy(d => d.RodzajDokumentuDeklaracji));
                    break;

                case "DeklaracjaNazwa":
                    tempDokumenty = new ObservableCollection<Dokument>(DokumentyKolekcja.OrderBy(d => d.DeklaracjaNazwa));
                    break;

                case "Podmiot":
                    tempDokumenty = new ObservableCollection<Dokument>(DokumentyKolekcja.OrderBy(d => d.Podmiot));
                    break;

                case "IdentyfikatorPodatnika":
                    // Equal identifiers are ordered next by NIP, then REGON, KRS and PESEL.
                    tempDokumenty = new ObservableCollection<Dokument>(DokumentyKolekcja.OrderBy(d => d.IdentyfikatorPodatnika)
                                                            .ThenBy(d => d.NumerNipPodatnika)
                                                            .ThenBy(d => d.NumerRegonPodatnika)
                                                            .ThenBy(d => d.NumerKrsPodatnika)
                                                            .ThenBy(d => d.NumerPeselPodatnika));
                    break;

                case "DataUtworzenia":
                    tempDokumenty = new ObservableCollection<Dokument>(DokumentyKolekcja.OrderBy(d => d.DataUtworzenia));
                    break;

                case "DataWyslania":
                    tempDokumenty = new ObservableCollection<Dokument>(DokumentyKolekcja.OrderBy(d => d.DataWyslania));
                    break;

                case "NrReferencyjny":
                    tempDokumenty = new ObservableCollection<Dokument>(DokumentyKolekcja.OrderBy(d => d.NrReferencyjny));
                    break;

                case "StatusPrzetworzenia":
                    tempDokumenty = new ObservableCollection<Dokument>(DokumentyKolekcja.OrderBy(d => d.StatusPrzetworzenia));
                    break;

                case "Uwagi":
                    tempDokumenty = new ObservableCollection<Dokument>(DokumentyKolekcja.OrderBy(d => d.Uwagi));
                    break;

                default:
                    // Any other column name, including null, keeps the database order, and
                    // tempDokumenty then refers to the shared collection itself rather than to a
                    // sorted copy.
                    tempDokumenty = DokumentyKolekcja;
                    break;
            }

            // Descending order is built by reversing the ascending result, so rows with equal keys
            // also appear in reverse of their ascending order.
            tempDokumenty = ascending == true ? tempDokumenty : new ObservableCollection<Dokument>(tempDokumenty.Reverse());
            var listaWyj = new ObservableCollection<Dokument>();
            // Example: start 20, iloscPozycji 10 and a total of 25 copy indexes 20 to 24, giving
            // five items.
            for (int i = start; i < start + iloscPozycji && i < calkowitaIlosc; i++)
                listaWyj.Add(tempDokumenty[i]);
            return listaWyj;

        }

        /// <summary>
        /// uzupelnia kolekcje Dokumentow w kazdym wywolaniu <see cref="PobierzDokumenty"/>
        /// </summary>
        private static void UzupelnijKolekcjeDane(CreationDateFilterItem creationDateFilter, int monthFilter,
            AdditionalDocumentFilter additionalDocumentFilter, int archiveFilter)
        {
            // The query results are turned into lists with ToList inside this block, so the rows
            // are read before the session is disposed.
            using (ISession session = NHibernateSessionManager.Instance.GetSession())
            {
                IEnumerable<Dokument> documents = null;

                // The month, additional and archive filters reach the query only through
                // DokumentFiltr, so they have no effect when creationDateFilter is null.
                if (creationDateFilter != null)
                {
                    // The tuple packs the filter date with its two flags for comparing the date
                    // and the year.
                    documents = Dokument.GetAll(session, new DokumentFiltr(new Tuple<DateTime?, bool, bool>(creationDateFilter.Date, creationDateFilter.CompareDate,
                        creationDateFilter.CompareYear) ,monthFilter, additionalDocumentFilter, archiveFilter) ).ToList();
                }
                else
                {
                    documents = Dokument.GetAll(session).ToList();
                }

                // Clearing happens after the query, so if the query throws, the previous contents
                // stay in the collection.
                DokumentyKolekcja.Clear();

                // An empty result leaves the collection empty, and the caller then gets a total of
                // zero.
                if (documents.Any())
                {
                    foreach (var item in documents)
                    {
                        DokumentyKolekcja.Add(item);
                    }
                }
            }

        }
    }

}
