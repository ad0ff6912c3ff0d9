/*
 * Contract for the flat-file download step: FlatFileDownloading takes an optional date, and the
 * properties expose progress, readiness and location.
 */
using CheckingVatStatus.FlatFileVerification.Entities;
using System;

namespace CheckingVatStatus.FlatFileVerification.Interfaces
{
    public interface IDownloadFlatFileViewModel: IBaseViewModel
    {
        void FlatFileDownloading(DateTime? date);

        bool FlatFileIsReady { get; set; }

        bool PreparingFlatFileIsInProgress { get; set; }

        string FlatFileLocation { get; set; }
    }
}
