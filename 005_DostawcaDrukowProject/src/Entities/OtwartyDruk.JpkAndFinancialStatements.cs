/*
 * Exposes the JPK (FA, PKPiR, EWP) summary and document filling, the e-Deklaracje submission data,
 * the document data getters and the electronic financial statement XML builders of an opened form.
 * Most members first test CalculationsAreLoaded and then hand off to _kalkulacjeFormularza, so
 * calling them before the calculations are loaded gives a failed status, null or a default value
 * instead of an exception. The Fill methods report through StatusOperacji.Status, and the JPK ones
 * also return their result in an out parameter. The two XML builders create a provider in a
 * disposable isolated domain on each call and let the domain's Value object produce the XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Interfaces;
using BazaKontrahentowProject.Proxy;
using DostawcaDrukowProject.Calculations;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Interfaces;
using DrukProject;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using DrukProject.ElectronicFinancialStatements.Enums;
using DrukProject.ElectronicFinancialStatements.ExternalAdditionalFilesToAttach;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.Formulas;
using DrukProject.ElectronicFinancialStatements.SignaturesInformation;
using DrukProject.Entities.Package;
using DrukProject.Entities.PodsumowanieDokumentu;
using DrukProject.Interfejsy;
using ExceptionExtensionProject;
using KwotaZapisSlownyProject;
using NHibernate;

namespace DostawcaDrukowProject.Entities
{
    public partial class OtwartyDruk : MarshalByRefObject, INotifyPropertyChanged, IContextValidationLogger, ICalculationOpenedForm
    {
        public StatusOperacji.Status FillEdeklaracjeReferenceNumber(string referenceNumber)
        {
            // The status starts as a success and is replaced wholesale by the calculations' own
            // status on the loaded path, so its fields only matter for the not-loaded branch.
            var status = new StatusOperacji.Status(true);
            // There is no try/catch here, unlike the JPK methods, so an exception thrown by the
            // calculations reaches the caller rather than being turned into a failed status.
            if (!CalculationsAreLoaded)
            {
                status.Success = false;
                status.Message = _formularzeNadrzedneContainerElement.NameToDisplay + Environment.NewLine + Texts.Errors.ErrorCantContinueCalculations;
                return status;
            }

            status = _kalkulacjeFormularza.FillEdeklaracjeReferenceNumber(referenceNumber);
            return status;
        }

        public StatusOperacji.Status FillJPKFASummary(ICalculationsFormsProvider dostawcaDrukow, Kontrahent kontrahent,
            out ZestawienieJPKFA zestawienieJPKFA)
        {
            var status = new StatusOperacji.Status(true);
            // The out value is cleared first so that the early return and the catch branch both
            // leave it null.
            zestawienieJPKFA = null;
            try
            {
                if (!CalculationsAreLoaded)
                {
                    status.Success = false;
                    status.Message =
                        Texts.Errors.ErrorNullObjectObliczenia(_formularzeNadrzedneContainerElement.NameToDisplay) +
                        Environment.NewLine +
                        Texts.Errors.ErrorCantContinueCalculations;
                    return status;
                }

                // A null form from the calculations gives a null out value while Success stays
                // true, so callers must check the out value as well as the status.
                var form = _kalkulacjeFormularza.FillJPKFASummary(dostawcaDrukow, kontrahent);

                zestawienieJPKFA = form?.ZestawienieJPKFA;
            }
            catch (Exception e)
            {
                // A failure keeps the exception text in Details through ErrorInfo, and Message
                // holds only the fixed text for this operation.
                status.Success = false;
                status.Message = Texts.Errors.FillingJPKFASummaryFailed;
                status.Details = e.ErrorInfo();
            }

            return status;
        }

        public StatusOperacji.Status FillJPK_PKPiRSummary(ICalculationsFormsProvider dostawcaDrukow, Kontrahent kontrahent, out JPK_PKPiR jpk_PKPiR)
        {
            var status = new StatusOperacji.Status(true);
            jpk_PKPiR = null;
            try
            {
                if (!CalculationsAreLoaded)
                {
                    status.Success = false;
                    // Unlike the FA variant, this message joins the form name and the error with
                    // ": " on one line and has no null-calculations prefix.
                    status.Message = _formularzeNadrzedneContainerElement.NameToDisplay + ": " +
                                      Texts.Errors.ErrorCantContinueCalculations;
                    return status;
                }

                var form = _kalkulacjeFormularza.FillJPK_PKPiRSummary(dostawcaDrukow, kontrahent);

                jpk_PKPiR = form?.JPK_PKPiR;
            }
            catch (Exception e)
            {
                status.Success = false;
                status.Message = Texts.Errors.FillingJKP_PKPiRSummaryFailed;
                status.Details = e.ErrorInfo();
            }

            return status;
        }

        public StatusOperacji.Status FillJPK_EWPSummary(DostawcaDrukowProject.Calculations.Interfaces.ICalculationsFormsProvider dostawcaDrukow, BazaKontrahentowProject.Entities.Kontrahent kontrahent, out BazaKontrahentowProject.Entities.JPK_EWP jpk_EWP)
        {
            var status = new StatusOperacji.Status(true);
            try
            {
                // The guard is inverted here: the loaded path assigns the out value and returns at
                // once, and the not-loaded and exception paths both fall through to the assignment
                // after the catch.
                if (CalculationsAreLoaded)
                {
                    var form = _kalkulacjeFormularza.FillJPK_EWPSummary(dostawcaDrukow, kontrahent);
                    jpk_EWP = form?.JPK_EWP;
                    return status;
                }

                status.Success = false;
                status.Message = _formularzeNadrzedneContainerElement.NameToDisplay + ": " +
                                  Texts.Errors.ErrorCantContinueCalculations;
            }
            catch (Exception e)
            {
                status.Success = false;
                status.Message = Texts.Errors.FillingJKP_EWPSummaryFailed;
                status.Details = e.ErrorInfo();
            }

            // This assignment gives the out parameter a value on the not-loaded and exception
            // paths, which C# requires before the method returns.
            jpk_EWP = null;
            return status;
        }

        public StatusOperacji.Status FillJPKFADocument(DostawcaDrukowProject.Calculations.Interfaces.ICalculationsFormsProvider dostawcaDrukow, out BazaKontrahentowProject.Entities.ZestawienieJPKFA zestawienieJPKFA)
        {
            var status = new StatusOperacji.Status(true);
            zestawienieJPKFA = null;
            try
            {
                if (!CalculationsAreLoaded)
                {
                    status.Success = false;
                    status.Message = _formularzeNadrzedneContainerElement.NameToDisplay + Environment.NewLine + Texts.Errors.ErrorCantContinueCalculations;
                    return status;
                }

                // The document variants take only the forms provider, with no Kontrahent, unlike
                // the summary variants.
                var form = _kalkulacjeFormularza.FillJPKFADocument(dostawcaDrukow);

                zestawienieJPKFA = form?.ZestawienieJPKFA;
            }
            catch (Exception e)
            {
                status.Success = false;
                status.Message = Texts.Errors.FillingJPKFADocumentFailed;
                status.Details = e.ErrorInfo();
            }

            return status;
        }

        public StatusOperacji.Status FillJPK_PKPiRDocument(DostawcaDrukowProject.Calculations.Interfaces.ICalculationsFormsProvider dostawcaDrukow, out BazaKontrahentowProject.Entities.JPK_PKPiR jpk_PKPiR)
        {
            jpk_PKPiR = null;
            var status = new StatusOperacji.Status(true);
            try
            {
                if (!CalculationsAreLoaded)
                {
                    status.Success = false;
                    status.Message = _formularzeNadrzedneContainerElement.NameToDisplay +
                                    Environment.NewLine + Texts.Errors.ErrorCantContinueCalculations;
                    return status;
                }

                // The call goes to FillJPK_KPiRDocument on the calculations object, and its
                // JPK_PKPiR becomes the out value.
                var form = _kalkulacjeFormularza.FillJPK_KPiRDocument(dostawcaDrukow);

                jpk_PKPiR = form?.JPK_PKPiR;
            }
            catch (Exception e)
            {
                status.Success = false;
                status.Message = Texts.Errors.FillingJPK_PKPiRDocumentFailed;
                status.Details = e.ErrorInfo();
            }

            return status;
        }

        public StatusOperacji.Status FillJPK_EWPDocument(DostawcaDrukowProject.Calculations.Interfaces.ICalculationsFormsProvider dostawcaDrukow, out JPK_EWP jpk_EWP)
        {
            jpk_EWP = null;
            var status = new StatusOperacji.Status(true);
            try
            {
                if (!CalculationsAreLoaded)
                {
                    status.Success = false;
                    // This message has the same null-calculations prefix as FillJPKFASummary,
                    // placed before the generic cannot-continue text.
                    status.Message = Texts.Errors.ErrorNullObjectObliczenia(_formularzeNadrzedneContainerElement.NameToDisplay)
                                     + Environment.NewLine + Texts.Errors.ErrorCantContinueCalculations;
                    return status;
                }

                var form = _kalkulacjeFormularza.FillJPK_EWPDocument(dostawcaDrukow);

                jpk_EWP = form?.JPK_EWP;
            }
            catch (Exception e)
            {
                status.Success = false;
                status.Message = Texts.Errors.FillingJPK_EWPDocumentFailed;
                status.Details = e.ErrorInfo();
            }

            return status;
        }

        public StatusOperacji.Status FillEdeklaracjeCreationDate(DateTime creationDate)
        {
            var status = new StatusOperacji.Status(true);
            if (!CalculationsAreLoaded)
            {
                status.Success = false;
                status.Message = _formularzeNadrzedneContainerElement.NameToDisplay + Environment.NewLine + Texts.Errors.ErrorCantContinueCalculations;
                return status;
            }

            // The calculations' own status is returned as it is, so the success flag and message
            // come from them when they are loaded.
            status = _kalkulacjeFormularza.FillEdeklaracjeCreationDate(creationDate);
            return status;
        }

        /// <summary>
        /// Same contract as FillEdeklaracjeReferenceNumber, for the data of a UPO receipt.
        /// </summary>
        public StatusOperacji.Status FillEdeklaracjeUpoDocument(IEdeklaracjeUpo upo)
        {
            var status = new StatusOperacji.Status(true);
            if (!CalculationsAreLoaded)
            {
                status.Success = false;
                status.Message = _formularzeNadrzedneContainerElement.NameToDisplay + Environment.NewLine + Texts.Errors.ErrorCantContinueCalculations;
                return status;
            }

            status = _kalkulacjeFormularza.FillEdeklaracjeUpoDocument(upo);
            return status;
        }

        public PodsumowanieDokumentu GetDocumentSummary(DeclarationType rodzajDeklaracji)
        {   
            // Returns null when the calculations are not loaded, so callers cannot tell that case
            // apart from a null summary returned by the calculations.
            return CalculationsAreLoaded 
                ? _kalkulacjeFormularza.GetDocumentSummary(rodzajDeklaracji) 
                : null;
        }

        public FakturaProxy GetIncomeDocumentData()
        {
            return !CalculationsAreLoaded ? null : _kalkulacjeFormularza.GetIncomeDocumentData();
        }

        public PKPiRProxy GetPKPiRDocumentData()
        {
            // The "as" cast also gives null when the calculations return an object that is not a
            // PKPiRProxy.
            return CalculationsAreLoaded ? 
                       _kalkulacjeFormularza.GetPKPiRDocumentData() as PKPiRProxy
                       : null;
        }

        public EWPProxy GetEWPDocumentData()
        {
            return CalculationsAreLoaded 
                ? _kalkulacjeFormularza.GetEWPDocumentData() 
                : null;
        }

        public TypeOfCalculationsUnit GetFinancialStatementCalculationUnit()
        {
            // When the calculations are not loaded the enum's zero value is returned, which
            // callers cannot tell apart from a calculated unit whose value is zero.
            if (!CalculationsAreLoaded) 
                return default(TypeOfCalculationsUnit);
            return _kalkulacjeFormularza.GetFinancialStatementCalculationUnit();
        }

        public FinancialStatementXmlContentInfo GetXmlForFinancialStatement(Type formsProviderCreatorType, TypeOfCalculationsUnit calculationsUnit, string pathToFinancialStatementAssemly, string pathToPackageFile, string pathToExtractedPackage, IEnumerable<AdditionalFileToAttach> additionalFilesToAttach, out StatusOperacji.Status status)
        {
            FinancialStatementXmlContentInfo contentInfo = null;
            status = new StatusOperacji.Status(true);
            try
            {
                // Picks the assembly path of the first formula whose unit is FinancialStatement,
                // resolved against FormFilesDirectory, and gives null if Druk, its statements or
                // their formulas are null or if no formula matches.
                var mainFormulaTypeStr = Druk?.ElectronicFinancialStatements?.Formulas?
                                                     .Where(i => i.TypeOfCalculationsUnit == TypeOfCalculationsUnit.FinancialStatement)
                                                     .Select(i => i.GetPathToAssembly(FormFilesDirectory))
                                                     .FirstOrDefault();

                // The using block disposes the isolated domain on every exit, including when the
                // XML build throws.
                using (var domain = new ElectronicFinancialStatementsIsolatedDomain<OtwartyDrukFacade>(FormFilesDirectory, pathToFinancialStatementAssemly))
                {
                    // AppDomain.CreateInstanceFromAndUnwrap creates the creator type inside the
                    // isolated domain from its assembly file and returns it unwrapped, so the
                    // creator type must implement IFormsProviderCreator or this cast throws.
                    var creator = (IFormsProviderCreator)domain.Domain.CreateInstanceFromAndUnwrap(formsProviderCreatorType.Assembly.Location, formsProviderCreatorType.FullName);
                    ICalculationsFormsProvider provider = creator.Get(pathToPackageFile, pathToExtractedPackage, _applicationInfo);

                    // The out status is passed on, so on a normal return it holds whatever the
                    // domain's build set, and the initial success value is overwritten.
                    contentInfo = domain.Value.GetXmlForFinancialStatement(calculationsUnit
                                                                         , provider
                                                                         , Druk
                                                                         ,  oOFKdv8vlx
                                                                         ,  FormFilesDirectory
                                                                         , mainFormulaTypeStr
                                                                         , additionalFilesToAttach
                                                                         , _applicationInfo
                                                                         ,  out status);
                }
            }
            catch (OutOfMemoryException)
            {
                // This catch must come before the general Exception catch, because C# rejects a
                // specific catch that follows a more general one; it reports only a message from
                // the settings, without the exception text.
                status.Success = false;
                status.Message = WzoryDrukowUstawienia.Ustawienia.ErrorOutOfMemoryException;
            }
            catch (Exception e)
            {
                // Here the exception message is appended to the fixed error text on a new line,
                // and the null contentInfo is returned.
                status.Success = false;
                status.Message = Texts.Errors.ErrorGettingXmlElectronicFinancialStatement;
                status.Message += Environment.NewLine + e.Message;
            }
            return contentInfo;
        }

        public FinancialStatementXmlContentInfo GetFinancialStatementFileMetricXml(FinancialStatementFile financialStatementFile, IEnumerable<Document> additionalDocuments, 
                                                                                   IEnumerable<SigningPerson> signaturesAdditionalInformation, DateTime financialStatementApprovalDate, 
                                                                                   string subjectEmailAddress, Type formsProviderCreatorType, string pathToFileMetricsAssemly, 
                                                                                   string pathToPackageFile, string pathToExtractedPackage, out StatusOperacji.Status status)
        {
            FinancialStatementXmlContentInfo contentInfo = null;
            status = new StatusOperacji.Status(true);
            try
            {
                // Works like GetXmlForFinancialStatement but uses the file-metric domain, does no
                // formula lookup and has no separate OutOfMemoryException branch.
                using (var domain = new ElectronicFinancialStatementsFileMetricIsolatedDomain<OtwartyDrukFacade>(FormFilesDirectory, pathToFileMetricsAssemly))
                {
                    var creator = (IFormsProviderCreator)domain.Domain.CreateInstanceFromAndUnwrap(formsProviderCreatorType.Assembly.Location, formsProviderCreatorType.FullName);
                    ICalculationsFormsProvider provider = creator.Get(pathToPackageFile, pathToExtractedPackage, _applicationInfo);

                    // Besides Druk, it passes on the statement file, additional documents, signing
                    // persons, approval date and e-mail address unchanged, and the inner call sets
                    // the out status.
                    contentInfo = domain.Value.GetFinancialStatementFileMetricXml(provider
                                                                                , Druk
                                                                                , financialStatementFile
                                                                                , additionalDocuments
                                                                                , signaturesAdditionalInformation
                                                                                , financialStatementApprovalDate
                                                                                , subjectEmailAddress
                                                                                , oOFKdv8vlx
                                                                                , FormFilesDirectory
                                                                                , _applicationInfo
                                                                                , out status);
                }
            }
            catch (Exception e)
            {
                // On any exception the method returns null and the message ends with the exception
                // text.
                status.Success = false;
                status.Message = Texts.Errors.ErrorGettingElectronicFinancialStatementFileMetricXml;
                status.Message += Environment.NewLine + e.Message;
            }
            return contentInfo;
        }

        public IEnumerable<AdditionalInformationEntry> GetFinancialStatementAdditionalInfoEntries()
        {
            // Null-conditional access gives null, not an empty sequence, when the container
            // element or its additional information is missing.
            var formFinAdditionalInfo = _formularzeNadrzedneContainerElement?.FinancialStatementAdditionalInformation;
            return formFinAdditionalInfo?.Entries;
        }
        
        public byte[] GetFinancialStatementAdditionalInfoFileAsByteArray(PackageFile packageFile)
        {
            string pathToFile;
            byte[] retVal;
            // A null package file gives null without any path lookup.
            if (packageFile == null)
            {
                retVal = null;
            }
            else
            {
                // The path is resolved from the package file and the file is read whole into
                // memory; a path that does not exist as a file gives null instead of an exception.
                pathToFile = GetPathToTheFinancialStatementAdditionalInformationFile(packageFile);
                retVal = File.Exists(pathToFile)
                             ? File.ReadAllBytes(pathToFile)
                             : null;
            }
            return retVal;
        }
    }
}
