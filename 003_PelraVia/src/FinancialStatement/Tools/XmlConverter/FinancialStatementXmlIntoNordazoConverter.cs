/*
 * Overrides the conversion step of XmlIntoNordazoConverter and passes every constructor dependency
 * on to the base. The step pauses the forms provider's calculations, opens the print of the
 * package's main form and asks it for the formula that matches the calculations unit; if there is
 * none, it logs a failure and stops. During the conversion, an assembly-resolve handler supplies
 * the formulas assembly. The finally block resumes calculations and removes the handler on every
 * exit path, the early return included.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using PelraVia.General.Tools;
using PelraVia.General.Tools.FileDownloader;
using PelraVia.General.Tools.XmlConverter;
using PelraVia.FinancialStatement.Texts;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.ManagingPackageForms;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Saving;
using DrukProject.Entities.Package;
using DrukProject.ElectronicFinancialStatements.Enums;
using DrukProject.ElectronicFinancialStatements.Formulas;
using StatusOperacji.Interfaces;
using WzoryDrukowUstawienia;
using WzoryDrukowWebService;

namespace PelraVia.FinancialStatement.Tools.XmlConverter
{
	public class FinancialStatementXmlIntoNordazoConverter : XmlIntoNordazoConverter
	{
		public FinancialStatementXmlIntoNordazoConverter(IFileDownloader fileDownloader,
			bool applicationHasActiveCommercialLicence, FormsManager formsManager,
			IPackageFormReloader packageFormReloader, IPackageSaver packageSaver, IXmlConverterMessages messages,
			ApplicationInfo applicationInfo) : base(fileDownloader, applicationHasActiveCommercialLicence, formsManager,
			packageFormReloader, packageSaver, messages, applicationInfo)
		{
		}

		protected override async Task CallConversionFormulasAsync(string xmlFilePath, Package package,
			DostawcaDrukowDruki.Entities.DostawcaDrukowDruki formsProvider, TypeOfCalculationsUnit typeOfCalculationsUnit,
			IStatusLoggerWithSummary logger)
		{
			PackageForm mainForm;
			OtwartyDruk openPrint;
			Formula formula;
			// Starts as null so the finally block can tell whether the handler was ever attached;
			// a return before attachment leaves it null and skips the removal.
			ResolveEventHandler formulasResolver = null;

			try
			{
				logger.Log(true, ConvertXmlIntoNordazoTexts.ConversionProcessIsRunning);

				// Paired with ResumeCalculations in finally, so calculations resume even when a
				// later step throws or returns early.
				formsProvider.SuspendCalculations();

				mainForm = package.GetMainForm();
				openPrint = null;

				if (mainForm != null)
				{
					openPrint = formsProvider.DrukPobierz(mainForm.Id);
				}

				// A null anywhere in the chain (no main form, no open print, no Druk or no
				// electronic statements) gives a null formula and the logged failure below.
				formula = openPrint?.Druk?.ElectronicFinancialStatements?.GetFormula(typeOfCalculationsUnit);

				if (formula == null)
				{
					logger.Log(false, ElectronicFinancialStatements.Texts.ElectronicFinancialStatements
						.MissingFormulaForCalculationsUnitToConvertXmlIntoNordazo(typeOfCalculationsUnit));

					return;
				}

				// Loads the formulas assembly from the form files directory when the runtime asks
				// for it by simple name; any other name returns null so other handlers can try.
				// The handler is removed in the finally block once the conversion ends.
				formulasResolver = (sender, args) =>
				{
					if (args.Name.Split(',')[0] == ElectronicFinancialStatementSettings
						.ElectronicFinancialStatementFormulasFileName)
					{
						byte[] rawAssembly = System.IO.File.ReadAllBytes(
							formula.GetPathToAssembly(openPrint.FormFilesDirectory));
						return Assembly.Load(rawAssembly);
					}

					return null;
				};
				AppDomain.CurrentDomain.AssemblyResolve += formulasResolver;

				var result = await openPrint.ConvertFinancialStatementXmlFileIntoNordazoPackage(xmlFilePath, new DeklaracjeObjectCreator(),
						new XmlIntoNordazoFormsManager(package, FormsManager, formsProvider,
							DrukiWebServiceConnectionProxy.Instance, ApplicationHasActiveCommercialLicence),
						typeOfCalculationsUnit);

				// A failed result is only logged with its message and details, and the method
				// returns normally without throwing.
				if (result.Success == false)
				{
					logger.Log(false, result.Message, result.Details);
				}
			}
			finally
			{
				formsProvider.ResumeCalculations();

				if (formulasResolver != null)
				{
					AppDomain.CurrentDomain.AssemblyResolve -= formulasResolver;
				}
			}
		}
	}
}
