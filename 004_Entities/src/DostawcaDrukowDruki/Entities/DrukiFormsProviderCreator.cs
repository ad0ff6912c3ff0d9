/*
 * Builds a forms provider over a package of forms, loads its forms from their extracted folders
 * and saves modified ones back. DrukiFormsProviderCreator either reads a package from a package
 * file and its extraction folder or takes a ready package, then wraps it in DostawcaDrukowDruki.
 * DostawcaDrukowDruki loads a form only when its container is a Package, and writes each modified
 * form to its configuration file. It answers financial-statement questions from the settings of
 * the package's main form, found through GetMainPackageForm.
 */
using DostawcaDrukowProject.Calculations.Helpers;
using DrukProject.Entities.Package;
using DostawcaDrukowProject.Interfaces;
using System.IO;
using System.Linq;
using WzoryDrukowUstawienia;
using DesignerCanvasProject;
using DrukProject.Interfejsy;
using DrukProject.Helpers;
using System;
using DostawcaDrukowDruki.Entities;
using DostawcaDrukowProject.Entities;
using DrukProject;
using DrukProject.ElectronicFinancialStatements;
using StatusOperacji;
using DostawcaDrukowProject.Texts;
namespace DostawcaDrukowDruki.Entities
{
    /// <summary>
    /// Derives from MarshalByRefObject, so a caller in another application domain works with this
    /// creator through a proxy rather than a copy.
    /// </summary>
    public class DrukiFormsProviderCreator
        : MarshalByRefObject, IFormsProviderCreator
    {
        public IFormsProvider Get(string pathToPackageFile, string pathToExtractedPackage,
            ApplicationInfo applicationInfo)
        {
            // The package is read from its file together with the folder it is extracted to, then
            // passed to the overload below.
            var package = Package.ToObject(pathToPackageFile, pathToExtractedPackage);
            return Get(package, applicationInfo);
        }
        public IFormsProvider Get(Package package, ApplicationInfo applicationInfo)
        {
            // No canvas layer is passed, the licence is treated as commercial and previews are not
            // forced read-only; only applicationInfo comes from the caller.
            return new DostawcaDrukowDruki(package, warstwaKontrolkiDruku: null,
                licenseIsCommercial: true, forceDisplayingAsReadOnly: false,
                applicationInfo: applicationInfo);
        }
    }
    public class DostawcaDrukowDruki : DostawcaDrukowProject.Entities.DostawcaDrukow
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="generalFormsContainer">Kontener z plikami drukow</param>
        /// <param name="warstwaKontrolkiDruku">Warstwa kontrolki z drukiem</param>
        /// <param name="licenseIsCommercial">Informacja czy dostawca działa w trybie komercyjnym (wszystko aktywne) czy nie</param>
        /// <param name="forceDisplayingAsReadOnly">Informacja czy wszysktie podglady w dostawcy maja byc tylko do odczytu czy nie (jesli true to wymusza podglad tylko jako readonly, albo ten)</param>
        /// <param name="applicationInfo">Informacje o aplikacji (opcjonalne)</param>
        public DostawcaDrukowDruki(IGeneralFormsContainer generalFormsContainer,
            DesignerCanvas warstwaKontrolkiDruku, bool licenseIsCommercial,
            bool forceDisplayingAsReadOnly, ApplicationInfo applicationInfo)
            : base(generalFormsContainer, warstwaKontrolkiDruku, licenseIsCommercial, forceDisplayingAsReadOnly,
                  applicationInfo)
        {

        }
        /// <summary>
        /// Saves every form flagged as modified and collects failures into one status instead of
        /// stopping at the first; the status starts as success and takes a generic error message if
        /// any form fails.
        /// </summary>
        public override Status SaveFormsData()
        {
            var statusOperacji = new Status(success: true);
            var elements = GeneralFormsContainer.GetPackageForms().Where(x => x.DrukBylModyfikowany);
            if (elements != null)
            {
                foreach (var element in elements)
                {
                    // A null result means the opened form object could not be obtained, so the
                    // form's name is appended to Details and the loop moves on with its modified
                    // flag still set.
                    var druk = DrukPobierz(element.Id);
                    if (druk == null)
                    {
                        statusOperacji.Success = false;
                        statusOperacji.Details = statusOperacji.Details + Environment.NewLine + Errors.ErrorGettingObjectOfOpenedForm(element.NameToDisplay);
                        continue;
                    }
                    // The package's minimal application versions are brought up to those its forms ask for.
                    if (GeneralFormsContainer is Package package) DrukProject.Helpers.MinAppVersionHelper.UpdateMinimalAppVersions(package);
                    // The form is written as XML into the configuration file inside that form's
                    // own files directory.
                    var filePath = Path.Combine(druk.FormFilesDirectory, WzoryDrukowUstawienia.Ustawienia.PlikKonfiguracyjny);
                    var status = DrukProject.Druk.ToXML(druk.Druk, filePath);
                    if (!status.Success)
                    {
                        statusOperacji.Success = false;
                        // Here Details is replaced, not appended to, with the writer's message and
                        // details joined by a newline and trimmed.
                        statusOperacji.Details = string.Join(Environment.NewLine,
                        status.Message, status.Details).Trim();
                        continue;
                    }
                    // Flags are cleared only after a successful write, so a form that failed stays
                    // modified and is picked up again by the next save.
                    element.DrukBylModyfikowany = false;
                    element.DontShowFillInExamplesNotification = true;
                }
            }
            if (!statusOperacji.Success)
                statusOperacji.Message = Errors.Error_SavingFormsData;
            return statusOperacji;
        }
        /// <summary>
        /// Loads a form only when the container is a Package and the element is a PackageForm,
        /// reading it from that form's extracted folder; any other container or element gives null.
        /// </summary>
        protected override Druk GetFormObject(IGeneralFormsContainerElement element)
        {
            Druk druk = null;
            var pakiet = GeneralFormsContainer as Package;
            if (pakiet != null)
            {
                var packageForm = element as PackageForm;
                if (packageForm != null)
                    druk = Druk.ToObjectFromFolder<Druk>(pakiet.GetPathToExtractedFormFolder(packageForm), true, true);
            }
            return druk;
        }
        /// <summary>
        /// Returns the opened object of the container's main form, or null when there is no
        /// container, the package failed to deserialize, there is no main form, or DrukPobierz
        /// finds nothing.
        /// </summary>
        private OtwartyDruk GetMainPackageForm()
        {
            OtwartyDruk druk = null;
            if (GeneralFormsContainer != null && !PackageFailedToDeserialize)
            {
                var element = GeneralFormsContainer.GetMainForm();
                if (element != null)
                    druk = DrukPobierz(element.Id);
            }
            return druk;
        }
        /// <summary>
        /// Czy można operować na sprawozdaniu finansowym (generować, wysyłać...)
        /// </summary>
        public override bool CanOperateOnFinancialStatement()
        {
            // True when the statement settings exist and either hold at least one formula or are
            // marked for a samorzadowy zaklad budzetowy; for example, an empty formula list with
            // that flag set still gives true.
            var result = false;
            var druk = GetMainPackageForm();
            if (druk != null && druk.Druk != null && druk.Druk.ElectronicFinancialStatements != null)
            {
                if (druk.Druk.ElectronicFinancialStatements.Formulas != null &&
                    druk.Druk.ElectronicFinancialStatements.Formulas.Any())
                    result = true;
                else if (druk.Druk.ElectronicFinancialStatements.IsFinancialStatementForSamorzadowyZakladBudzetowy)
                    result = true;
            }
            return result;
        }
        /// <summary>
        /// Czy wybrane sprawozdanie posiada formuły
        /// </summary>
        public override bool FinancialStatementHaveFormulas()
        {
            // False when the main form, its statement settings or the formula list is missing, and
            // when the list is empty.
            var result = false;
            var druk = GetMainPackageForm();
            if (druk != null && druk.Druk != null && druk.Druk.ElectronicFinancialStatements != null &&
                druk.Druk.ElectronicFinancialStatements.Formulas != null)
                if (druk.Druk.ElectronicFinancialStatements.Formulas.Any())
                    result = true;
            return result;
        }
        /// <summary>
        /// Czy wybrane sprawozdanie jest sprawozdaniem finansowym dla samozadowego zakładu budżetowego
        /// </summary>
        public override bool IsFinancialStatementForSamorzadowyZakladBudzetowy()
        {
            // Defaults to false when the main form or its statement settings are missing.
            var result = false;
            var druk = GetMainPackageForm();
            if (druk != null && druk.Druk != null && druk.Druk.ElectronicFinancialStatements != null)
                result = druk.Druk.ElectronicFinancialStatements.IsFinancialStatementForSamorzadowyZakladBudzetowy;
            return result;
        }
        /// <summary>
        /// Czy wybrane sprawozdanie jest wyłączone z wysyłania do KAS
        /// </summary>
        public override bool IsSendingFinancialStatementToKASIsDisabled()
        {
            // Defaults to true, so a missing main form or missing statement settings means sending
            // to KAS is treated as disabled.
            var result = true;
            var druk = GetMainPackageForm();
            if (druk != null && druk.Druk != null && druk.Druk.ElectronicFinancialStatements != null)
                result = druk.Druk.ElectronicFinancialStatements.DisableSendingFinancialStatementToKAS;
            return result;
        }
        /// <summary>
        /// Czy wybrane sprawozdanie jest wyłączone z generowania do KRS
        /// </summary>
        public override bool IsGeneratingFinancialStatementForKRSDisabled()
        {
            // Like the KAS check, a missing main form or missing statement settings means
            // generating for KRS is treated as disabled.
            var result = true;
            var druk = GetMainPackageForm();
            if (druk != null && druk.Druk != null && druk.Druk.ElectronicFinancialStatements != null)
                result = druk.Druk.ElectronicFinancialStatements.DisableGeneratingFinancialStatementForKRS;
            return result;
        }
        /// <summary>
        /// Czy otwarty pakiet jest sprawozdaniem finansowym: jego formularz główny ma ustawienia sprawozdania
        /// </summary>
        public bool IsFinancialStatementOpened()
        {
            var druk = GetMainPackageForm();
            return druk != null && druk.Druk != null && druk.Druk.ElectronicFinancialStatements != null;
        }
        /// <summary>
        /// Czy sprawozdanie ma dane: któreś pole formularza głównego jest wypełnione
        /// </summary>
        public bool FinancialStatementHaveData()
        {
            var druk = GetMainPackageForm();
            // A main form with no controls, or only controls whose text is null or empty, counts
            // as having no data.
            return druk != null && druk.Druk != null && druk.Druk.KontrolkiWszystkie().Any(k => !string.IsNullOrEmpty(k.Text));
        }
        public override IGeneralFormsContainer GetFormsContainer()
        {
            // Returns the container given to the constructor, which may be a Package or any other
            // IGeneralFormsContainer.
            return GeneralFormsContainer;
        }
    }
}
