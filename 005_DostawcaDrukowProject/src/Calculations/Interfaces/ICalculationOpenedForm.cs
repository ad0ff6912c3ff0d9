/*
 * Declares the calculation layer's view of one opened form. It covers the form's Guid and Druk
 * object, recalculation, generating an attachment through an ICalculationsFormsProvider, and
 * reading financial-statement additional-information entries and their files.
 */
using System;
using System.Collections.Generic;
using DrukProject;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using DrukProject.Entities.Package;
using DrukProject.Interfejsy;
using StatusOperacji;

namespace DostawcaDrukowProject.Calculations.Interfaces
{
    public interface ICalculationOpenedForm
    {
        Guid IdentyfikatorDruku { get; }

        Druk Druk { get; }

        /// <summary>
        /// The result is typed as object, so the caller must know the concrete type, and the
        /// outcome is reported only through the out Status.
        /// </summary>
        object DeklaracjaGenerujZalacznik(ICalculationsFormsProvider formsProvider, out Status status);

        Status ObliczeniaPrzelicz();

        IEnumerable<AdditionalInformationEntry> GetFinancialStatementAdditionalInfoEntries();

        byte[] GetFinancialStatementAdditionalInfoFileAsByteArray(PackageFile packageFile);

        string GetPathToTheFinancialStatementAdditionalInformationFile(PackageFile packageFile);

        IGeneralFormsContainerElement GetGeneralFormsContainerElement();
    }
}
