/*
 * Static helpers that save, count, filter and edit JPK_PKPiR statements through NHibernate. The
 * saving methods open their own session and transaction and report the outcome in a Status object
 * instead of throwing. The query methods use a session owned by the caller. ZestawienieEdycja
 * loads the stored statement in its own session, reconciles its stock-take lines through
 * SpisyZNaturyAktualizuj and copies header, taxpayer and ledger fields from the edited copy. It
 * then saves and commits in one transaction. Lista returns an executed list for some filters and a
 * deferred LINQ query for others, so the session passed in must stay open until the result is
 * enumerated.
 */
using BazaKontrahentowProject.Entities.Messages;
using BazaKontrahentowProject.Teksty.Informacje;
using ExceptionExtensionProject;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using StatusOperacji;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using System;
using System.Linq;
using System.Collections.Generic;

namespace BazaKontrahentowProject.Entities.Helpers
{
    /// <summary>
    /// Klasa rozszerzająca klasę JPK_PKPiR.
    /// </summary>
    public static class JpkPkpirHelper
    {
        /// <summary>
        /// Metoda zapisuje do bazy nową wersję JPK_PKPiR.
        /// </summary>
        /// <param name="jpk_pkpir">zestawienie do zapisania</param>
        /// <returns>Informacje czy operacja zakończy się powodzeniem.</returns>
        public static Status JPK_PKPiRNowe(JPK_PKPiR jpk_pkpir)
        {
            // The status starts as success, and only the catch block turns it into a failure, so
            // callers must check Success because no exception reaches them.
            Status statusNowyJPK = new Status(true);

            try
            {
                // Each call gets its own session that is disposed at the end. If SaveOrUpdate or
                // Commit throws, the transaction is disposed without a commit, and NHibernate
                // rolls it back.
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    // transakcja
                    using (ITransaction transaction = session.BeginTransaction())
                    {
                        // SaveOrUpdate inserts an entity that has no saved identifier and updates
                        // one that has.
                        session.SaveOrUpdate(jpk_pkpir); // save
                        transaction.Commit(); // update the records in the DB with the session values
                    }
                }
            }
            catch (Exception ex)
            {
                statusNowyJPK.Success = false;
                statusNowyJPK.Message = "Błąd podczas zapisu informacji w bazie danych";
                // Details keeps the full exception information from ErrorInfo, while Message stays
                // a fixed user-facing text.
                statusNowyJPK.Details = ExceptionExtension.ErrorInfo(ex);
            }

            return statusNowyJPK;
        }

        /// <summary>
        /// Metoda sprawdza, czy zostały wygenerowane JPK PKPiR dla firmy
        /// </summary>
        /// <param name="session">sesja połączenia z bazą danych</param>
        /// <param name="exist">informacja czy zostały wygenerowane JPK PKPiR dla firmy</param>
        /// <returns>informacja o wykonaniu operacji</returns>
        public static Status CheckIfJPKPKPiRExist(ISession session, out bool exist)
        {
            Status response = new Status(true);
            // exist is set before the try, so it is assigned and false when the query throws.
            exist = false;

            try
            {
                // RowCount counts every JPK_PKPiR row with no condition, so exist is true as soon
                // as at least one row exists.
                exist = session.QueryOver<JPK_PKPiR>().RowCount() > 0; // sprawdzenie, czy istnieje JPK PKPiR
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.Message = Teksty.Bledy.JPKFA.ErrorCheckingIfExist;
                response.Details = ExceptionExtension.ErrorInfo(exc);
            }

            return response;
        }

