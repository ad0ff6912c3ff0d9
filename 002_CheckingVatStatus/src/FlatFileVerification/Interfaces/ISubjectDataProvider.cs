/*
 * Contract that supplies the list of subjects whose account status can be updated.
 */
using CheckingVatStatus.FlatFileVerification.Entities;

namespace CheckingVatStatus.FlatFileVerification.Interfaces
{
    public interface ISubjectDataProvider
    {
        SubjectsListProviderResult GetSubjectsThatCanHaveAccountStatusUpdated();
    }
}
