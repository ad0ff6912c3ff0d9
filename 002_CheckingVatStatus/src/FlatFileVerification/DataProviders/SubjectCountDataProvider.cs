/*
 * Supplies subject counts for the flat file verification, for use as totals and statistics. Each
 * method forwards to one KontrahentHelper counting call that fills an out count and returns a
 * Status. Each method wraps that Status and count in a SubjectsCountProviderResult. All five
 * methods turn exceptions into a failed Status instead of throwing, so callers must check
 * Status.Success before trusting SubjectsCount. There is no shared state between calls, and the
 * methods can be called in any order.
 */
using System;
using BazaKontrahentowProject.Entities.Helpers;
using CheckingVatStatus.FlatFileVerification.Entities;
using CheckingVatStatus.FlatFileVerification.Interfaces;
using CheckingVatStatus.FlatFileVerification.Messages;
using ExceptionExtensionProject;
using StatusOperacji;

namespace CheckingVatStatus.FlatFileVerification.DataProviders
{
    public class SubjectCountDataProvider : ISubjectCountDataProvider
    {
        public SubjectsCountProviderResult CountAllSubjects()
        {
            var subjectsCount = 0;
            // This Status is replaced by the helper's own Status on a normal return. It is used
            // only if the helper throws.
            var status = new Status();

            try
            {
                // The count comes back through the out parameter, and success or failure through
                // the returned Status.
                status = KontrahentHelper.CountAllSubjects(out subjectsCount);
            }
            catch (Exception exception)
            {
                // Marks failure with the shared subjects error message and the exception details.
                // The reported count is then whatever subjectsCount holds: 0, unless the helper
                // had already set it before throwing.
                status.Success = false;
                status.Message = SubjectsMessages.GettingSubjectsError;
                status.Details = exception.ErrorInfo();
            }

            return new SubjectsCountProviderResult(status, subjectsCount);
        }

        /// <summary>
        /// Counts subjects whose account status does not need updating relative to dateToCompare.
        /// The date is passed unchanged to KontrahentHelper, which applies the comparison.
        /// </summary>
        public SubjectsCountProviderResult CountSubjectsThatAccountStatusDontNeedToBeUpdated(DateTime dateToCompare)
        {
            var subjectsCount = 0;
            var status = new Status();

            try
            {
                status = KontrahentHelper.CountSubjectsThatAccountStatusDontNeedToBeUpdated(dateToCompare, out subjectsCount);
            }
            catch (Exception exception)
            {
                status.Success = false;
                status.Message = SubjectsMessages.GettingSubjectsError;
                status.Details = exception.ErrorInfo();
            }

            return new SubjectsCountProviderResult(status, subjectsCount);
        }

        /// <summary>
        /// Counts subjects whose account verification came out negative, using the same error
        /// wrapping as the other counts.
        /// </summary>
        public SubjectsCountProviderResult CountSubjectsThatAccountStatusWasVerifiedNegative()
        {
            var subjectsCount = 0;
            var status = new Status();

            try
            {
                status = KontrahentHelper.CountSubjectsThatAccountStatusWasVerifiedNegative(out subjectsCount);
            }
            catch (Exception exception)
            {
                status.Success = false;
                status.Message = SubjectsMessages.GettingSubjectsError;
                status.Details = exception.ErrorInfo();
            }

            return new SubjectsCountProviderResult(status, subjectsCount);
        }

        /// <summary>
        /// Counts subjects whose account verification came out positive, using the same error
        /// wrapping as the other counts.
        /// </summary>
        public SubjectsCountProviderResult CountSubjectsThatAccountStatusWasVerifiedPositive()
        {
            var subjectsCount = 0;
            var status = new Status();

            try
            {
                status = KontrahentHelper.CountSubjectsThatAccountStatusWasVerifiedPositive(out subjectsCount);
            }
            catch (Exception exception)
            {
                status.Success = false;
                status.Message = SubjectsMessages.GettingSubjectsError;
                status.Details = exception.ErrorInfo();
            }

            return new SubjectsCountProviderResult(status, subjectsCount);
        }

        public SubjectsCountProviderResult CountSubjectsThatCantBeChecked()
        {
            var subjectsCount = 0;
            var status = new Status();

            try
            {
                // This maps to KontrahentHelper.CountSubjectsThatCantHaveAccountChecked, whose
                // name differs from this method's name.
                status = KontrahentHelper.CountSubjectsThatCantHaveAccountChecked(out subjectsCount);
            }
            catch (Exception exception)
            {
                status.Success = false;
                status.Message = SubjectsMessages.GettingSubjectsError;
                status.Details = exception.ErrorInfo();
            }

            return new SubjectsCountProviderResult(status, subjectsCount);
        }
    }
}
