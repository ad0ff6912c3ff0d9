/*
 * Stores, queries and deletes Faktura records through NHibernate sessions. FakturaNowa,
 * FakturaUsun, the NIP-based existence check and CheckIfEntityExist each open and dispose their
 * own session. None of them throws. Save and delete report failure as false after showing it in
 * ErrorWindow, and the two checks report it in a failed StatusOperacji.Status. The filter-based
 * existence check and Lista instead run criteria or LINQ queries on a session the caller owns.
 * Both widen a date range to the last tick of DateEnd. When JPK_FA is being generated, both match
 * an invoice without a payment date by its issue date instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BazaKontrahentowProject.Interfaces;
using ExceptionExtensionProject;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;

namespace BazaKontrahentowProject.Entities.Helpers
{
    /// <summary>
    /// Klasa pomocnicza Faktura. Odpowiedzialna za operacji na obiektach typu <see cref="Faktura"/> z bazy danych.
    /// </summary>
    public static class FakturaHelper
    {
        /// <summary>
        /// Dodawanie lub aktualizowanie <see cref="Faktura"/> w bazie danych.
        /// </summary>
        /// <param name="faktura"><see cref="Faktura"/> do wprowadzenia.</param>
        /// <returns>Wartość mówiące czy operacja zakończyła się poprawnie.</returns>
        public static bool FakturaNowa(Faktura faktura)
        {
            // Becomes true only after Commit returns, so a failure at any earlier point leaves it
            // false.
            bool maSukces = false;

            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        // SaveOrUpdate lets one method serve both new invoices and edits of
                        // invoices already stored.
                        session.SaveOrUpdate(faktura);
                        transaction.Commit();
                        maSukces = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, a failed Commit included, is shown to the user with the exception
                // message and reaches the caller only as false.
                ErrorWindow.Show("Błąd podczas zapisu informacji w bazie danych", ex.Message);
                maSukces = false;
            }

            return maSukces;
        }

        /// <summary>
        /// Sprawdza czy faktryka istnieje w bazie danych.
        /// </summary>
        /// <param name="nip">NIP.</param>
        /// <param name="nrFaktury">Numer faktury w systemie.</param>
        /// <param name="wersjaDokumentu">Data w formacie rrrr-MM-dd w systemie, mówi o wersji obowiązującego druku, poprzez podanie roku, miesiąca i dnia, w którym obowiązywała poprzednia postać tego druku.
        /// Dla formularza stosownego do wzoru sprzed 25 stycznia 2019 r. na (...) FA (1)".
        /// </param>
        /// <param name="exist">Wartość mówiące czy istnieje faktura o podanych parametrach.</param>
        /// <returns>Wartość mówiące czy operacja zakończyła się pomyślnie.</returns>
        public static StatusOperacji.Status CheckIfInvoiceExist(string nip, string nrFaktury, string wersjaDokumentu, out bool exist)
        {
            // Status starts as success and exist as false. Exist keeps false when the query
            // throws, so callers must check the status before trusting it.
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            exist = false;

            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                {
                    // All three restrictions sit on one criteria and are ANDed. A row matches only
                    // when NrVATUEPodatnika, NrFaktury and FaWersjaJpkFa all equal the arguments.
                    var criteria = session.CreateCriteria(typeof(Faktura));
                    criteria.Add(Restrictions.Eq("NrVATUEPodatnika", nip));
                    criteria.Add(Restrictions.Eq("NrFaktury", nrFaktury));
                    criteria.Add(Restrictions.Eq("FaWersjaJpkFa", wersjaDokumentu));

                    // Only existence matters, so at most one row is fetched.
                    var tmp = criteria.SetMaxResults(1).List<Faktura>();

                    if (tmp != null)
                    {
                        // An empty list gives false and a single row gives true.
                        exist = tmp.Any();
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the status carries the fixed error text and the details from
                // ErrorInfo, and exist stays false.
                status.Success = false;
                status.Message = Teksty.Bledy.Faktura.ErrorCheckingIfExist;
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Sprawdza czy istnieją obiekty typu <see cref="Faktura"/> spełniające podany kryterium fitrowania.
        /// </summary>
        /// <param name="session">Obiekt posiadający informację dotyczące bieżącego połączenia z bazą danych.</param>
        /// <param name="fakturaFiltr">Kryterium filtrowania.</param>
        /// <param name="generatingJPKFA">Parametr mówiący czy generowany jest plik JPK_FA.</param>
        /// <param name="exist">Wartość mówiące czy dokument istnieje w bazie danych.</param>
        /// <returns>Wartość mówiące czy operacja zakończyła się pomyślnie.</returns>
        public static StatusOperacji.Status CheckIfInvoiceExist(ISession session, FakturaFiltr fakturaFiltr, bool generatingJPKFA, out bool exist)
        {
            // Unlike the overload above, this one works on a session the caller owns and does not
            // dispose it.
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            exist = false;

            try
            {
                // Each enabled flag adds one restriction, and criteria.Add joins them with AND. A
                // null filter skips all of them and counts every Faktura row instead.
                if (fakturaFiltr != null)
                {
                    var criteria = session.CreateCriteria(typeof(Faktura));

                    // Compares FaWaluta with the string form of Waluta, so the stored text must
                    // match that form exactly.
                    if (fakturaFiltr.WalutaFiltrWlaczony)
                    {
                        criteria.Add(Restrictions.Eq("FaWaluta", fakturaFiltr.Waluta.ToString()));
                    }

                    #region DataFitr

                    // The issue-date range takes precedence: when DataFiltrWlaczony is set,
                    // DataSprzedazyFiltrWlaczony is ignored.
                    if (fakturaFiltr.DataFiltrWlaczony)
                    {
                        // DateEnd must have a value, otherwise .Value throws and the catch below
                        // reports failure. Adding a day and removing a tick turns a midnight
                        // DateEnd into 23:59:59.9999999 of that day. Because Between is inclusive,
                        // invoices issued at any time on the end day still match.
                        criteria.Add(Restrictions.Between("DataWystawienia", fakturaFiltr.DateStart, fakturaFiltr.DateEnd.Value.AddDays(1).AddTicks(-1)));
                    }
                    else if (fakturaFiltr.DataSprzedazyFiltrWlaczony)
                    {
                        // Outside JPK_FA generation only DataOtrzymaniaZaplaty is checked, so
                        // invoices without a payment date never match.
                        if (!generatingJPKFA)
                        {
                            criteria.Add(Restrictions.Between("DataOtrzymaniaZaplaty", fakturaFiltr.DateStart, fakturaFiltr.DateEnd.Value.AddDays(1).AddTicks(-1)));
                        }
                        else
                        {
                            // For JPK_FA an invoice is judged by its payment date when it has one
                            // and by its issue date otherwise. The IsNotNull and IsNull halves
                            // make the two branches exclusive.
                            var validDate = Restrictions.And(Restrictions.IsNotNull("DataOtrzymaniaZaplaty"), Restrictions.Between("DataOtrzymaniaZaplaty", fakturaFiltr.DateStart, fakturaFiltr.DateEnd.Value.AddDays(1).AddTicks(-1)));
                            var validDate2 = Restrictions.And(Restrictions.IsNull("DataOtrzymaniaZaplaty"), Restrictions.Between("DataWystawienia", fakturaFiltr.DateStart, fakturaFiltr.DateEnd.Value.AddDays(1).AddTicks(-1)));
                            var disjunction = Restrictions.Disjunction();
                            // The disjunction ORs the two branches, and the OR as a whole is then
                            // ANDed with the other restrictions.
                            disjunction.Add(validDate).Add(validDate2);
                            criteria.Add(disjunction);
                        }
                    }

                    #endregion DataFitr

                    if (fakturaFiltr.NrIdentyfikacyjnyPodatnikaFiltrWlaczony)
                    {
                        criteria.Add(Restrictions.Eq("NrVATUEPodatnika", fakturaFiltr.NrIdentyfikacyjnyPodatnika));
                    }

                    if (fakturaFiltr.NrIdentyfikacyjnyNabywcyFiltrWlaczony)
                    {
                        criteria.Add(Restrictions.Eq("NrVATUENabywcy", fakturaFiltr.NrIdentyfikacyjnyNabywcy));
                    }

                    var tmp = criteria.SetMaxResults(1).List<Faktura>();

                    if (tmp != null)
                    {
                        exist = tmp.Any();
                    }
                }
                else
                {
                    // Without a filter, existence means the table has any rows at all. RowCount
                    // runs a count query rather than loading entities.
                    exist = session.QueryOver<Faktura>().RowCount() > 0;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing DateEnd, turns the status into a failure with
                // the same message as the overload above.
                status.Success = false;
                status.Message = Teksty.Bledy.Faktura.ErrorCheckingIfExist;
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Zwraca listę obiektów typu <see cref="Faktura"/> z bazy danych.
        /// </summary>
        /// <param name="session">Obiekt posiadający informację dotyczące bieżącego połączenia z bazą danych.</param>
        /// <param name="fakturaFiltr">Kryterium filtrowania.</param>
        /// <param name="generatingJPKFA">Parametr mówiący czy generowany jest plik JPK_FA.</param>
        /// <returns>Lista obiektów</returns>
        public static IEnumerable<Faktura> Lista(ISession session, bool generatingJPKFA, FakturaFiltr fakturaFiltr)
        {
            // A null filter, both date flags off, or a DataRodzajFiltra value not listed in the
            // switch all fall through to the unfiltered list at the end.
            if (fakturaFiltr != null)
            {
                if (fakturaFiltr.DataFiltrWlaczony || fakturaFiltr.DataSprzedazyFiltrWlaczony)
                {
                    // Only POMIEDZY looks at which date flag is set. Every other mode filters on
                    // DataWystawienia whichever flag enabled it.
                    switch (fakturaFiltr.DataRodzajFiltra)
                    {
                        case DataRodzajFiltra.POMIEDZY:
                        {
                            var criteria = session.CreateCriteria<Faktura>();

                            #region DataFilter

                            // Same precedence and JPK_FA fallback as in CheckIfInvoiceExist. Here
                            // nothing is caught, so a missing DateEnd throws to the caller.
                            if (fakturaFiltr.DataFiltrWlaczony)
                            {
                                criteria.Add(Restrictions.Between("DataWystawienia", fakturaFiltr.DateStart, fakturaFiltr.DateEnd.Value.AddDays(1).AddTicks(-1)));
                            }
                            else if (fakturaFiltr.DataSprzedazyFiltrWlaczony)
                            {
                                if (!generatingJPKFA)
                                {
                                    criteria.Add(Restrictions.Between("DataOtrzymaniaZaplaty", fakturaFiltr.DateStart, fakturaFiltr.DateEnd.Value.AddDays(1).AddTicks(-1)));
                                }
                                else
                                {
                                    var validDate = Restrictions.And(Restrictions.IsNotNull("DataOtrzymaniaZaplaty"), Restrictions.Between("DataOtrzymaniaZaplaty", fakturaFiltr.DateStart, fakturaFiltr.DateEnd.Value.AddDays(1).AddTicks(-1)));
                                    var validDate2 = Restrictions.And(Restrictions.IsNull("DataOtrzymaniaZaplaty"), Restrictions.Between("DataWystawienia", fakturaFiltr.DateStart, fakturaFiltr.DateEnd.Value.AddDays(1).AddTicks(-1)));
                                    var disjunction = Restrictions.Disjunction();
                                    disjunction.Add(validDate).Add(validDate2);
                                    criteria.Add(disjunction);
                                }
                            }

                            #endregion DataFilter

                            // criteria.List runs the query now and returns loaded objects. The
                            // LINQ branches below return deferred queries that run only when
                            // enumerated, so the session must still be open then.
                            return criteria.List<Faktura>();
                        }

                        case DataRodzajFiltra.ROWNA_SIE:
                            // Matches invoices issued on the calendar day of DateStart at any time
                            // of day. DateStart must have a value.
                            return session.Query<Faktura>().Where(faktura => faktura.DataWystawienia.Value.Date == fakturaFiltr.DateStart.Value.Date);

                        case DataRodzajFiltra.OBECNY_MIESIAC:
                            // Matches invoices whose issue year and month equal those of the
                            // current local date.
                            return session.Query<Faktura>().Where(faktura => faktura.DataWystawienia.Value.Date.Year == DateTime.Now.Year && faktura.DataWystawienia.Value.Date.Month == DateTime.Now.Month);

                        case DataRodzajFiltra.POPRZEDNI_MIESIAC:
                            // On the 15th of a month, Day - 1 is 14, so going back 14 days gives
                            // the 1st at midnight. One tick earlier is the last moment of the
                            // previous month, and one month before the 1st is the previous month's
                            // first day.
                            var now = DateTime.Today;
                            var firstDayOfCurrentMonth = now.AddDays(-(DateTime.Today.Day - 1));
                            var lastDayOfLastMonth = firstDayOfCurrentMonth.AddTicks(-1);
                            var firstDayOfLastMonth = firstDayOfCurrentMonth.AddMonths(-1);
                            // The lower bound compares the date part with the previous month's
                            // first day. The upper bound compares the full timestamp with that
                            // month's last tick, so the whole previous month is included.
                            return session.Query<Faktura>().Where(faktura => faktura.DataWystawienia.Value.Date >= firstDayOfLastMonth && faktura.DataWystawienia <= lastDayOfLastMonth);

                        case DataRodzajFiltra.OBECNY_ROK:
                            return session.Query<Faktura>().Where(faktura => faktura.DataWystawienia.Value.Date.Year == DateTime.Now.Year);
                    }
                }
            }

            // Loads every Faktura without any restriction.
            return session.QueryOver<Faktura>().List<Faktura>();
        }

        /// <summary>
        /// Usuwanie <see cref="Faktura"/> z bazy danych.
        /// </summary>
        /// <param name="faktura"><see cref="Faktura"/> do usunięcia.</param>
        /// <returns>Wartość mówiące czy operacja zakończyła się poprawnie.</returns>
        public static bool FakturaUsun(IFaktura faktura)
        {
            bool maSukces = false;

            // f keeps this new, unsaved instance unless a positive Id triggers the lookup below.
            Faktura f = new Faktura();

            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        // A null argument or an Id of zero or less skips the lookup.
                        if (faktura != null && faktura.Id > 0)
                        {
                            f = Faktura.FakturaPobierz(faktura.Id, session);
                        }

                        // A null result from FakturaPobierz takes the else branch: nothing is
                        // deleted and the user sees an error.
                        if (f != null)
                        {
                            // The copy loaded in this session is deleted; the object passed in
                            // (possibly a proxy) is not part of this session.
                            session.Delete(f);
                            // The deletion becomes permanent only here. If Commit throws, the
                            // catch reports it and maSukces stays false.
                            transaction.Commit();
                            maSukces = true;
                        }
                        else
                        {
                            maSukces = false;
                            ErrorWindow.Show("Błąd. Usuwanie faktury zosało zokończone niepowodzeniem ", Texts.Dokument.ErrorEmptyDocument);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the lookup, Delete or Commit land here and are shown with the
                // exception message.
                ErrorWindow.Show("Błąd podczas usuwania informacji z bazy danych", ex.Message);
                maSukces = false;
            }

            return maSukces;
        }

        /// <summary>
        /// Sprawdza czy obiekt istnieje w bazie danych.
        /// </summary>
        /// <param name="idFaktura">Id faktury.</param>
        /// <returns>Informacja mówiąca czy operacja zakończyła się sukcesem oraz informacja zawierająca treść błędu, jeżeli operacja zakończyłła się niepowodzeniem.</returns>
        public static StatusOperacji.Status CheckIfEntityExist(int idFaktura)
        {
            // Status starts as failure and becomes success only when the lookup returns an object.
            StatusOperacji.Status status = new StatusOperacji.Status(false);

            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        // Looks the invoice up by id in a fresh session. Nothing is written.
                        var v = Faktura.FakturaPobierz(idFaktura, session);
                        if (v != null)
                        {
                            status.Success = true;
                        }
                        else
                        {
                            // The message includes the id that was not found, so callers can show
                            // it as is.
                            status.Message = $"Faktura o id {idFaktura} nie został znaleziony.";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this one puts the raw exception text in Message and
                // leaves Details unset.
                status.Success = false;
                status.Message = ex.Message;
            }

            return status;
        }
    }
}
