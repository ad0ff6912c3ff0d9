/*
 * Loads contractor records for the account status verification. It calls
 * KontrahentHelper.GetSubjectList and returns the list with its Status, converting exceptions into
 * a failed Status.
 */
using System;
using System.Collections.Generic;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using CheckingVatStatus.FlatFileVerification.Entities;
using CheckingVatStatus.FlatFileVerification.Interfaces;
using CheckingVatStatus.FlatFileVerification.Messages;
using ExceptionExtensionProject;
using StatusOperacji;

namespace CheckingVatStatus.FlatFileVerification.DataProviders
{
    public class SubjectDataProvider : ISubjectDataProvider
    {
        public SubjectsListProviderResult GetSubjectsThatCanHaveAccountStatusUpdated()
        {
            // Stays null if the helper throws before setting it, so a failed result can carry a
            // null Subjects list.
            List<Kontrahent> subjects = null;
            var status = new Status();

            try
            {
                // No filter argument is passed; the list returned is exactly what GetSubjectList
                // yields.
                status = KontrahentHelper.GetSubjectList(out subjects);
            }
            catch (Exception exception)
            {
                status.Success = false;
                status.Message = SubjectsMessages.GettingSubjectsError;
                status.Details = exception.ErrorInfo();
            }

            return new SubjectsListProviderResult(status, subjects);
        }
    }
}