        /// <summary>
        /// Metoda zwraca listę zapisanych zestawień JPK_PKPiR. 
        /// </summary>
        /// <returns>Lista zapisanych zestawień JPK_PKPiR</returns>
        public static IEnumerable<JPK_PKPiR> Lista(ISession session, JPK_PKPiRFiltr zestawienieFiltr)
        {

            // A null filter, a disabled date filter or an unhandled filter kind all fall through
            // to the unfiltered list at the end.
            if (zestawienieFiltr != null && zestawienieFiltr.DataFiltrWlaczony == true)
            {
                switch (zestawienieFiltr.DataRodzajFiltra)
                {
                    case DataRodzajFiltra.POMIEDZY:
                        // Between is inclusive. The end is pushed to the last tick of the DateEnd
                        // day, so midnight on day D becomes D 23:59:59.9999999 and statements
                        // created during D are included. DateStart is used as given. DateEnd.Value
                        // throws if DateEnd is null.
                        return session.CreateCriteria(typeof(JPK_PKPiR))
                                          .Add(Restrictions.Between("DataWytworzeniaJPK", zestawienieFiltr.DateStart, zestawienieFiltr.DateEnd.Value.AddDays(1).AddTicks(-1))).List<JPK_PKPiR>();
                    case DataRodzajFiltra.ROWNA_SIE:
                        // This returns a deferred IQueryable that runs only when enumerated,
                        // unlike the Criteria and QueryOver branches, which return lists that have
                        // already been loaded.
                        return session.Query<JPK_PKPiR>().Where(zestawienie => zestawienie.DataWytworzeniaJPK.Value.Date == zestawienieFiltr.DateStart.Value.Date);
                    case DataRodzajFiltra.OBECNY_MIESIAC:
                        // The year and the month are compared, as for JPK_EWP.
                        return session.Query<JPK_PKPiR>().Where(zestawienie => zestawienie.DataWytworzeniaJPK.Value.Date.Year == DateTime.Now.Year && zestawienie.DataWytworzeniaJPK.Value.Date.Month == DateTime.Now.Month);
                    case DataRodzajFiltra.POPRZEDNI_MIESIAC:
                        // The dates are computed in memory before the query so that the bounds
                        // reach the query as fixed values.
                        DateTime nowDate = DateTime.Today;
                        // Subtracting Day - 1 days moves back to the first day of the month: on
                        // day 15 it subtracts 14 days and lands on day 1.
                        DateTime firstDayOfCurrentMonth = nowDate.AddDays(-(nowDate.Day - 1));
                        // One tick before the first of this month is the last instant of the
                        // previous month, which is the upper bound.
                        DateTime lastDayOfLastMonth = firstDayOfCurrentMonth.AddTicks(-1);
                        // AddMonths(-1) on the first of this month gives the first of the previous
                        // month, which is the lower bound.
                        DateTime firstDayOfLastMonth = firstDayOfCurrentMonth.AddMonths(-1);
                        // The lower bound compares only the date part, while the upper bound
                        // compares the full timestamp against the last tick of the previous month.
                        return session.Query<JPK_PKPiR>().Where(zestawienie => zestawienie.DataWytworzeniaJPK.Value.Date >= firstDayOfLastMonth && zestawienie.DataWytworzeniaJPK <= lastDayOfLastMonth);
                    case DataRodzajFiltra.OBECNY_ROK:
                        return session.Query<JPK_PKPiR>().Where(zestawienie => zestawienie.DataWytworzeniaJPK.Value.Date.Year == DateTime.Now.Year);
                    default:
                        break;
                }
            }

            // QueryOver.List runs the query at once and returns every stored statement.
            return session.QueryOver<JPK_PKPiR>().List<JPK_PKPiR>();
        }

