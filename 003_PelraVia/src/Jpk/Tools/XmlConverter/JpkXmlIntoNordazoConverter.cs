/*
 * Runs the conversion formula attached to a package's main form so that a JPK XML file is turned
 * into a Nordazo package, using the services held by the base converter. Form calculations are
 * suspended for the whole run and resumed in the finally block on every exit path. While the
 * conversion runs, a temporary assembly-resolve handler loads the declaration assembly from the
 * form's files directory. A missing formula or an unsuccessful conversion status is reported to
 * the logger rather than thrown.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using DrukProject.Entities.Package;
using DrukProject.ElectronicFinancialStatements.Enums;
using DrukProject.Deklaracje;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Calculations.ManagingPackageForms;
using StatusOperacji.Interfaces;
using WzoryDrukowWebService;
using PelraVia.General.Tools.FileDownloader;
using PelraVia.General.Tools.XmlConverter;
using PelraVia.General.Tools;
using PelraVia.Jpk.Texts;

namespace PelraVia.Jpk.Tools.XmlConverter
{
  public class JpkXmlIntoNordazoConverter : XmlIntoNordazoConverter
  {
    #region Constructor

    /// <summary>
    /// Passes every dependency unchanged to the base class and keeps no state of its own.
    /// </summary>
    public JpkXmlIntoNordazoConverter(IFileDownloader fileDownloader, bool applicationHasActiveCommercialLicence, DostawcaDrukowProject.FormsManager.FormsManager formsManager, IPackageFormReloader packageFormReloader, DostawcaDrukowProject.Saving.IPackageSaver packageSaver, IXmlConverterMessages messages, DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo applicationInfo)
      : base(fileDownloader, applicationHasActiveCommercialLicence, formsManager, packageFormReloader, packageSaver, messages, applicationInfo)
    {
    }

    #endregion

    #region Methods

    protected override async Task CallConversionFormulasAsync(string xmlFilePath, DrukProject.Entities.Package.Package package, DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider, TypeOfCalculationsUnit typeOfCalculationsUnit, IStatusLoggerWithSummary logger)
    {
      // Declared outside the try so the finally block can unregister it; it stays null when the
      // method returns early for a missing formula.
      ResolveEventHandler declarationResolver = null;
      try
      {
        logger.Log(true, ConvertXmlIntoNordazoTexts.ConversionProcessIsRunning);

        // Suspended before any lookup, so the finally block resumes it even on the early return or
        // an exception.
        formsProvider.SuspendCalculations();

        PackageForm mainForm = package.GetMainForm();
        // A missing main form, or no opened form for its Id, leaves the chain below null and ends
        // in the missing-formula log.
        OtwartyDruk znalezionaDeklaracjaKonwersjiDoGofina = mainForm == null ? null : formsProvider.DrukPobierz(mainForm.Id);
        DeklaracjeInfo deklaracjeInfo = znalezionaDeklaracjaKonwersjiDoGofina?.Druk?.EDeklaracje?.GetMainFormFormula();
        if(deklaracjeInfo == null)
        {
          logger.Log(false, ConvertXmlIntoNordazoTexts.MissingFormulaToConvertJpkXmlIntoNordazo);
          return;
        }

        // The handler is removed in the finally block once the conversion ends. Any request whose
        // simple name differs from the configured declaration name gets null, which leaves
        // resolution to other handlers.
        declarationResolver = new ResolveEventHandler((sender, args) =>
        {
          Assembly result = null;
          if(args.Name.Split(',')[0] == WzoryDrukowUstawienia.Ustawienia.NazwaDeklaracji)
          {
            // The file is read and loaded again on each matching request; nothing here caches the
            // loaded assembly.
            result = Assembly.Load(File.ReadAllBytes(deklaracjeInfo.GetPathToAssembly(znalezionaDeklaracjaKonwersjiDoGofina.FormFilesDirectory)));
          }
          return result;
        });
        AppDomain.CurrentDomain.AssemblyResolve += declarationResolver;

        var statusOperacji = await znalezionaDeklaracjaKonwersjiDoGofina.ConvertDeklaracjeXmlFileIntoNordazoPackage(xmlFilePath, new DeklaracjeObjectCreator(), new XmlIntoNordazoFormsManager(package, FormsManager, formsProvider, DrukiWebServiceConnectionProxy.Instance, ApplicationHasActiveCommercialLicence));

        // Only a failed status is logged here; a successful conversion writes nothing further.
        if(statusOperacji.Success == false)
          logger.Log(false, statusOperacji.Message, statusOperacji.Details);
      }
      finally
      {
        formsProvider.ResumeCalculations();
        if(declarationResolver != null)
          AppDomain.CurrentDomain.AssemblyResolve -= declarationResolver;
      }
    }
    #endregion
  }
}
