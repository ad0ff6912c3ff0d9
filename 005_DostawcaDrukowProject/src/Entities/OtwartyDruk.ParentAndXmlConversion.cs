/*
 * Finds this form's parent in the package, decides whether the form can be sent to e-declarations,
 * builds a file path for financial statement additional information, and hands XML-to-package
 * conversion to _kalkulacjeFormularza. The e-declaration check for an attachment needs GetParent,
 * which looks the parent up from _formularzeNadrzedneContainerElement. Both conversion methods
 * never let an exception out: each turns it into a failed Status.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using StatusOperacji;
using Nordazo.XmlTools;
using DrukProject.ElectronicFinancialStatements.Enums;
using DostawcaDrukowProject.Calculations.ManagingPackageForms;
using DostawcaDrukowProject.Calculations.Interfaces;

namespace DostawcaDrukowProject.Entities
{
	public partial class OtwartyDruk : MarshalByRefObject, INotifyPropertyChanged, IContextValidationLogger, ICalculationOpenedForm
	{
		// The opened form of this form's parent in the package (OtwartyDruk.OlderVersion's GetGlobalOpenedForm); null without a
		// forms container or a parent element.
		private OtwartyDruk GetParent()
		{
			var formContainer = _dostawcaFormularzy.GetFormsContainer();
			var parentElement = formContainer?.GetParentForm(_formularzeNadrzedneContainerElement);
			if (parentElement == null) return null;
			return _dostawcaFormularzy.DrukPobierz(parentElement.Id);
		}

		// Taken from OtwartyDruk.OlderVersion, which stays out of the build.
		public bool CanSendToEDeclarations()
		{
			if (Druk?.EDeklaracje == null) return false;

			// A main form passes only if a main form formula exists and its text is not blank;
			// otherwise it falls to the next check and returns false there.
			if (DeclarationKind == DrukProject.Enums.RodzajDeklaracji.GLOWNY &&
				Druk.EDeklaracje.ExistsFormulaForTheMainForm() &&
				!string.IsNullOrWhiteSpace(Druk.EDeklaracje.GetMainFormFormula().Formula))
				return true;

			if (DeclarationKind != DrukProject.Enums.RodzajDeklaracji.ZALACZNIK) return false;

			// The parent's Druk supplies the Id and IdWzorWersjaSerwis used to look up this
			// attachment's formula, so an attachment whose parent cannot be found cannot be sent.
			var attachmentForm = GetParent()?.Druk;
			if (attachmentForm == null) return false;

			if (!Druk.EDeklaracje.ExistsFormulaForTheAttachmentForm(attachmentForm.Id,
					attachmentForm.IdWzorWersjaSerwis))
				return false;

			return !string.IsNullOrWhiteSpace(Druk.EDeklaracje
				.GetAttachmentFormFormula(attachmentForm.Id, attachmentForm.IdWzorWersjaSerwis).Formula);
		}

		public string GetPathToTheFinancialStatementAdditionalInformationFile(DrukProject.Entities.Package.PackageFile packageFile)
		{
			// The folder comes from FormFilesDirectory, and the package file builds its own path
			// inside that folder.
			return packageFile
				.GeneratePathToTheFile(DrukProject.ElectronicFinancialStatements.AdditionalInformation.AdditionalInformationEntry.GetPathToTheFilesFolder(FormFilesDirectory));
		}

		public DrukProject.Interfejsy.IGeneralFormsContainerElement GetGeneralFormsContainerElement()
		{
			// GetParent uses this same element to find the parent form.
			return _formularzeNadrzedneContainerElement;
		}

		public async Task<Status> ConvertDeklaracjeXmlFileIntoNordazoPackage(string xmlFilePath, IDeklaracjeFromXmlObjectCreator deklaracjeObjectCreator, IPackageFormsManipulator packageFormsManipulator)
		{
			try
			{
				return await _kalkulacjeFormularza.ConvertDeklaracjeXmlFileIntoNordazoPackage(xmlFilePath, deklaracjeObjectCreator, packageFormsManipulator);
			}
			catch (OutOfMemoryException)
			{
				return new Status(false, WzoryDrukowUstawienia.Ustawienia.ErrorOutOfMemoryException);
			}
			catch (Exception e)
			{
				// The fixed error text and the exception message are joined by a newline into one
				// Status message.
				Status status = new Status(false, Texts.Errors.ErrorConvertingDeklaracjeXmlFileIntoNordazoPackage + Environment.NewLine + e.Message);
				return status;
			}
		}

		public async Task<Status> ConvertFinancialStatementXmlFileIntoNordazoPackage(string financialStatementXmlFilePath, IDeklaracjeFromXmlObjectCreator financialStatementObjectCreator, IPackageFormsManipulator packageFormsManipulator, TypeOfCalculationsUnit calculationsUnit)
		{
			try
			{
				switch (calculationsUnit)
				{
					case TypeOfCalculationsUnit.ZLOTOWKI:
						return await _kalkulacjeFormularza.ConvertFinancialStatementXmlFileIntoNordazoPackageZlotowki(financialStatementXmlFilePath, financialStatementObjectCreator, packageFormsManipulator);

					case TypeOfCalculationsUnit.TYSIACE:
						return await _kalkulacjeFormularza.ConvertFinancialStatementXmlFileIntoNordazoPackageTysiace(financialStatementXmlFilePath, financialStatementObjectCreator, packageFormsManipulator);
				}

				// This is reached only for a unit other than ZLOTOWKI or TYSIACE. The throw is
				// caught at the general catch below, so the caller gets a failed Status whose
				// message includes the unit-specific text.
				throw new ArgumentOutOfRangeException("calculationsUnit",
					Texts.Errors.ErrorNotDefinedHandlerMethodForElectronicFinancialStatementCalculationUnit(calculationsUnit));
			}
			catch (OutOfMemoryException)
			{
				return new Status(false, WzoryDrukowUstawienia.Ustawienia.ErrorOutOfMemoryException);
			}
			catch (Exception e)
			{
				var status = new Status(false,
					Texts.Errors.ErrorConvertingFinancialStatementXmlFileIntoNordazoPackage + Environment.NewLine + e.Message);
				return status;
			}
		}
	}
}
