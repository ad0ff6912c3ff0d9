/*
 * Describes the formulas form of electronic financial statements for the DeklaracjeInfoBase
 * contract. It supplies the folder layout, file names, namespace and online service values, taken
 * from ElectronicFinancialStatementSettings and ResourcesManager. Every path getter builds on
 * GetPathToDirectoryWithFiles, which picks a subfolder from TypeOfCalculationsUnit, so the unit
 * must hold a handled value before any path is requested. Only the integer form of the unit is
 * written to XML. The enum property is ignored by the serializer and is set through the integer
 * one when reading.
 */
using System.IO;
using System.Xml;
using WzoryDrukowUstawienia;
using System.Xml.Serialization;
using DrukProject.Deklaracje;
using DrukProject.ElectronicFinancialStatements.Enums;

namespace DrukProject.ElectronicFinancialStatements.Formulas
{
    public class Formula : DeklaracjeInfoBase
    {
        #region Override methods
        /// <summary>
        /// Builds the path as the extracted root, then DirectoryWithFiles, then the formulas
        /// directory, then a unit subfolder. The subfolder name is CalculationsUnitDirectory
        /// formatted with 1 for ZLOTOWKI and 2 for TYSIACE. For example, a TYSIACE formula ends in
        /// the folder produced by formatting with 2.
        /// </summary>
        public override string GetPathToDirectoryWithFiles(string pathToExtractedForm)
        {
            string pathToDirectory = Path.Combine(pathToExtractedForm, ElectronicFinancialStatementSettings.DirectoryWithFiles,
                ElectronicFinancialStatementSettings.ElectronicFinancialStatementFormulasDirectory);

            switch (TypeOfCalculationsUnit)
            {
                case TypeOfCalculationsUnit.ZLOTOWKI:
                    pathToDirectory = Path.Combine(pathToDirectory, string.Format(ResourcesManager.Instance.CalculationsUnitDirectory, 1));
                    break;

                case TypeOfCalculationsUnit.TYSIACE:
                    pathToDirectory = Path.Combine(pathToDirectory, string.Format(ResourcesManager.Instance.CalculationsUnitDirectory, 2));
                    break;

                // Any other enum value, including an undefined integer read from XML, throws
                // InvalidOperationException. The same happens in each of the five path methods
                // below, since they all call this one.
                default:
                    throw new System.InvalidOperationException(string.Format(
                        ResourcesManager.Instance.InvalidCalculationsUnitValue, TypeOfCalculationsUnit));
            }

            return pathToDirectory;
        }

        public override string GetPathToAssembly(string pathToExtractedForm)
        {
            return Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm), ElectronicFinancialStatementSettings.ElectronicFinancialStatementFormulaAssemblyName);
        }

        public override string GetPathToXdsFile(string pathToExtractedForm)
        {
            return Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm), ElectronicFinancialStatementSettings.ElectronicFinancialStatementFormulasXsdFileName);
        }

        /// <summary>
        /// Unlike the other file paths, the file name here comes from the NazwaPlikuKlasy override
        /// further down. Changing that property therefore moves this path too.
        /// </summary>
        public override string GetPathToCsFile(string pathToExtractedForm)
        {
            return Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm), NazwaPlikuKlasy);
        }

        public override string GetPathToStrongNameKeyFile(string pathToExtractedForm)
        {
            return Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm), ElectronicFinancialStatementSettings.ElectronicFinancialStatementFormulasStrongNameKeyFileName);
        }

        public override string GetPathToXmlFile(string pathToExtractedForm)
        {
            return Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm), ElectronicFinancialStatementSettings.ElectronicFinancialStatementFormulasXmlFileName);
        }
        #endregion //Override methods

        #region Override properties
        /// <summary>
        /// Wskazuje, czy możliwa jest edycja parametrów formularza w głównym oknie programu
        /// </summary>
        [XmlIgnore]
        public override bool EditParentFormParameters
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Wskazuje, czy możliwa jest edycja opisu
        /// </summary>
        [XmlIgnore]
        public override bool EditDescription
        {
            get
            {
                return false;
            }
        }

        [XmlIgnore]
        public override string NamespaceName
        {
            get
            {
                // Formats FormulasNamespaceFormat with the formulas namespace and the raw integer
                // of TypeOfCalculationsUnit. The namespace therefore follows the enum's numeric
                // value, whereas the directory name uses the fixed arguments 1 and 2 chosen in the
                // switch above.
                return string.Format(ResourcesManager.Instance.FormulasNamespaceFormat, ElectronicFinancialStatementSettings.ElectronicFinancialStatementFormulasNamespace, TypeOfCalculationsUnitInt);
            }
        }
        #endregion //Override properties

        #region TypeOfCalculationsUnit
        private TypeOfCalculationsUnit typeOfCalculationsUnit;
        [XmlIgnore]
        public TypeOfCalculationsUnit TypeOfCalculationsUnit
        {
            get { return typeOfCalculationsUnit; }
            set
            {
                // Assigning the unit it already has returns early, so no notification is raised.
                if (typeOfCalculationsUnit == value) return;
                typeOfCalculationsUnit = value;
                NotifyPropertyChanged("TypeOfCalculationsUnit");
            }
        }

        /// <summary>
        /// This integer property is what the XML serializer writes and reads under the element name
        /// TypeOfCalculationsUnit. Its setter casts without a range check and goes through the enum
        /// setter, so deserializing also raises the change notification. An out-of-range number is
        /// only rejected later, when a path is built.
        /// </summary>
        [XmlElement("TypeOfCalculationsUnit")]
        public int TypeOfCalculationsUnitInt
        {
            get { return (int)TypeOfCalculationsUnit; }
            set { TypeOfCalculationsUnit = (TypeOfCalculationsUnit)value; }
        }
        #endregion //TypeOfCalculationsUnit

        #region Override properties
        [XmlIgnore]
        public override string OnlineServiceName
        {
            get
            {
                return ElectronicFinancialStatementSettings.ElectronicFinancialStatementOnLineServiceName;
            }
        }

        [XmlIgnore]
        public override string OnlineServiceAddress
        {
            get
            {
                return ElectronicFinancialStatementSettings.ElectronicFinancialStatementOnLineServiceAddress;
            }
        }

        /// <summary>
        /// Feeds GetPathToCsFile, so the class file sits in the same unit subfolder as the other
        /// files.
        /// </summary>
        [XmlIgnore]
        public override string NazwaPlikuKlasy
        {
            get
            {
                return ElectronicFinancialStatementSettings.ElectronicFinancialStatementFormulasCsFileName;
            }
        }
        #endregion //Override properties
    }
}