        /// <summary>
        /// Metoda aktualizuje dane  zestawienia JPK_PKPiR o nowe informacje.
        /// </summary>
        /// <param name="zestawienieJPKPKPiR">edytowane zestawienie JPK_PKPiR</param>
        /// <returns>status operacji</returns>
        public static Status ZestawienieEdycja(JPK_PKPiR zestawienieJPKPKPiR)
        {
            // The status starts as a failure, and Success becomes true only after the commit
            // succeeds. Every other path only sets Message.
            var response = new Status(false);

            if (zestawienieJPKPKPiR != null)
            {
                try
                {
                    // When Id is 0 or less, this new empty object stays the target, so the edited
                    // data is saved as a new statement.
                    JPK_PKPiR zestawienieDocelowe = new JPK_PKPiR();
                    using (ISession session = NHibernateSessionManager.Instance.GetSession())
                    {
                        using (ITransaction transaction = session.BeginTransaction())
                        {
                            if (zestawienieJPKPKPiR.Id > 0) // zestawienie istniało wcześniej
                            {
                                // The stored statement is loaded into this session, so changes to
                                // it are tracked. A null result leads to the "does not exist"
                                // message and nothing is saved.
                                zestawienieDocelowe = JPK_PKPiR.ZestawieniePobierz(zestawienieJPKPKPiR.Id, session);
                            }

                            if (zestawienieDocelowe != null)
                            {
                                // The stock-take lines are reconciled first, and this may delete
                                // rows through the same session before the header fields are
                                // copied.
                                SpisyZNaturyAktualizuj(zestawienieJPKPKPiR, zestawienieDocelowe, session);

                                // Naglowek			
                                zestawienieDocelowe.KodFormularza = zestawienieJPKPKPiR.KodFormularza;
                                zestawienieDocelowe.WariantFormularza = zestawienieJPKPKPiR.WariantFormularza;
                                zestawienieDocelowe.CelZlozenia = zestawienieJPKPKPiR.CelZlozenia;
                                zestawienieDocelowe.DataWytworzeniaJPK = zestawienieJPKPKPiR.DataWytworzeniaJPK;
                                zestawienieDocelowe.DataOd = zestawienieJPKPKPiR.DataOd;
                                zestawienieDocelowe.DataDo = zestawienieJPKPKPiR.DataDo;
                                zestawienieDocelowe.DomyslnyKodWaluty = zestawienieJPKPKPiR.DomyslnyKodWaluty;

                                zestawienieDocelowe.KodUrzedu = zestawienieJPKPKPiR.KodUrzedu;

                                // 	PodatnikPKPiR
                                zestawienieDocelowe.NIP = zestawienieJPKPKPiR.NIP;
                                zestawienieDocelowe.PelnaNazwa = zestawienieJPKPKPiR.PelnaNazwa;
                                zestawienieDocelowe.Regon = zestawienieJPKPKPiR.Regon;
                                zestawienieDocelowe.KodKraju = zestawienieJPKPKPiR.KodKraju;
                                zestawienieDocelowe.Wojewodztwo = zestawienieJPKPKPiR.Wojewodztwo;
                                zestawienieDocelowe.Powiat = zestawienieJPKPKPiR.Powiat;
                                zestawienieDocelowe.Gmina = zestawienieJPKPKPiR.Gmina;
                                zestawienieDocelowe.Ulica = zestawienieJPKPKPiR.Ulica;
                                zestawienieDocelowe.NrDomu = zestawienieJPKPKPiR.NrDomu;
                                zestawienieDocelowe.NrLokalu = zestawienieJPKPKPiR.NrLokalu;
                                zestawienieDocelowe.Miejscowosc = zestawienieJPKPKPiR.Miejscowosc;
                                zestawienieDocelowe.KodPocztowy = zestawienieJPKPKPiR.KodPocztowy;
                                zestawienieDocelowe.Poczta = zestawienieJPKPKPiR.Poczta;

                                //	EwidencjaPKPIR	
                                zestawienieDocelowe.LiczbaWierszy = zestawienieJPKPKPiR.LiczbaWierszy;
                                zestawienieDocelowe.SumaPrzychodow = zestawienieJPKPKPiR.SumaPrzychodow;
                                zestawienieDocelowe.WartoscSpisuZNatNaPoczatekRokuPod = zestawienieJPKPKPiR.WartoscSpisuZNatNaPoczatekRokuPod;
                                zestawienieDocelowe.WartoscSpisuZNatNaKoniecRokuPod = zestawienieJPKPKPiR.WartoscSpisuZNatNaKoniecRokuPod;
                                zestawienieDocelowe.KosztyUzyskaniaPrzychodu = zestawienieJPKPKPiR.KosztyUzyskaniaPrzychodu;
                                zestawienieDocelowe.Dochod = zestawienieJPKPKPiR.Dochod;
                                // Both collections are assigned by reference from the edited
                                // object and are not merged item by item as the stock-take lines
                                // are.
                                zestawienieDocelowe.PKPiRLista = zestawienieJPKPKPiR.PKPiRLista;
                                zestawienieDocelowe.PKPiRWierszLista = zestawienieJPKPKPiR.PKPiRWierszLista;

                                zestawienieDocelowe.Wyslane = zestawienieJPKPKPiR.Wyslane;

                                session.SaveOrUpdate(zestawienieDocelowe); // save
                                transaction.Commit(); // update the records in the DB with the session values

                                response.Success = true;
                            }
                            else
                            {
                                response.Message = "Zestawienie nie istnieje lub podczas pobierania informacji wystąpił błąd. Należy ponownie wygenerować zestawienie.";
                            }
                        }
                    }
                }
                catch (NHibernate.StaleObjectStateException ex)
                {
                    // StaleObjectStateException comes from NHibernate's optimistic concurrency
                    // check when the stored row was changed or removed after it was loaded.
                    response.Message = Teksty.Informacje.JPK.UsuwanieDanychNiekatualneDane;
                    response.Details = ExceptionExtension.ErrorInfo(ex);
                }
                catch (Exception ex)
                {
                    response.Message = "Podczas zapisu informacji w bazie danych wystąpił błąd";
                    // Unlike the other handlers here, only the exception message is kept in
                    // Details.
                    response.Details = ex.Message;
                }
            }
            else
            {
                // A null argument is reported without touching the database.
                response.Message = "Zestawienie nie istnieje. Należy ponownie wygenerować zestawienie.";
            }

            return response;
        }

