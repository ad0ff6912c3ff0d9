using BazaKontrahentowProject.Entities.Messages;
using ExceptionExtensionProject;
using NHibernate;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BazaKontrahentowProject.Entities.Helpers
{
    /// <summary>
    /// Klasa zawierająca metody rozszerzjące klasę Kontrahent
    /// </summary>
    public static class KontrahentHelper
    {
        /// <summary>
        /// A contractor without contacts gets one made from its own name, to be saved with it.
        /// </summary>
        public static void AddDefaultContacts(Kontrahent kontrahent, ISession session)
        {
            if (kontrahent.Kontakty.Any(x => !x.IsDeleted))
                return;
            var kontakt = new Kontakt();
            kontakt.CopyData(kontrahent);
            kontrahent.Kontakty.Add(kontakt);
        }

        /// <summary>
        /// Metoda pobiera listę wszystkich podmiotów, które mogą mieć sprawdzony status konta
        /// </summary>
        /// <param name="subjects">lista podmiotów</param>
        /// <returns>informacja o wykonaniu operacji: true - operacja powiodła się, false - operacja zakończona niepowiedzeniem</returns>
        public static Status GetSubjectList(out List<Kontrahent> subjects)
        {
            // The list stays null if the query fails, so callers must check the status before
            // using it.
            subjects = null;
            var response = new Status(true);

            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    // ToList runs inside the using block because the session is closed afterwards.
                    subjects = Kontrahent.ListSubjectsThatCanHaveAccountChecked(session).ToList();
                }
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.Message = SubjectMessages.ErrorGettingData;
                // Every counting method in this class reports the same generic message and keeps
                // only the exception message as details.
                response.Details = exc.Message;
            }

            return response;
        }

        /// <summary>
        /// Metoda zlicza wszystkie podmioty
        /// </summary>
        /// <param name="subjectsNumber">informacja o liczbie podmiotów</param>
        /// <returns>informacja o wykonaniu operacji</returns>
        public static Status CountAllSubjects(out int subjectsNumber)
        {
            // The count stays zero on failure, which cannot be told apart from a real zero without
            // checking the status.
            subjectsNumber = 0;
            var response = new Status(true);

            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    subjectsNumber = Kontrahent.CountAll(session);
                }
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.Message = SubjectMessages.ErrorGettingData;
                response.Details = exc.Message;
            }

            return response;
        }

        /// <summary>
        /// Metoda zlicza podmioty, których status konta nie musi być uaktualniany
        /// </summary>
        /// <param name="dateToCompare">data porównywana z datą uaktualnienia statusu konta</param>
        /// <param name="subjectsNumber">informacja o liczbie podmiotów</param>
        /// <returns>informacja o wykonaniu operacji</returns>
        public static Status CountSubjectsThatAccountStatusDontNeedToBeUpdated(DateTime dateToCompare, out int subjectsNumber)
        {
            subjectsNumber = 0;
            var response = new Status(true);

            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    // The date is shifted to one second before midnight before the comparison is
                    // made.
                    subjectsNumber = KontrahentStatusKonta.CountAccountStatusDontNeedToBeUpdated(ConvertDateToEndOfLastDay(dateToCompare), session);
                }
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.Message = SubjectMessages.ErrorGettingData;
                response.Details = exc.Message;
            }

            return response;
        }


        /// <summary>
        /// Metoda zlicza podmioty, dla których sprwdzono status konta i jest on prawidłowy
        /// </summary>
        /// <param name="subjectsNumber">informacja o liczbie podmiotów</param>
        /// <returns>informacja o wykonaniu operacji</returns>
        public static Status CountSubjectsThatAccountStatusWasVerifiedPositive(out int subjectsNumber)
        {
            subjectsNumber = 0;
            var response = new Status(true);

            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    subjectsNumber = KontrahentStatusKonta.CountAccountStatusVerifiedPostive(session);
                }
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.Message = SubjectMessages.ErrorGettingData;
                response.Details = exc.Message;
            }

            return response;
        }

        /// <summary>
        /// Metoda zlicza podmioty, dla których sprwdzono status konta i jest on nieprawidłowy
        /// </summary>
        /// <param name="subjectsNumber">informacja o liczbie podmiotów</param>
        /// <returns>informacja o wykonaniu operacji</returns>
        public static Status CountSubjectsThatAccountStatusWasVerifiedNegative(out int subjectsNumber)
        {
            subjectsNumber = 0;
            var response = new Status(true);

            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    subjectsNumber = KontrahentStatusKonta.CountAccountStatusVerifiedNegative(session);
                }
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.Message = SubjectMessages.ErrorGettingData;
                response.Details = exc.Message;
            }

            return response;
        }

        /// <summary>
        /// Metoda ustawia godzinę daty jako ostatnią sekundę poprzedniego dnia
        /// </summary>
        /// <param name="date">data do przekonwertowania</param>
        /// <returns>przekonwertowana data z godziną jako ostatnia sekunda poprzedniego dnia</returns>
        private static DateTime ConvertDateToEndOfLastDay(DateTime date)
        {
            // Subtracting and then adding a day cancel out, so 12 June 14:30 becomes 11 June
            // 23:59:59.
            DateTime result = date.Date;
            result = result.AddDays(-1);
            result = result.AddDays(1);
            result = result.AddSeconds(-1);
            return result;
        }

        /// <summary>
        /// Metoda zlicza podmioty, zablokowane dla sprwadzenia statusu konta
        /// </summary>
        /// <param name="subjectsNumber">liczba podmiotów zablokowanych</param>
        /// <returns>informacja o wykonaniu operacji</returns>
        public static Status CountSubjectsThatCantHaveAccountChecked(out int subjectsNumber)
        {
            subjectsNumber = 0;
            var response = new Status(true);

            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    subjectsNumber = Kontrahent.CountSubjectsThatCantHaveAccountChecked(session);
                }
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.Message = SubjectMessages.ErrorGettingData;
                response.Details = exc.Message;
            }

            return response;
        }
    }
}
