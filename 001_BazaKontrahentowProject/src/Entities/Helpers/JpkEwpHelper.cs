/*
 * Saves, edits, counts and lists JPK_EWP summaries through NHibernate, reporting every outcome of
 * save and edit as a StatusOperacji.Status instead of throwing. JPK_EWPNowe and ZestawienieEdycja
 * open and dispose their own session and transaction. CheckIfJPKEWPExist and Lista use a session
 * the caller owns. Lista filters on DataWytworzeniaJPK with the same date modes and bounds as the
 * invoice list. ZestawienieEdycja reloads the stored summary by Id, copies every field onto it and
 * commits, giving an optimistic-concurrency conflict its own message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExceptionExtensionProject;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using NHibernate.Linq;

namespace BazaKontrahentowProject.Entities.Helpers
{
    /// <summary>
    /// Klasa pomocnicza zestawienia JPK EWP. Odpowiedzialna za operacji na obiektach typu <see cref="JPK_EWP"/> z bazy danych.
    /// </summary>
    public static class JpkEwpHelper
    {
        /// <summary>
        /// Dodawanie lub aktualizowanie <see cref="JPK_EWP"/> w bazie danych.
        /// </summary>
        /// <param name="jpk_ewp"><see cref="JPK_EWP"/> do wprowadzenia.</param>
        /// <returns>Wartość mówiące czy operacja zakończyła się poprawnie.</returns>
        public static StatusOperacji.Status JPK_EWPNowe(JPK_EWP jpk_ewp)
        {
            // Status starts as success and is switched to failure only in the catch.
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        // SaveOrUpdate covers both a new summary and one already stored.
                        session.SaveOrUpdate(jpk_ewp);
                        transaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, a failed Commit included, becomes a failed status with a fixed
                // message and the exception details.
                status.Success = false;
                status.Message = "Błąd podczas zapisu informacji w bazie danych.";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Sprawdza czy istnieją obiekty typu <see cref="JPK_EWP"/> spełniające podany kryterium fitrowania.
        /// </summary>
        ///  <param name="session">Obiekt posiadający informację dotyczące bieżącego połączenia z bazą danych.</param>
        /// <param name="exist">Wartość mówiące czy istnieją wygenerowanie dokumnety JPK EWP.</param>
        /// <returns>Wartość mówiące czy operacja zakończyła się pomyślnie.</returns>
        public static StatusOperacji.Status CheckIfJPKEWPExist(NHibernate.ISession session, out bool exist)
        {
            // Exist stays false when the count fails, so callers must check the status first.
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            exist = false;

            try
            {
                // Counts every JPK_EWP row with no filter, so a single stored summary is enough to
                // make exist true.
                exist = session.QueryOver<JPK_EWP>().RowCount() > 0;
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = Teksty.Bledy.JPKFA.ErrorCheckingIfExist;
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Zwraca listę obiektów typu <see cref="JPK_EWP"/> z bazy danych.
        /// </summary>
        /// <param name="session">Obiekt posiadający informację dotyczące bieżącego połączenia z bazą danych.</param>
        /// <param name="zestawienieFiltr">Kryterium filtrowania.</param>
        /// <returns>Lista obiektów</returns>
        public static IEnumerable<JPK_EWP> Lista(NHibernate.ISession session, JPK_EWPFiltr zestawienieFiltr)
        {
            // Filtering happens only when the filter is present and its date flag is on.
            // Otherwise, or for a DataRodzajFiltra value not in the switch, all summaries are
            // returned.
            if (zestawienieFiltr != null && zestawienieFiltr.DataFiltrWlaczony)
            {
                switch (zestawienieFiltr.DataRodzajFiltra)
                {
                    case DataRodzajFiltra.POMIEDZY:
                        // DateEnd must have a value, and a midnight DateEnd is moved to the last
                        // tick of that day so the whole end day is inclusive. This branch returns
                        // loaded objects, while the LINQ branches return deferred queries that
                        // need the session open when enumerated.
                        return session.CreateCriteria(typeof(JPK_EWP)).Add(NHibernate.Criterion.Restrictions.Between("DataWytworzeniaJPK", zestawienieFiltr.DateStart, zestawienieFiltr.DateEnd.Value.AddDays(1).AddTicks(-1))).List<JPK_EWP>();
                    case DataRodzajFiltra.ROWNA_SIE:
                        // Matches summaries created on the calendar day of DateStart at any time
                        // of day. DateStart must have a value.
                        return session.Query<JPK_EWP>().Where(zestawienie => zestawienie.DataWytworzeniaJPK.Value.Date == zestawienieFiltr.DateStart.Value.Date);
                    case DataRodzajFiltra.OBECNY_MIESIAC:
                        // Matches the current local year and month.
                        return session.Query<JPK_EWP>().Where(zestawienie => zestawienie.DataWytworzeniaJPK.Value.Date.Year == DateTime.Now.Year && zestawienie.DataWytworzeniaJPK.Value.Date.Month == DateTime.Now.Month);

                    case DataRodzajFiltra.POPRZEDNI_MIESIAC:
                        // On the 15th, going back Day - 1 = 14 days gives the 1st of this month.
                        // One tick before that ends the previous month, and one month before the
                        // 1st starts it.
                        var now = DateTime.Today;
                        var firstDayOfCurrentMonth = now.AddDays(-(DateTime.Today.Day - 1));
                        var lastDayOfLastMonth = firstDayOfCurrentMonth.AddTicks(-1);
                        var firstDayOfLastMonth = firstDayOfCurrentMonth.AddMonths(-1);
                        // The date part must be at or after the previous month's first day, and
                        // the full timestamp at or before its last tick. This covers the whole
                        // previous month.
                        return session.Query<JPK_EWP>().Where(zestawienie => zestawienie.DataWytworzeniaJPK.Value.Date >= firstDayOfLastMonth && zestawienie.DataWytworzeniaJPK <= lastDayOfLastMonth);
                    case DataRodzajFiltra.OBECNY_ROK:
                        return session.Query<JPK_EWP>().Where(zestawienie => zestawienie.DataWytworzeniaJPK.Value.Date.Year == DateTime.Now.Year);
                }
            }

            // Unfiltered list of all summaries.
            return session.QueryOver<JPK_EWP>().List<JPK_EWP>();
        }

        /// <summary>
        /// Aktualizuje dane w bazie.
        /// </summary>
        /// <param name="zestawienieJPKEWP">Zestawienie.</param>
        /// <returns>Wynik operacji.</returns>
        public static StatusOperacji.Status ZestawienieEdycja(JPK_EWP zestawienieJPKEWP)
        {
            // Status starts as failure, and only a committed update sets Success.
            StatusOperacji.Status status = new StatusOperacji.Status(false);

            if (zestawienieJPKEWP != null)
            {
                try
                {
                    // When Id is zero or less, v keeps this new instance, so the field values are
                    // copied onto it rather than onto a stored summary.
                    JPK_EWP v = new JPK_EWP();
                    using (var session = NHibernateSessionManager.Instance.GetSession())
                    {
                        using (var transaction = session.BeginTransaction())
                        {
                            if (zestawienieJPKEWP.Id > 0)
                            {
                                // Loads the stored summary in this session so the copied values
                                // are applied to the loaded instance.
                                v = JPK_EWP.ZestawieniePobierz(zestawienieJPKEWP.Id, session);
                            }

                            // A null from ZestawieniePobierz leads to the else branch and a
                            // message asking for the summary to be generated again.
                            if (v != null)
                            {
                                // Every property is copied from the argument, so whatever it
                                // holds, null included, replaces the stored value.
                                v.KodFormularza = zestawienieJPKEWP.KodFormularza;
                                v.WariantFormularza = zestawienieJPKEWP.WariantFormularza;
                                v.CelZlozenia = zestawienieJPKEWP.CelZlozenia;
                                v.DataWytworzeniaJPK = zestawienieJPKEWP.DataWytworzeniaJPK;
                                v.DataOd = zestawienieJPKEWP.DataOd;
                                v.DataDo = zestawienieJPKEWP.DataDo;
                                v.DomyslnyKodWaluty = zestawienieJPKEWP.DomyslnyKodWaluty;
                                v.KodUrzedu = zestawienieJPKEWP.KodUrzedu;
                                v.NIP = zestawienieJPKEWP.NIP;
                                v.PelnaNazwa = zestawienieJPKEWP.PelnaNazwa;
                                v.Regon = zestawienieJPKEWP.Regon;
                                v.KodKraju = zestawienieJPKEWP.KodKraju;
                                v.Wojewodztwo = zestawienieJPKEWP.Wojewodztwo;
                                v.Powiat = zestawienieJPKEWP.Powiat;
                                v.Gmina = zestawienieJPKEWP.Gmina;
                                v.Ulica = zestawienieJPKEWP.Ulica;
                                v.NrDomu = zestawienieJPKEWP.NrDomu;
                                v.NrLokalu = zestawienieJPKEWP.NrLokalu;
                                v.Miejscowosc = zestawienieJPKEWP.Miejscowosc;
                                v.KodPocztowy = zestawienieJPKEWP.KodPocztowy;
                                v.Poczta = zestawienieJPKEWP.Poczta;
                                v.LiczbaWierszy = zestawienieJPKEWP.LiczbaWierszy;
                                v.SumaPrzychodow = zestawienieJPKEWP.SumaPrzychodow;
                                v.EWPLista = zestawienieJPKEWP.EWPLista;
                                v.EWPWierszLista = zestawienieJPKEWP.EWPWierszLista;
                                v.Wyslane = zestawienieJPKEWP.Wyslane;
                                session.SaveOrUpdate(v);
                                // Changes become permanent only on Commit. Any failure there is
                                // caught below, and Success stays false.
                                transaction.Commit();
                                status.Success = true;
                            }
                            else
                            {
                                status.Message = $"Zestawienie nie istnieje lub podczas pobierania informacji wystąpił błąd. Należy ponownie wygenerować zestawienie.";
                            }
                        }
                    }
                }
                catch (NHibernate.StaleObjectStateException nhex)
                {
                    // StaleObjectStateException is NHibernate's signal that the row changed or
                    // disappeared since it was loaded. It gets its own message about outdated
                    // data, and Success stays false.
                    status.Message = Teksty.Informacje.JPK.UsuwanieDanychNiekatualneDane;
                    status.Details = nhex.ErrorInfo();
                }
                catch (Exception ex)
                {
                    // Any other error gives a generic message, with the raw exception text as
                    // Details.
                    status.Message = $"Podczas zapisu informacji w bazie danych wystąpił błąd";
                    status.Details = ex.Message;
                }
            }
            else
            {
                // A null argument returns at once without opening a session.
                status.Message = "Zestawienie nie istnieje. Należy ponownie wygenerować zestawienie.";
            }

            return status;
        }
    }
}
