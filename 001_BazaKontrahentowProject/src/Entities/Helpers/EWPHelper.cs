/*
 * Static helpers around NHibernate for EWP records: saving one, checking whether any exists
 * (optionally with an entry in a date range), listing them by a date filter, and checking one by
 * id. Saving and the id check open their own session and transaction. The existence check and
 * listing use a session passed in by the caller. The existence check and the POMIEDZY list case
 * both load every EWP and scan its rows in memory.
 */
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using NHibernate;
using NHibernate.Linq;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.Linq;
using ExceptionExtensionProject;

namespace BazaKontrahentowProject.Entities.Helpers
{
    public static class EWPHelper
    {
        /// <summary>
        /// Returns true only after the commit succeeds. Any exception shows an error window with
        /// its message and returns false. SaveOrUpdate also covers an EWP that is already stored.
        /// </summary>
        public static bool EWPNowe(EWP ewp)
        {
            bool result = false;
            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                using (ITransaction transaction = session.BeginTransaction())
                {
                    session.SaveOrUpdate(ewp);
                    transaction.Commit();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                ErrorWindow.Show("Błąd podczas zapisu informacji w bazie danych", ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Sets exist to true when any row of any EWP has DataWpisu inside the filter's range. With
        /// a null filter, it is true when the table has at least one EWP. A failure leaves Success
        /// false with a message and details.
        /// </summary>
        public static Status CheckIfEWPExist(ISession session, EWPFiltr ewpFiltr, out bool exist)
        {
            Status result = new Status(true);
            exist = false;

            try
            {
                if (ewpFiltr != null)
                {
                    var ewpList = Lista(session, null);
                    foreach (var ewp in ewpList)
                    {
                        foreach (var wiersz in ewp.EWPWiersze)
                        {
                            // Adding one day and subtracting one tick turns a DateEnd at midnight
                            // into the last tick of that day. Entries made later that day still
                            // fall inside the range.
                            if (wiersz.DataWpisu.Value >= ewpFiltr.DateStart
                                && wiersz.DataWpisu.Value <= ewpFiltr.DateEnd.Value.AddDays(1).AddTicks(-1))
                            {
                                exist = true;
                                // The first match ends both loops; the outer check below stops the
                                // scan over the remaining EWPs.
                                break;
                            }
                        }

                        if (exist == true)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // RowCount runs a count query in the database rather than loading the
                    // entities.
                    exist = session.QueryOver<EWP>().RowCount() > 0;
                }
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.Message = Teksty.Bledy.EWP.ErrorCheckingIfExist;
                result.Details = ex.ErrorInfo();
            }

            return result;
        }



        /// <summary>
        /// Metoda zwraca listę właztów w zależności od ustawień filtra jeżeli jest filtr włączony. Jeżeli nie, to zostaje zwrócona cała lista dostępnego EWP.
        /// </summary>
        public static IEnumerable<EWP> Lista(ISession session, EWPFiltr ewpFiltr)
        {
            // The filter applies only when it is non-null and switched on. Otherwise, and for any
            // kind not handled in the switch, the full list below is returned.
            if (ewpFiltr != null && ewpFiltr.DataFiltrWlaczony == true)
            {
                switch (ewpFiltr.DataRodzajFiltra)
                {
                    case DataRodzajFiltra.POMIEDZY:
                        List<EWP> ewpL = new List<EWP>();
                        // The recursive call with a null filter loads every EWP.
                        var lista = Lista(session, null);
                        foreach (var ewp in lista)
                        {
                            foreach (var wiersz in ewp.EWPWiersze)
                            {
                                if (wiersz.DataWpisu.Value >= ewpFiltr.DateStart
                                    && wiersz.DataWpisu.Value <= ewpFiltr.DateEnd.Value.AddDays(1).AddTicks(-1))
                                {
                                    ewpL.Add(ewp);
                                    // Stopping after the first matching row adds each EWP at most
                                    // once, even when several of its rows fall in range.
                                    break;
                                }
                            }
                        }
                        return ewpL;
                    case DataRodzajFiltra.OBECNY_MIESIAC:
                        // The query is built lazily against the session, so it must be enumerated
                        // while the session is open. && binds tighter than ||, so an EWP matches
                        // when either DataOd or DataDo falls in the current year and month.
                        return from ewp in session.Query<EWP>()
                               where ewp.DataOd.Value.Date.Year == DateTime.Now.Year &&
                               ewp.DataOd.Value.Date.Month == DateTime.Now.Month ||
                               ewp.DataDo.Value.Date.Year == DateTime.Now.Year &&
                               ewp.DataDo.Value.Date.Month == DateTime.Now.Month
                               select ewp;
                    case DataRodzajFiltra.OBECNY_ROK:
                        return from ewp in session.Query<EWP>()
                               where ewp.DataOd.Value.Date.Year == DateTime.Now.Year ||
                               ewp.DataDo.Value.Date.Year == DateTime.Now.Year
                               select ewp;
                    default:
                        break;
                }
            }
            return session.QueryOver<EWP>().List<EWP>();
        }

        /// <summary>
        /// The Status starts as unsuccessful and becomes successful only when EWPPobierz returns an
        /// EWP. A missing id gets a message naming it, and an exception replaces the message with
        /// its own.
        /// </summary>
        public static Status CheckIfEntityExist(int idEWP)
        {
            Status status = new Status(false);
            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                using (ITransaction transaction = session.BeginTransaction())
                {
                    EWP ewp = EWP.EWPPobierz(idEWP, session);
                    if (ewp != null)
                    {
                        status.Success = true;
                    }
                    else
                    {
                        status.Message = String.Format("Dokument EWP o id {0} nie został znaleziony.", idEWP);
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = ex.Message;
            }

            return status;
        }
    }
}
