namespace DostawcaDrukowProject.Texts {
    using System;
    
    
    /// <summary>
    ///   Klasa zasobu z wyszukiwaniem zlokalizowanych ci¹gów itd.
    /// </summary>
    public abstract partial class Errors {
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Coœ nie powiod³o siê podczas zapisywania danych z formularzy. Prosimy spróbowaæ ponownie...
        /// </summary>
        public static string Error_SavingFormsData {
            get {
                return ResourceManager.GetString("Error_SavingFormsData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas próby pobrania otwartego formularza {0}..
        /// </summary>
        public static string ErrorGettingObjectOfOpenedForm(string formName) {
            return string.Format(ResourceManager.GetString("ErrorGettingObjectOfOpenedForm", resourceCulture), formName);
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ niespodziewany b³¹d podczas próby uruchomienia formu³y importujacej {0}. Proszê spróbowaæ ponownie. Jeœli problem bêdzie siê powtarzaæ proszê siê skontaktowaæ z pomoc¹ techniczn¹..
        /// </summary>
        public static string ErrorExecutingImportFormula {
            get {
                return ResourceManager.GetString("ErrorExecutingImportFormula", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas próby pobrania formularza {0}->null..
        /// </summary>
        public static string ErrorNullObjectObliczenia(string formName) {
            return string.Format(ResourceManager.GetString("ErrorNullObjectObliczenia", resourceCulture), formName);
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Nie mo¿na kontynuowaæ operacji z powodu braku wymaganych danych liczbowych.
        /// </summary>
        public static string ErrorCantContinueCalculations {
            get {
                return ResourceManager.GetString("ErrorCantContinueCalculations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Podczas z³o¿enia zeznania wyst¹pi³ problem..
        /// </summary>
        public static string ErrorFilingDeclaration {
            get {
                return ResourceManager.GetString("ErrorFilingDeclaration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Coœ nie powiod³o siê podczas wczytywania danych liczbowych dla zadeklarowanych okresów dla otwartych deklaracji. Dane dla deklaracji mog¹ byæ niekompletne..
        /// </summary>
        public static string Error_InitializingOpenedForms {
            get {
                return ResourceManager.GetString("Error_InitializingOpenedForms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Coœ nie powiod³o siê podczas wczytywania danych liczbowych dla formularza {0} dla zadeklarowanych okresów. Dane mog¹ byæ niekompletne..
        ///Jeœli problem bêdzie siê powtarzaæ proszê skontaktuj siê z pomoc¹ techniczn¹..
        /// </summary>
        public static string Error_InitializingOpenedForm(string formName) {
            return string.Format(ResourceManager.GetString("Error_InitializingOpenedForm", resourceCulture), formName);
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Coœ nie powiod³o siê podczas wczytywania danych liczbowych dla formularza o id {0} dla zadeklarowanych okresów. Dane mog¹ byæ niekompletne..
        ///Jeœli problem bêdzie siê powtarzaæ proszê skontaktuj siê z pomoc¹ techniczn¹..
        /// </summary>
        public static string Error_InitializingOpenedForm(System.Guid formId) {
            return string.Format(ResourceManager.GetString("Error_InitializingOpenedForm", resourceCulture), formId);
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Deklaracja Ÿród³owa powinna byæ inna ni¿ deklaracja docelowa..
        /// </summary>
        public static string Error_FormsDependency_SourceShouldBeDifferentFromDestination {
            get {
                return ResourceManager.GetString("Error_FormsDependency_SourceShouldBeDifferentFromDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Nie uda³o siê usun¹æ wszystkich po³¹czeñ pomiêdzy wybranymi deklaracjami. Po³¹czenie mo¿e pozostaæ w ³adzy pliku rejestru obliczeñ. Prosimy siê skontaktowaæ z pomoc¹ techniczn¹..
        /// </summary>
        public static string Error_FormsDependency_NotAllRemoved {
            get {
                return ResourceManager.GetString("Error_FormsDependency_NotAllRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas czyszczenia rejestru obliczeñ..
        /// </summary>
        public static string Error_FormsDependency_RegistryClearing {
            get {
                return ResourceManager.GetString("Error_FormsDependency_RegistryClearing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas rejestrowania zmian danych liczbowych..
        /// </summary>
        public static string Error_FormsChanges_RegisteringFormChange {
            get {
                return ResourceManager.GetString("Error_FormsChanges_RegisteringFormChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas rejestrowania zmian deklaracji. Nie mo¿na zarejestrowaæ zmiany deklaracji, której odwo³anie jest puste..
        /// </summary>
        public static string Error_FormsChanges_RegisteringNullOpenedForm {
            get {
                return ResourceManager.GetString("Error_FormsChanges_RegisteringNullOpenedForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ nieznany problem podczas obliczania deklaracji. Prosimy spróbowaæ ponownie..
        /// </summary>
        public static string Error_CalculatingForms_Exception {
            get {
                return ResourceManager.GetString("Error_CalculatingForms_Exception", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Nie mo¿na uruchomiæ walidacji deklaracji poniewa¿ nie znaleziono otwartej deklaracji, która ma zdefiniowan¹ jak¹kolwiek walidacjê..
        /// </summary>
        public static string Error_CantRunValidationBecauseThereIsNoFormWithValidation {
            get {
                return ResourceManager.GetString("Error_CantRunValidationBecauseThereIsNoFormWithValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Nie mo¿na uruchomiæ walidacji statusu VAT podatnika, poniewa¿ nie znaleziono otwartej deklaracji, która ma zdefiniowan¹ jak¹kolwiek walidacjê..
        /// </summary>
        public static string Error_CantRunVatStatusValidationBecauseThereIsNoFormWithValidation {
            get {
                return ResourceManager.GetString("Error_CantRunVatStatusValidationBecauseThereIsNoFormWithValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Nie mo¿na uruchomiæ walidacji deklaracji poniewa¿ wyst¹pi³ problem podczas wczytywania danych liczbowych dla formularzy..
        /// </summary>
        public static string Error_CantRunValidationBecauseOfCalculationsLoadingErrors {
            get {
                return ResourceManager.GetString("Error_CantRunValidationBecauseOfCalculationsLoadingErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Nie mo¿na uruchomiæ walidacji statusu VAT podatnika, poniewa¿ wyst¹pi³ problem podczas wczytywania danych liczbowych dla formularzy..
        /// </summary>
        public static string Error_CantRunStatusVatValidationBecauseOfCalculationsLoadingErrors {
            get {
                return ResourceManager.GetString("Error_CantRunStatusVatValidationBecauseOfCalculationsLoadingErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas próby utworzenia kopi¹ bezpieczeñstwa wczytywanego pliku..
        /// </summary>
        public static string ErrorSavingFileCopy {
            get {
                return ResourceManager.GetString("ErrorSavingFileCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas próby przeniesiena pliku do nowej lokalizacji. Kopia pliku przed przeniesieniem zosta³a wykonana pod nazw¹ {0}..
        /// </summary>
        public static string ErrorMovingFileToNewLocationCopyHasBeenMade(string backupFile) {
            return string.Format(ResourceManager.GetString("ErrorMovingFileToNewLocationCopyHasBeenMade", resourceCulture), backupFile);
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas składania podsumowania deklaracji JPK_FA..
        /// </summary>
        public static string FillingJPKFASummaryFailed {
            get {
                return ResourceManager.GetString("FillingJPKFASummaryFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas wypeniania danych w ³adzy deklaracji JPK_FA..
        /// </summary>
        public static string FillingJPKFADocumentFailed {
            get {
                return ResourceManager.GetString("FillingJPKFADocumentFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas wypeniania danych w ³adzy deklaracji JPK_PKPiR..
        /// </summary>
        public static string FillingJPK_PKPiRDocumentFailed {
            get {
                return ResourceManager.GetString("FillingJPK_PKPiRDocumentFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas wypeniania danych w ³adzy deklaracji JPK_EWP..
        /// </summary>
        public static string FillingJPK_EWPDocumentFailed {
            get {
                return ResourceManager.GetString("FillingJPK_EWPDocumentFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas próby pobrania z pliku XML sprawozdania finasowego..
        /// </summary>
        public static string ErrorGettingXmlElectronicFinancialStatement {
            get {
                return ResourceManager.GetString("ErrorGettingXmlElectronicFinancialStatement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas przekszta³cania pliku XML sprawozdania finasowego na paczkê Nordazo..
        /// </summary>
        public static string ErrorConvertingFinancialStatementXmlFileIntoNordazoPackage {
            get {
                return ResourceManager.GetString("ErrorConvertingFinancialStatementXmlFileIntoNordazoPackage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas przekszta³cania pliku XML deklaracji na paczkê Nordazo..
        /// </summary>
        public static string ErrorConvertingDeklaracjeXmlFileIntoNordazoPackage {
            get {
                return ResourceManager.GetString("ErrorConvertingDeklaracjeXmlFileIntoNordazoPackage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Wyst¹pi³ problem podczas pobierania pliku z metryk¹ wygenerowanego sprawozdania finansowego w formie elektroniczej..
        /// </summary>
        public static string ErrorGettingElectronicFinancialStatementFileMetricXml {
            get {
                return ResourceManager.GetString("ErrorGettingElectronicFinancialStatementFileMetricXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Nie okreœlono metody id przetwarzania dla jednostki sprawozdania finansowego o typie {0}. Technicznie jest to sytuacja niedopuszczalna i nie powinna mieæ miejsca. Proszê skontaktowaæ siê z pomoc¹ techniczn¹..
        /// </summary>
        public static string ErrorNotDefinedHandlerMethodForElectronicFinancialStatementCalculationUnit(DrukProject.ElectronicFinancialStatements.Enums.TypeOfCalculationsUnit calculationUnit) {
            return string.Format(ResourceManager.GetString("ErrorNotDefinedHandlerMethodForElectronicFinancialStatementCalculationUnit", resourceCulture), calculationUnit);
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Dla zdefiniowanego wydruku nie zaindeksowano zmiennej systemowej: .
        /// </summary>
        public static string BladDrukZapis {
            get {
                return ResourceManager.GetString("BladDrukZapis", resourceCulture);
            }
        }
    }
}
