/*
 * Static helpers that save, update, list and check JPK_FA statements (ZestawienieJPKFA) through
 * NHibernate. ZestawienieNowe, ZestawienieEdycja and CheckIfEntityExist open their own session and
 * transaction from NHibernateSessionManager.Instance, and the first two commit after writing,
 * while Lista and CheckIfJPKFAExist work on a session the caller owns. Failures surface in three
 * ways: ZestawienieNowe shows an ErrorWindow and returns false, the other writers and checkers
 * return a Status with a message, and Lista lets exceptions reach the caller.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Proxy;
using ExceptionExtensionProject;
using KonfiguracjaUzytkownikaProjekt.Entities;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.SqlCommand;
using StatusOperacji;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace BazaKontrahentowProject.Entities.Helpers
{
    public static class ZestawienieJPKFAHelper
    {
        #region ZestawienieNowe
        /// <summary>
        /// Zapisuje nowe zestawienie danych
        /// </summary>
        /// <param name="zestawienie">Zestawienie</param>
        /// <returns>Status</returns>
        public static bool ZestawienieNowe(ZestawienieJPKFA zestawienie, ObservableCollection<FakturaProxy> fakturyProxy)
        {
            // Invoices are added to the statement's Faktury before the try, so they stay in it
            // even when saving fails, and a null collection throws to the caller instead of
            // reaching the error window.
            foreach(var fakturaProxy in fakturyProxy)
            {
                zestawienie.Faktury.Add(fakturaProxy.Faktura);
            }

            var result = false;
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                    using (var transaction = session.BeginTransaction())
                    {
                        session.SaveOrUpdate(zestawienie);
                        transaction.Commit();
                        // result becomes true only after Commit returns without an exception.
                        result = true;
                    }
            }
            catch (Exception ex)
            {
                // The error is shown to the user here; the caller gets only false.
                ErrorWindow.Show("Błąd podczas zapisu informacji w bazie danych", ex.Message);
                result = false;
            }
            return result;
        }
        #endregion

        #region ZestawienieEdycja
        /// <summary>
        /// Aktualizuje zestawienie
        /// </summary>
        /// <param name="zestawienieJPKFA">Zestawienie</param>
        /// <returns>Status operacji</returns>
        public static Status ZestawienieEdycja(ZestawienieJPKFA zestawienieJPKFA)
        {
            // Starts as a failure; only a successful commit sets Success to true.
            Status ret = new Status(false);
            try
            {
                // Placeholder: when the given statement is non-null but its Id is zero or less,
                // nothing is loaded and the fields below are copied into this new object, which is
                // then passed to SaveOrUpdate.
                var zestawienieDostepne = new ZestawienieJPKFA();

                using (var session = NHibernateSessionManager.Instance.GetSession())
                    using (var transaction = session.BeginTransaction())
                    {
                        if(zestawienieJPKFA != null && zestawienieJPKFA.Id > 0)
                        {
                            // Loads the stored statement in this session so the changes land on
                            // the persistent instance; a null result leads to the not-found
                            // message below.
                            zestawienieDostepne = ZestawienieJPKFA.ZestawieniePobierz(zestawienieJPKFA.Id, session);
                        }

                        if (zestawienieDostepne != null && zestawienieJPKFA != null)
                        {
                            // Each field is copied explicitly; anything not listed, including the
                            // Faktury collection, keeps the value it was loaded with.
                            zestawienieDostepne.KodFormularza = zestawienieJPKFA.KodFormularza;
                            zestawienieDostepne.WariantFormularza = zestawienieJPKFA.WariantFormularza;
                            zestawienieDostepne.CelZlozenia = zestawienieJPKFA.CelZlozenia;
                            zestawienieDostepne.DataWytworzeniaJPK = zestawienieJPKFA.DataWytworzeniaJPK;
                            zestawienieDostepne.DataOd = zestawienieJPKFA.DataOd;
                            zestawienieDostepne.DataDo = zestawienieJPKFA.DataDo;
                            zestawienieDostepne.DomyslnyKodWaluty = zestawienieJPKFA.DomyslnyKodWaluty;
                            zestawienieDostepne.KodUrzedu = zestawienieJPKFA.KodUrzedu;
                            zestawienieDostepne.NIP = zestawienieJPKFA.NIP;
                            zestawienieDostepne.PelnaNazwa = zestawienieJPKFA.PelnaNazwa;
                            zestawienieDostepne.Regon = zestawienieJPKFA.Regon;
                            zestawienieDostepne.KodKraju = zestawienieJPKFA.KodKraju;
                            zestawienieDostepne.Wojewodztwo = zestawienieJPKFA.Wojewodztwo;
                            zestawienieDostepne.Powiat = zestawienieJPKFA.Powiat;
                            zestawienieDostepne.Gmina = zestawienieJPKFA.Gmina;
                            zestawienieDostepne.Ulica = zestawienieJPKFA.Ulica;
                            zestawienieDostepne.NrDomu = zestawienieJPKFA.NrDomu;
                            zestawienieDostepne.NrLokalu = zestawienieJPKFA.NrLokalu;
                            zestawienieDostepne.Miejscowosc = zestawienieJPKFA.Miejscowosc;
                            zestawienieDostepne.KodPocztowy = zestawienieJPKFA.KodPocztowy;
                            zestawienieDostepne.Poczta = zestawienieJPKFA.Poczta;
                            zestawienieDostepne.LiczbaFaktur = zestawienieJPKFA.LiczbaFaktur;
                            zestawienieDostepne.WartoscFaktur = zestawienieJPKFA.WartoscFaktur;
                            zestawienieDostepne.LiczbaWierszyFaktur = zestawienieJPKFA.LiczbaWierszyFaktur;
                            zestawienieDostepne.WartoscWierszyFaktur = zestawienieJPKFA.WartoscWierszyFaktur;
                            zestawienieDostepne.LiczbaZamowien = zestawienieJPKFA.LiczbaZamowien;
                            zestawienieDostepne.WartoscZamowien = zestawienieJPKFA.WartoscZamowien;
                            zestawienieDostepne.Stawka1 = zestawienieJPKFA.Stawka1;
                            zestawienieDostepne.Stawka2 = zestawienieJPKFA.Stawka2;
                            zestawienieDostepne.Stawka3 = zestawienieJPKFA.Stawka3;
                            zestawienieDostepne.Stawka4 = zestawienieJPKFA.Stawka4;
                            zestawienieDostepne.Stawka5 = zestawienieJPKFA.Stawka5;
                            zestawienieDostepne.Wyslane = zestawienieJPKFA.Wyslane;
                            zestawienieDostepne.WersjaJpkFa = zestawienieJPKFA.WersjaJpkFa;

                            session.SaveOrUpdate(zestawienieDostepne);

                            transaction.Commit();

                            ret.Success = true;
                        }
                        else
                        {
                            ret.Message = "Zestawienie nie istnieje lub podczas pobierania informacji wystąpił błąd. Należy ponownie wygenerować zestawienie.";
                        }
                    }
            }
            catch(StaleObjectStateException ex)
            {
                // NHibernate throws StaleObjectStateException when the stored row changed after it
                // was loaded, so the user gets the out-of-date-data message with ErrorInfo
                // details.
                ret.Message = Teksty.Informacje.JPK.UsuwanieDanychNiekatualneDane;
                ret.Details = ex.ErrorInfo();
            }
            catch (Exception ex)
            {
                ret.Message = "Podczas zapisu informacji w bazie danych wystąpił błąd";
                ret.Details = ex.Message;
            }
            return ret;
        }
        #endregion


        #region ListaFaktur
        /// <summary>
        /// Pobiera listę zapisanych w systemie zestawień.
        /// </summary>
        /// <returns><see cref="IList{ZestawienieJPKFA}"/></returns>
        public static IEnumerable<ZestawienieJPKFA> Lista(ISession session, ZestawienieJPKFAFiltr zestawienieFiltr)
        {
            // Without a filter, with the date filter off, or with a filter kind not handled below,
            // every statement is returned by the final QueryOver.
            if(zestawienieFiltr != null && zestawienieFiltr.DataFiltrWlaczony)
            {
                switch (zestawienieFiltr.DataRodzajFiltra)
                {
                    case KonfiguracjaUzytkownikaProjekt.Enums.DataRodzajFiltra.POMIEDZY:
                        // The end bound moves to the last tick of DateEnd's day: midnight plus one
                        // day minus one tick gives 23:59:59.9999999 of that day, so statements
                        // created during it are included. DateEnd must have a value, as its Value
                        // is read directly.
                        return session.CreateCriteria(typeof(ZestawienieJPKFA))
                            .Add(Restrictions.Between("DataWytworzeniaJPK", zestawienieFiltr.DateStart, zestawienieFiltr.DateEnd.Value.AddDays(1).AddTicks(-1)))
                            .List<ZestawienieJPKFA>();
                    case KonfiguracjaUzytkownikaProjekt.Enums.DataRodzajFiltra.ROWNA_SIE:
                        // Compares date parts only, so any time on DateStart's day matches. These
                        // LINQ queries are deferred: they run when enumerated and need the
                        // caller's session to be open then, unlike the Criteria and QueryOver
                        // branches, which call List at once.
                        return session.Query<ZestawienieJPKFA>().Where(zestawienie => zestawienie.DataWytworzeniaJPK.Value.Date == zestawienieFiltr.DateStart.Value.Date);
                    case KonfiguracjaUzytkownikaProjekt.Enums.DataRodzajFiltra.OBECNY_MIESIAC:
                        return session.Query<ZestawienieJPKFA>().Where(zestawienie => zestawienie.DataWytworzeniaJPK.Value.Date.Month == DateTime.Now.Month && zestawienie.DataWytworzeniaJPK.Value.Date.Year == DateTime.Now.Year);
                    case KonfiguracjaUzytkownikaProjekt.Enums.DataRodzajFiltra.POPRZEDNI_MIESIAC:
                        // Previous-month range from today: on the 15th, subtracting 14 days gives
                        // the 1st of this month; one tick before it is the last moment of the
                        // previous month, and one month before the 1st is that month's first day.
                        var today = DateTime.Today;
                        var firstDayOfTheMonth = today.AddDays(-(today.Day - 1));
                        DateTime lastDayOfLastMonth = firstDayOfTheMonth.AddTicks(-1);
                        DateTime firstDayOfLastMonth = firstDayOfTheMonth.AddMonths(-1);
                        // The lower bound compares the date part, while the upper bound compares
                        // the full value with the last tick of the previous month.
                        return session.Query<ZestawienieJPKFA>().Where(zestawienie => zestawienie.DataWytworzeniaJPK.Value.Date >= firstDayOfLastMonth && zestawienie.DataWytworzeniaJPK <= lastDayOfLastMonth);
                    case KonfiguracjaUzytkownikaProjekt.Enums.DataRodzajFiltra.OBECNY_ROK:
                        return session.Query<ZestawienieJPKFA>().Where(zestawienie => zestawienie.DataWytworzeniaJPK.Value.Date.Year == DateTime.Now.Year);
                }
            }
            return session.QueryOver<ZestawienieJPKFA>().List<ZestawienieJPKFA>();
        }
        #endregion

        public static Status CheckIfJPKFAExist(ISession session, out bool exist)
        {
            // A failed count leaves exist false with Success false, so the Status must be checked
            // before exist is trusted.
            var ret = new Status(true);
            exist = false;
            try
            {
                // RowCount runs a count over all statements on the caller's session; one row is
                // enough to make exist true.
                exist = session.QueryOver<ZestawienieJPKFA>().RowCount() > 0;
            }
            catch(Exception ex)
            {
                ret.Success = false;
                ret.Message = Teksty.Bledy.JPKFA.ErrorCheckingIfExist;
                ret.Details = ex.ErrorInfo();
            }

            return ret;
        }

        #region CheckIfEntityExist
        /// <summary>
        /// Sprawdza czy zestawienie jest obecne w bazie danych
        /// </summary>
        /// <param name="idZestawienieJPKFA">Id zestawienia JPK_FA do sprawdzenia</param>
        /// <returns><see cref="Status"/> - Zwraca <see cref="Status.Success"/> = true w przypadku powodzenia</returns>
        public static Status CheckIfEntityExist(int idZestawienieJPKFA)
        {
            // Starts as a failure, so Success is true only when the statement was found.
            var ret = new Status(false);
            try
            {
                using(var session = NHibernateSessionManager.Instance.GetSession())
                {
                    using(session.BeginTransaction())
                    {
                        var zestawienie = ZestawienieJPKFA.ZestawieniePobierz(idZestawienieJPKFA, session);

                        if(zestawienie != null)
                        {
                            ret.Success = true;
                        }
                        else
                        {
                            ret.Message = $"Zestawienie JPK_FA o id {idZestawienieJPKFA} nie zostało znalezione.";
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // On an exception only its message is kept, with no details.
                ret.Success = false;
                ret.Message = ex.Message;
            }

            return ret;
        }
        #endregion
    }
}
