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
		// The opened form of this form's parent in the package (OtwartyDruk.10's GetGlobalOpenedForm); null without a
		// forms container or a parent element.
		private OtwartyDruk GetParent()
		{
			var formContainer = _dostawcaFormularzy.GetFormsContainer();
			var parentElement = formContainer?.GetParentForm(_formularzeNadrzedneContainerElement);
			if (parentElement == null) return null;
			return _dostawcaFormularzy.DrukPobierz(parentElement.Id);
		}

		public string GetPathToTheFinancialStatementAdditionalInformationFile(DrukProject.Entities.Package.PackageFile packageFile)
		{
			return packageFile
				.GeneratePathToTheFile(DrukProject.ElectronicFinancialStatements.AdditionalInformation.AdditionalInformationEntry.GetPathToTheFilesFolder(FormFilesDirectory));
		}

		public DrukProject.Interfejsy.IGeneralFormsContainerElement GetGeneralFormsContainerElement()
		{
			return _formularzeNadrzedneContainerElement;
		}

		/// <summary>
		/// Wraps the calculation's conversion so that callers always get a Status rather than an
		/// exception; every failure comes back with false.
		/// </summary>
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
				Status status = new Status(false, Texts.Errors.ErrorConvertingDeklaracjeXmlFileIntoNordazoPackage + Environment.NewLine + e.Message);
				return status;
			}
		}

		public async Task<Status> ConvertFinancialStatementXmlFileIntoNordazoPackage(string financialStatementXmlFilePath, IDeklaracjeFromXmlObjectCreator financialStatementObjectCreator, IPackageFormsManipulator packageFormsManipulator, TypeOfCalculationsUnit calculationsUnit)
		{
			try
			{
				// Only whole units and thousands have handlers; any other enum value, including an
				// undefined cast, falls through to the throw below.
				switch (calculationsUnit)
				{
					case TypeOfCalculationsUnit.ZLOTOWKI:
						return await _kalkulacjeFormularza.ConvertFinancialStatementXmlFileIntoNordazoPackageZlotowki(financialStatementXmlFilePath, financialStatementObjectCreator, packageFormsManipulator);

					case TypeOfCalculationsUnit.TYSIACE:
						return await _kalkulacjeFormularza.ConvertFinancialStatementXmlFileIntoNordazoPackageTysiace(financialStatementXmlFilePath, financialStatementObjectCreator, packageFormsManipulator);
				}

				// This throw is caught by the general handler in this method, so callers see it as
				// a failed Status with the message appended.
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
