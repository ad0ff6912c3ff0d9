/*
 * Contract for counting subjects by account-status category, returning each count wrapped in a
 * SubjectsCountProviderResult.
 */
using CheckingVatStatus.FlatFileVerification.Entities;
using System;

namespace CheckingVatStatus.FlatFileVerification.Interfaces
{
    public interface ISubjectCountDataProvider
    {
        SubjectsCountProviderResult CountAllSubjects();

        SubjectsCountProviderResult CountSubjectsThatCantBeChecked();

        /// <summary>
        /// Takes the date that each subject's status is compared against to decide whether it needs
        /// updating.
        /// </summary>
        SubjectsCountProviderResult CountSubjectsThatAccountStatusDontNeedToBeUpdated(DateTime dateToCompare);

        SubjectsCountProviderResult CountSubjectsThatAccountStatusWasVerifiedPositive();

        SubjectsCountProviderResult CountSubjectsThatAccountStatusWasVerifiedNegative();
    }
}