        /// <summary>
        /// Metoda aktualizuj spisy z natury JPK PKPiR
        /// </summary>
        /// <param name="zestawienieZrodlowe">JPK PKPiR zestawieni źródłowe</param>
        /// <param name="zestawienieDocelowe">JPK PKPiR zestawieni docelowe</param>
        /// <param name="session">sesja połączenia z bazą danych</param>
        private static void SpisyZNaturyAktualizuj(JPK_PKPiR zestawienieZrodlowe, JPK_PKPiR zestawienieDocelowe, ISession session)
        {
            // The target's collection is changed in place, and its items are matched to source
            // items by LP.
            var spisyDocelowe = zestawienieDocelowe.PKPiRSpisyZNatury;
            var spisyZrodlowe = zestawienieZrodlowe.PKPiRSpisyZNatury;
            for (int i = 0; i < spisyZrodlowe.Count; i++) // aktualizacja istniejących wierszy
            {
                var spisZrodlowy = spisyZrodlowe.ElementAt(i);
                // With duplicate LP values, only the first matching target line is updated.
                var spisDocelowy = spisyDocelowe.FirstOrDefault(x => x.LP == spisZrodlowy.LP);

                if (spisDocelowy == null) // jeśli istnieje nowy PKPiRSpisZNatury to dopisuj
                {
                    spisyDocelowe.Add(new PKPiRSpisZNatury()
                    {
                        LP = spisZrodlowy.LP,
                        DataSpisuZNatWCiaguRokuPod = spisZrodlowy.DataSpisuZNatWCiaguRokuPod,
                        WartoscSpisuZNatWCiaguRokuPod = spisZrodlowy.WartoscSpisuZNatWCiaguRokuPod,
                    });
                }
                else
                {
                    spisDocelowy.DataSpisuZNatWCiaguRokuPod = spisZrodlowy.DataSpisuZNatWCiaguRokuPod;
                    spisDocelowy.WartoscSpisuZNatWCiaguRokuPod = spisZrodlowy.WartoscSpisuZNatWCiaguRokuPod;
                }
            }
            // The loop runs backwards so that removing an element does not shift the positions
            // still to be visited. Removing index 3 of 5 leaves indices 0 to 2 unchanged.
            for (int i = spisyDocelowe.Count() - 1; i >= 0; i--) // usuwanie nadmiarowych wierszy
            {
                var spisDocelowy = spisyDocelowe.ElementAt(i);
                var czyIstniejeSpisZrodlowy = spisyZrodlowe.FirstOrDefault(x => x.LP == spisDocelowy.LP) != null;
                if (czyIstniejeSpisZrodlowy == false)
                {
                    // Only lines loaded with the statement can reach this point. Lines added in
                    // the first loop always have a matching source LP.
                    spisDocelowy.JPKPKPiR.PKPiRSpisyZNatury.Remove(spisDocelowy);
                    // The line is removed from its parent collection and also deleted explicitly,
                    // so its row is removed when the transaction commits.
                    session.Delete(spisDocelowy);
                }
            }
        }
    }
}
