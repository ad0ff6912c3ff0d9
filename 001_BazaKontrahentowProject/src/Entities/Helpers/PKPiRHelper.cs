using System;
using System.Collections.Generic;
using System.Linq;
using ExceptionExtensionProject;
using NHibernate;
using NHibernate.Linq;
using StatusOperacji;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;

namespace BazaKontrahentowProject.Entities.Helpers
{
    public static class PKPiRHelper
    {
        /// <summary>
        /// Metoda zapisuje do bazy nową nową wersję PKPiR wygenerowaną moduly PKPiR.
        /// </summary>
        /// <param name="pkpir">zestawienie do zapisania</param>
        /// <returns>Informacje czy operacja zakończy się powodzeniem.</returns>
        public static bool PKPiRNowe(PKPiR pkpir)
        {
            // This method returns a plain bool and shows the error dialog itself, unlike the
            // helpers that return a Status.
            bool powNowyPKPiR = false;
            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    // transakcja
                    using (ITransaction transaction = session.BeginTransaction())
                    {
                        session.SaveOrUpdate(pkpir); // save
                        transaction.Commit(); // update the records in the DB with the session values
                        powNowyPKPiR = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Showing the dialog needs the WPF application and its main window to exist.
                ErrorWindow.Show("Błąd podczas zapisu informacji w bazie danych", ex.Message);
                powNowyPKPiR = false;
            }

            return powNowyPKPiR;
        }

        /// <summary>
        /// Metoda sprawdza, czy zostały zapisane dokumenty PKPiR w bazie danych dla wybranego okresu czasu
        /// </summary>
        /// <param name="session">sesja połączenia z bazą danych</param>
        /// <param name="pkpirFiltr">filtr z informacją o przedziale czasowym</param>
        /// <param name="exist">informacja czy istnieją dokumenty PKPiR</param>
        /// <returns>informacja o wykonaniu operacji</returns>
        public static Status CheckIfPKPiRExist(ISession session, PKPiRFiltr pkpirFiltr, out bool exist)
        {
            Status response = new Status(true);
            exist = false;

            try
            {
                if (pkpirFiltr != null) // jeśli wybrano filtr, zachowaj zasady filtra
                {
                    // All documents are loaded and their rows checked in memory, because the date
                    // belongs to the ledger rows, not to the document.
                    var listaPKPiR = PKPiRHelper.Lista(session, pkpirFiltr: null); // sprawdzenie wszystkich dokumentów PKPiR
                    foreach (PKPiR pkpir in listaPKPiR)
                    {
                        foreach (var wiersz in pkpir.PKPiRWiersze)
                        {
                            // The end bound is the last tick of DateEnd; DateEnd and every row
                            // date must have a value or Value throws.
                            if (wiersz.DataZdarzeniaGosp.Value >= pkpirFiltr.DateStart && wiersz.DataZdarzeniaGosp.Value <= pkpirFiltr.DateEnd.Value.AddDays(1).AddTicks(-1))
                            {
                                exist = true;
                                break;
                            }
                        }

                        // The inner break leaves only the row loop, so the outer loop needs its
                        // own break once a match is found.
                        if (exist)
                            break;
                    }
                }
                else // jeśli nie wybrano filtra, weź wszystkie dokumenty PKPiR
                {
                    exist = session.QueryOver<PKPiR>().RowCount() > 0; // sprawdzenie, czy istnieje dokument w bazie danych
                }
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.Message = Teksty.Bledy.PKPiR.ErrorCheckingIfExist;
                response.Details = ExceptionExtension.ErrorInfo(exc);
            }

            return response;
        }

        /// <summary>
        /// Success is true only when the document is found; a missing document gives a message
        /// rather than an exception.
        /// </summary>
        public static Status CheckIfEntityExist(int idFidPKPiR)
        {
            var response = new Status(false);
            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        var dokumentPKPiR = PKPiR.PKPiRPobierz(idFidPKPiR, session); // pobranie wybranego dokumentu PKPiR z bazy
                        if (
                          dokumentPKPiR !=
                          null) // jeśli w bazie danych istnieje dokument PKPiR
                        {
                            response.Success = true;
                        }
                        else
                        {
                            response.Message = string.Format("Dokument PKPiR o id {0} nie został znaleziony.", idFidPKPiR);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.Message = exc.Message;
            }

            return response;
        }

        /// <summary>
        /// Metoda zwraca listę zapisanych dokumentów PKPiR. 
        /// </summary>
        /// <param name="pkpirFiltr">filtr dokumentów PKPiR (jeśli null, zwraca wszystkie dokumenty)</param>
        /// <returns>Lista zapisanych dokumentów PKPiR</returns>
        public static IEnumerable<PKPiR> Lista(ISession session, PKPiRFiltr pkpirFiltr)
        {
            if (pkpirFiltr != null && pkpirFiltr.DataFiltrWlaczony == true)
            {
                switch (pkpirFiltr.DataRodzajFiltra)
                {
                    case DataRodzajFiltra.POMIEDZY:
                        var listaPKPiR = new List<PKPiR>();
                        // Calling itself with a null filter loads every document, which are then
                        // kept if any row falls within the range.
                        var wszystkiePkpiR = PKPiRHelper.Lista(session, pkpirFiltr: null); // pobranie wszystkich dokumentów pkpir z bazy danych
                        foreach (PKPiR pkpir in wszystkiePkpiR)
                        {
                            foreach (var wiersz in pkpir.PKPiRWiersze)
                            {
                                if (wiersz.DataZdarzeniaGosp.Value >= pkpirFiltr.DateStart && wiersz.DataZdarzeniaGosp.Value <= pkpirFiltr.DateEnd.Value.AddDays(1).AddTicks(-1))
                                {
                                    listaPKPiR.Add(pkpir);
                                    // The break stops after the first matching row so a document
                                    // is added at most once.
                                    break;
                                }
                            }
                        }

                        return listaPKPiR;
                    case DataRodzajFiltra.OBECNY_MIESIAC:
                        // A document matches if its start or end date falls in the current month
                        // and year.
                        return session.Query<PKPiR>().Where(pkpir => (pkpir.DataOd.Value.Date.Year == DateTime.Now.Year && pkpir.DataOd.Value.Date.Month == DateTime.Now.Month)
                                                                  || (pkpir.DataDo.Value.Date.Year == DateTime.Now.Year && pkpir.DataDo.Value.Date.Month == DateTime.Now.Month));
                    case DataRodzajFiltra.OBECNY_ROK:
                        // A document matches if its start or end date falls in the current year.
                        return session.Query<PKPiR>().Where(pkpir => pkpir.DataOd.Value.Date.Year == DateTime.Now.Year
                                                                  || pkpir.DataDo.Value.Date.Year == DateTime.Now.Year);
                    default:
                        break;
                }
            }

            return session.QueryOver<PKPiR>().List<PKPiR>();
        }
    }
}
