/*
 * Checks whether an opened form can be sent as an electronic declaration, and converts a financial
 * statement or declaration XML file into a package. Both conversion methods first serialise the
 * converter form, or this form when there is none. They then transform the source XML into each
 * configured destination path in turn and clean up the source file. When serialisation succeeded,
 * they load the package and subscribe to value changes of its control. The shared parent container
 * element is used to find the parent form, and its id is cleared after each destination when it
 * had no parent id at the start.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using BazaKontrahentowProject.Enums;
using ClassExtensionProject;
using DostawcaDrukowProject.Calculations;
using DostawcaDrukowProject.Calculations.FormsChanges;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Calculations.Logger;
using DostawcaDrukowProject.Calculations.ManagingPackageForms;
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.Exceptions;
using DostawcaDrukowProject.Interfaces;
using BraneTorCloudStorage.Exceptions;
using BraneTorSharedEntities.Entities;
using BraneTorSharedResources;
using BraneTorSumator.Entities;
using DrukProject;
using DrukProject.EDeklaracjeWeb;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using DrukProject.ElectronicFinancialStatements.Enums;
using DrukProject.Entities.Package;
using DrukProject.Enums;
using DrukProject.Interfejsy;
using DrukProject.Property;
using ExceptionExtensionProject;
using FileLockerProject;
using FileSystemTools.Logger;
using KwotaZapisSlownyProject;
using NHibernate;
using NHibernate.Criterion;
using OpenedFilesDetector;
using PackageConverter;
using PackageConverter.Enums;
using PackageConverter.Reader;
using PackageConverter.XmlFormat.GFS;
using PackageConverter.XmlFormat.MakeFromDrukXml.Interfaces;
using WzoryDrukowMechanizmy;
using WzoryDrukowPakowanie;
using Status = StatusOperacji.Status;
using Zalacznik = DrukProject.Zalacznik;

namespace DostawcaDrukowProject.Entities
{
    public partial class OtwartyDruk : MarshalByRefObject, INotifyPropertyChanged, IContextValidationLogger,
        ICalculationOpenedForm
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetPathToTheFinancialStatementAdditionalInformationFile(PackageFile packageFile)
        {
            // The package file builds its own path inside the additional-information folder, which
            // is derived from this form's FormFilesDirectory.
            return packageFile
                .GeneratePathToTheFile(AdditionalInformationEntry.GetPathToTheFilesFolder(FormFilesDirectory));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IGeneralFormsContainerElement GetGeneralFormsContainerElement()
        {
            // This is the same container element that GetGlobalOpenedForm uses to find the parent
            // and that the conversion methods may clear and refresh.
            return _formularzeNadrzedneContainerElement;
        }

        #region ICalculationOpenedForm Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanSendToEDeclarations()
        {
            // Without e-declaration settings, no kind of form can be sent.
            if (Druk?.EDeklaracje == null) return false;

            // A main declaration qualifies only when a main-form formula exists and is not blank.
            // A main declaration with a blank formula falls through and returns false at the next
            // check, because its kind is not an attachment.
            if (DeclarationKind == RodzajDeklaracji.Deklaracja &&
                Druk.EDeklaracje.ExistsFormulaForTheMainForm() &&
                !string.IsNullOrWhiteSpace(Druk.EDeklaracje.GetMainFormFormula().Formula))
                return true;

            // Only attachments get the further checks below; any other declaration kind is refused
            // here.
            if (DeclarationKind != RodzajDeklaracji.Zalacznik) return false;

            // The attachment's conditions are checked against the parent form's print, not this
            // form's own print.
            var attachmentForm = GetGlobalOpenedForm()?.Druk;
            if (attachmentForm == null) return false;

            if (!Druk.EDeklaracje.DrukSpelniaWarunkiNaEDeklaracje(attachmentForm.Id,
                    attachmentForm.IdWzorWersjaSerwis))
                return false;

            // The parent passes only if its id and service template also yield a non-blank
            // attachment formula.
            return !string.IsNullOrWhiteSpace(Druk.EDeklaracje
                .GetAttachmentFormFormula(attachmentForm.Id, attachmentForm.PobierzWzorSerwis()).Formula);
        }

        #endregion

        #region Private Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private OtwartyDruk GetGlobalOpenedForm()
        {
            // Returns null when there is no container or the container finds no parent for this
            // element. Otherwise, the parent is looked up again by id through the forms provider.
            var formContainer = _dostawcaFormularzy.GetFormsContainer();
            var parentElement = formContainer?.GetParentForm(_formularzeNadrzedneContainerElement);
            if (parentElement == null) return null;
            return _dostawcaFormularzy.DrukPobierz(parentElement.GetParentId());
        }

        #endregion

        #region Public methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<Status> ConvertFinancialStatementXmlFileIntoNordazoPackage(IPackageFormsManipulator packageFormsManipulator, TypeOfCalculationsUnit calculationsUnit,
            string financialStatementXmlFilePath, IDeklaracjeFromXmlObjectCreator financialStatementObjectCreator)
        {
            // Starts as an error, so an empty destination list leaves the result as an error and
            // never deletes the source file.
            var returnResult = Status.Blad;

            #region Przygotowanie OtwartyDruk
            
            // Records whether the element had no parent id before conversion. Only in that case is
            // its id destroyed and refreshed after each destination.
            var remember = _formularzeNadrzedneContainerElement.GetParentId() == null;
            var globalForm = Druk.GetKonwerter(OpenContext.Druk);

            #endregion
            
            // Serialisation runs before the file conversion, but its result is checked only after
            // the loop. The XML is therefore converted and moved even when this step failed.
            var conversionAndSaveToDbResult = await (globalForm ?? this).ConvertIntoSerialisable(Enums.ProductType.NordazoPackage);
            foreach (var xmlFilePath in PackageConfig.XmlDestinationFilePaths)
            {
            
                try
                {
                    // Reset for each destination, so after the loop the value reflects the last
                    // destination processed.
                    returnResult = Status.Blad;
                    await new PackageConversion(Entities.Konfiguracja.PackageConverterSettings,
                            WzoryDrukowUstawienia.KatalogWzorow.WzoryDrukowPath,
                            Entities.Konfiguracja.CalculationsContainerReader,
                            Entities.Konfiguracja.CalculationVerificationLogger).ExecuteFinancialStatemenStorageXmlConversion(
                        financialStatementXmlFilePath, xmlFilePath,
                        new FormTransferObjectFromPackageItem(),
                        new FormTransferObjectFromXmlItem(financialStatementObjectCreator));
                    
                    returnResult = Status.Zakoczono;
                }
                catch (ExceptionWithParent<ValidationCannotBeExecutedExceptionWithParameters, AutomaticCorrectionsApplyException> exception)
                {
                    // Only this exception type is logged before being rethrown. Any other
                    // exception propagates unlogged, but the finally block still runs.
                    new FileSystemLogger().AddMessage($"{exception.Parent.GetMessageWithBaseInfo()}\n{exception.GetMessageWithBaseInfoAndParametersOfThisType()}");
                    
                    // ReSharper disable once RedundantAssignment - wymaganie programu
                    returnResult = Status.BladOperacji;
                    
                    // The rethrow ends the whole method, so the remaining destinations are
                    // skipped. The finally block sees a non-completed status and deletes the
                    // source file.
                    throw;
                }
                finally
                {
                    // Usuwa plik z folderu, z którego program miał czytać
                    if (returnResult != Status.Zakoczono)
                        File.Delete(financialStatementXmlFilePath);
                
                    // Runs on success and on failure alike, so the element's id is cleared after
                    // every destination attempt, not just once.
                    if (remember)
                        _formularzeNadrzedneContainerElement.DestroyId().Apply(_formularzeNadrzedneContainerElement.Refresh);
                }
                
                // The temporary file is deleted first because File.Move does not overwrite an
                // existing target. With several destinations, each success replaces the previous
                // one, so the temporary file ends up holding the last converted destination.
                if (returnResult == Status.Zakoczono && !string.IsNullOrWhiteSpace(PackageConfig.TemporaryDestinationFilePath))
                {
                    File.Delete(PackageConfig.TemporaryDestinationFilePath);
                    File.Move(xmlFilePath, PackageConfig.TemporaryDestinationFilePath);
                }
            }

            // On success, the source file is removed here, since the finally block deletes it only
            // on failure.
            if (returnResult == Status.Zakoczono)
                File.Delete(financialStatementXmlFilePath);

            // A failed serialisation is reported in preference to the conversion result, and the
            // package is then not loaded.
            if (conversionAndSaveToDbResult != Status.Zakoczono)
                return conversionAndSaveToDbResult;
            
            // The destination is switched to the temporary file only when one was configured, so
            // LoadNordazoPackage reads the moved file rather than the original destination.
            if (!string.IsNullOrWhiteSpace(PackageConfig.TemporaryDestinationFilePath))
                PackageConfig.SetDestinationFilePaths(PackageConfig.TemporaryDestinationFilePath);

            
            // The loaded package's control is wired to Kontrolka_WartoscZmieniona, so edits in the
            // package reach this form.
            SubscribeControlHandler(PackageConversion.LoadNordazoPackage(packageFormsManipulator,
                PackageConfig.DestinationFilePath));

            // The value is Zakoczono when the last destination converted. It stays Blad when no
            // destinations were configured, even though the package is still loaded.
            return returnResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<Status> ConvertDeklaracjeXmlFileIntoNordazoPackage(IPackageFormsManipulator packageFormsManipulator, string xmlFilePath, IDeklaracjeFromXmlObjectCreator deklaracjeObjectCreator)
        {
            // Same flow as the financial statement conversion, but it uses the declaration XML
            // transform. Here the source path is also the file deleted on failure and after
            // success.
            var remember = _formularzeNadrzedneContainerElement.GetParentId() == null;
            var returnResult = Status.Blad;
            var globalForm = Druk.GetKonwerter(OpenContext.Druk);
            
            // Serialisation again precedes the loop, and its result is only consulted after every
            // destination has been processed.
            var conversionAndSaveToDbResult = await (globalForm ?? this).ConvertIntoSerialisable(Enums.ProductType.NordazoPackage);
            
            foreach (var xmlDestinationFilePath in PackageConfig.XmlDestinationFilePaths)
            {
                try
                {
                    returnResult = Status.Blad;
                    await new PackageConversion(Entities.Konfiguracja.PackageConverterSettings,
                            WzoryDrukowUstawienia.KatalogWzorow.WzoryDrukowPath,
                            Entities.Konfiguracja.CalculationsContainerReader,
                            Entities.Konfiguracja.CalculationVerificationLogger)
                        .ExecuteDeklaracjeXmlTransform(xmlFilePath, xmlDestinationFilePath,
                            new FormTransferObjectFromPackageItem(), new FormTransferObjectFromXmlItem(deklaracjeObjectCreator));
                    returnResult = Status.Zakoczono;
                }
                catch (ExceptionWithParent<ValidationCannotBeExecutedExceptionWithParameters, AutomaticCorrectionsApplyException> exception)
                {
                    new FileSystemLogger()
                        .AddMessage(
                            $"{exception.Parent.GetMessageWithBaseInfo()}\n{exception.GetMessageWithBaseInfoAndParametersOfThisType()}");

                    // ReSharper disable once RedundantAssignment - wymaganie programu
                    returnResult = Status.BladOperacji;

                    // Rethrowing leaves the remaining destinations unprocessed. The finally block
                    // then deletes the source XML file because the status is not completed.
                    throw;
                }
                finally
                {
                    // Usuwa plik z folderu, z którego program miał czytać
                    if (returnResult != Status.Zakoczono)
                        File.Delete(xmlFilePath);

                    if (remember)
                        _formularzeNadrzedneContainerElement.DestroyId().Apply(_formularzeNadrzedneContainerElement.Refresh);
                }

                // The existing temporary file is removed before the move so the newest converted
                // destination can take its name.
                if (returnResult == Status.Zakoczono &&
                    !string.IsNullOrWhiteSpace(PackageConfig.TemporaryDestinationFilePath))
                {
                    File.Delete(PackageConfig.TemporaryDestinationFilePath);
                    File.Move(xmlDestinationFilePath, PackageConfig.TemporaryDestinationFilePath);
                }
            }

            if (returnResult == Status.Zakoczono)
                File.Delete(xmlFilePath);
            
            if (conversionAndSaveToDbResult != Status.Zakoczono)
                return conversionAndSaveToDbResult;
            
            // Switching the destination to the temporary path makes LoadNordazoPackage read the
            // moved file.
            if (!string.IsNullOrWhiteSpace(PackageConfig.TemporaryDestinationFilePath))
                PackageConfig.SetDestinationFilePaths(PackageConfig.TemporaryDestinationFilePath);

            SubscribeControlHandler(PackageConversion.LoadNordazoPackage(packageFormsManipulator,
                PackageConfig.DestinationFilePath));
            
            return returnResult;
        }
        
        #endregion

        #region EventHandlers

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SubscribeControlHandler(Kontrolka control)
        {
            // Each call adds one more subscription, so calling it twice on the same control makes
            // the handler run twice per change.
            control.WartoscZmieniona += Kontrolka_WartoscZmieniona;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnsubscribeControlHandler(Kontrolka control)
        {
            // Removes one subscription of the same handler. A control subscribed several times
            // needs one call per subscription.
            control.WartoscZmieniona -= Kontrolka_WartoscZmieniona;
        }

        #endregion
    }
}
