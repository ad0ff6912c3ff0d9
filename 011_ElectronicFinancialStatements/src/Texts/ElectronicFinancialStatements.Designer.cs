namespace ElectronicFinancialStatements.Texts {
    using System;
    
    public abstract class ElectronicFinancialStatements
    {
        public static string XmlFileHasBeenCreated {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(7266);
            }
        }
        
        public static string FileMetricFileHasBeenCreated {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(7372);
            }
        }

        public static string XmlFileHasBeenExported {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(7498);
            }
        }
        
        public static string SaveChangesBeforeExportingFinancialStatementFile {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(7614);
            }
        }
        
        public static string InitRequestXmlFileHasBeenExported {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(7788);
            }
        }
        
        public static string SaveChangesBeforeExportingInitRequestFile {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(7942);
            }
        }
        
        public static string ImportDataWindowTitle {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(8178);
            }
        }

        public static string GeneratingXmlContentSucceed {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(8264);
            }
        }

        public static string XmlGeneratedContent {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(8418);
            }
        }
        
        public static string XmlGeneratedContentSigned {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(8518);
            }
        }
        
        public static string XmlInitGeneratedContent {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(8612);
            }
        }
        
        public static string XmlInitGeneratedContentSigned {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(8716);
            }
        }

        public static string GeneratingFileMetricXmlSucceeed {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(8814);
            }
        }

        public static string ErrorSummaryAfterImportingData {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(8962);
            }
        }

        public static string GeneralErrorWhileGeneratingXmlFile {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(9110);
            }
        }
        
        public static string EmptyXmlContent {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(9318);
            }
        }
        
        public static string GeneralErrorWhileGeneratingFileMetricXml {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(9442);
            }
        }
        
        public static string EmptyFileMetricXml {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(9640);
            }
        }
        
        public static string MissingFormulaForCalculationsUnit(DrukProject.ElectronicFinancialStatements.Enums.TypeOfCalculationsUnit calculationUnit) {
            return string.Format(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(9780), calculationUnit);
        }
        
        public static string MissingFormulaForCalculationsUnitToConvertXmlIntoNordazo(DrukProject.ElectronicFinancialStatements.Enums.TypeOfCalculationsUnit calculationUnit) {
            return string.Format(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(9978), calculationUnit);
        }

        public static string MissingFormulaToGenerateFileMetricXml {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(10200);
            }
        }
        
        public static string GeneralErrorWhileImportingData {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(10376);
            }
        }

        public static string MissingImporterForGivenFile(string fileExtension) {
            return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(10570) + fileExtension + hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(10712);
        }
        
        public static string AskIfSavePackageBeforeOpeningKrsModule {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(10720), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(10950));
            }
        }
        
        public static string AskIfSavePackageBeforeValidatingXmlFile {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(11006) + System.Environment.NewLine + hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(10950);
            }
        }
        
        public static string MessageBeforeImportingDataBilansAndNordazo {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(11212), System.Environment.NewLine, System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(11954));
            }
        }
        
        public static string MessageBeforeImportingDataOnlyNordazo {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(12046), System.Environment.NewLine, System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(11954));
            }
        }
        
        public static string CzyszczenieSprawozdaniaTrwa {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(12418);
            }
        }
        
        public static string CzyszczenieSprawozdaniaKoniec {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(12530);
            }
        }
        
        public static string ImportZostalZakonczony {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(12670);
            }
        }
        
        public static string ImportTrwa {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(12738);
            }
        }
        
        public static string NullObjectSprawozdanieZrodlowe {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(12792);
            }
        }
        
        public static string SprawozdanieZrodloweBrakWybranychDrukow {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(12880);
            }
        }
        
        public static string PrzenoszenieDanychZdrukuDoDrukuTrwa(string formName) {
            return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(12976), formName, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(4184));
        }
        
        public static string DaneNieZostalyPrzeniesioneZDrukuDoDruku {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(13042);
            }
        }
        
        public static string DaneZostalyPrzeniesioneZDrukuDoDruku {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(13106);
            }
        }
        
        public static string BrakFormulyImportujacejDlaDruku {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(13162);
            }
        }
        
        public static string BrakDanychDoPrzeniesieniaZDrukuDoDruku {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(13296);
            }
        }
        
        public static string NieUdaloSiePobracDrukuDocelowego {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(13358);
            }
        }
        
        public static string BrakDanychDoPrzeniesieniaZeSprawozdania {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(13432);
            }
        }
        
        public static string BladWymaganaNowszaWersjaAplikacji {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(13550), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(13668));
            }
        }
        
        public static string ErrorOldFileFormat {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(13768);
            }
        }
        
        public static string SourceFileIsConverted {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(13922);
            }
        }

        public static string ErrorWhilePreparingImporter {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(13996);
            }
        }
        
        public static string SourceFileIsNotFinancialStatement {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(14102);
            }
        }

        public static string PreparingFileToImport {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(14202);
            }
        }
        
        public static string CreatingXmlFinancialStatementIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(14294);
            }
        }
        
        public static string CreatingXmlFinancialStatementIsImpossibleBecauseFileExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(14496);
            }
        }
        
        public static string SigningXmlFinancialStatementIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(14684);
            }
        }

        public static string SigningXmlFinancialStatementIsImpossibleBecauseInitRequestFileExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(14886);
            }
        }
        
        public static string SigningXmlFinancialStatementIsImpossibleBecauseFileDoesntExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(15112);
            }
        }
        
        public static string RemovingXmlFinancialStatementIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(15316);
            }
        }
        
        public static string RemovingSignatureFromFinancialStatementIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(15516);
            }
        }

        public static string RemovingSignatureFromInitRequestIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(15736);
            }
        }

        public static string RemovingXmlFinancialStatementIsImpossibleBecauseFileDoesntExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(15998);
            }
        }
        
        public static string RemovingSignatureFromFinancialStatementIsImpossibleBecauseFileDoesntExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(16200);
            }
        }

        public static string RemovingSignatureFromInitRequestIsImpossibleBecauseFileDoesntExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(16422);
            }
        }
        
        public static string RemovingSignatureFromFinancialStatementIsImpossibleBecauseInitRequestFileExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(16686);
            }
        }

        public static string RemovingXmlFinancialStatementIsImpossibleBecauseInitRequestFileExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(16930);
            }
        }
        
        public static string RemovingInitRequestXmlFileIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(17154);
            }
        }
        
        public static string RemovingInitRequestXmlFileImpossibleBecauseFileDoesntExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(17396);
            }
        }
        
        public static string QuestionIfSignXmlFile {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(17640);
            }
        }
        
        public static string QuestionDoYouWantToSignXmlFileWithSelectedCertificate(string commonName) {
            return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(17846), commonName, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(17994));
        }
        
        public static string GeneralSigningError {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18002);
            }
        }
        
        public static string XmlDocumentHasBeenSigned {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18118);
            }
        }
        
        public static string ButtonTextAddAdditionalDocument {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18174);
            }
        }
        
        public static string ButtonTextAddSigningPersonInfo {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18206);
            }
        }
        
        public static string ButtonTextSignXmlDocument {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18264);
            }
        }
        
        public static string ButtonTextImportXml {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18290);
            }
        }
        
        public static string ButtonTextExportXml {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18330);
            }
        }
        
        public static string ButtonTextRemoveXml {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18360);
            }
        }

        public static string ExportToXmlFinancialStatementDescription {
            get {
                return string.Concat(new string[]{hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18380), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18514), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18696), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18872)});
            }
        }
        
        public static string ExportToXmlInitRequestDescription {
            get {
                return string.Concat(new string[]{hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18962), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18514), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18696), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(18872)});
            }
        }
        
        public static string ImportXmlFinancialStatementDescription {
            get {
                return string.Concat(new string[]{hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(19138), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(19288), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(19444), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(19612)});
            }
        }

        public static string ImportXmlInitRequestDescription {
            get {
                return string.Concat(new string[]{hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(19138), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(19698), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(19444), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(19870)});
            }
        }
        
        public static string SignXmlFinancialStatementDescription {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(19966), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(20082));
            }
        }
        
        public static string SignXmlInitRequestDescription {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(19966), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(20082));
            }
        }
        
        public static string DeleteXmlFinancialStatementDescription {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(20214), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(20306));
            }
        }
        
        public static string DeleteXmlInitRequestDescription {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(20214), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(20384));
            }
        }
        
        public static string GeneralInformationAboutFinancialStatementFile {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(20450);
            }
        }
        
        public static string GeneralInformationAboutInitRequestFile {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(20902);
            }
        }

        public static string GeneralInformationAboutNoSignaturesInTheXmlDocumentSigningFirstPart {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21162);
            }
        }

        public static string GeneralInformationAboutNoSignaturesInTheXmlDocumentSigningButton {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21328), ButtonTextSignXmlDocument, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21328));
            }
        }
        
        public static string GeneralInformationAboutNoSignaturesInTheXmlDocumentSigningSecondPart {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21334);
            }
        }
        
        public static string GeneralInformationAboutNoSignaturesInTheXmlDocumentExportButton {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21328), ButtonTextExportXml, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21328));
            }
        }
        
        public static string GeneralInformationAboutNoSignaturesInTheXmlDocumentExport {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21524);
            }
        }
        
        public static string GeneralInformationAboutNoSignaturesInTheXmlDocumentImportButton {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21328) + ButtonTextImportXml + hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21328);
            }
        }
        
        public static string GeneralInformationAboutNoSignaturesInTheXmlDocumentImport {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(22160);
            }
        }
        
        public static string ButtonTextGenerateXml {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(22340);
            }
        }
        
        public static string ButtonTextOpenPageWithInstructionsForKrs {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(22358);
            }
        }
        
        public static string ButtonTextOpenPageToSignDocumentWithPzOnMinisterstwoCyfryzacji {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(22428);
            }
        }
        
        public static string ButtonTextSaveXMLForKrs {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(22514);
            }
        }
        
        public static string ButtonTextSavePdfForUs {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(22610);
            }
        }

        public static string ButtonTextLoginToMfKrs {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(22702);
            }
        }
        
        public static string NoXmlFileMessage {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(22808), ButtonTextGenerateXml, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(23034));
            }
        }
        
        public static string NoFilesToSendToKasMessage {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(23042), GenerateFilesToSendToKasButtonText, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(23034));
            }
        }
        
        public static string GeneralInformationAboutNoSignaturesInTheInitRequestXmlDocumentSigningFirstPart {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(23306);
            }
        }
        
        public static string GeneralInformationAboutNoSignaturesInTheInitRequestXmlDocumentSigningButtonSign {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21328), ButtonTextSignXmlDocument, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21328));
            }
        }
        
        public static string GeneralInformationAboutNoSignaturesInTheInitRequestXmlDocumentSigningSecondPart {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21334);
            }
        }

        public static string GeneralInformationAboutNoSignaturesInTheInitRequestXmlDocumentSigningButtonExport {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21328), ButtonTextExportXml, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21328));
            }
        }
        
        public static string GeneralInformationAboutNoSignaturesInTheInitRequestXmlDocumentExport {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21524);
            }
        }
        
        public static string GeneralInformationAboutNoSignaturesInTheInitRequestXmlDocumentSigningButtonImport {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21328), ButtonTextImportXml, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(21328));
            }
        }
        
        public static string GeneralInformationAboutNoSignaturesInTheInitRequestXmlDocumentImport {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(23552);
            }
        }
        
        public static string GenerateFilesToSendToKasButtonText {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(23704);
            }
        }
        
        public static string QuestionRemoveXml {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(23722), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(23848));
            }
        }

        public static string QuestionRemoveSignatureFromFinancialStatementFile(string subject, System.Nullable<System.DateTime> signingTime) {
            string o = signingTime.HasValue ? signingTime.Value.ToString(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24040)) : string.Empty;
            return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24082) + o + hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24172) + subject + hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24196);
        }
        
        public static string QuestionRemoveSignatureFromInitRequestFile(string subject, System.Nullable<System.DateTime> signingTime) {
            string o = signingTime.HasValue ? signingTime.Value.ToString(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24040)) : string.Empty;
            return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24082) + o + hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24172) + subject + hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24280);
        }

        public static string QuestionRemoveInitRequestXml {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24404), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24568));
            }
        }
        
        public static string WindowTitleForKas {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24752);
            }
        }
        
        public static string WindowTitleForKrs {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24816);
            }
        }
        
        public static string WindowTitleForUs {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24880);
            }
        }

        public static string AddingAdditionalDocumentsIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(24972);
            }
        }
        
        public static string AddingAdditionalDocumentsIsImpossibleBecauseInitRequestFileExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(25148);
            }
        }
        
        public static string RemovingAdditionalDocumentsIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(25348);
            }
        }
        
        public static string RemovingAdditionalDocumentsIsImpossibleBecauseInitRequestFileExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(25522);
            }
        }
        
        public static string AdditionalDocumentKindCantBeNull {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(25720);
            }
        }

        public static string ErrorWhileCopyingNewAdditionalFileToItsDestinationFolder {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(25830);
            }
        }

        public static string ErrorAdditionalDocumentFileGeneralText {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(25966), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(26232));
            }
        }
        
        public static string ErrorAdditionaDocumentAttach {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(26290), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(26232));
            }
        }
        
        public static string QuestionToRemoveAdditionalDocument(string fileName) {
            return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(26404), fileName, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(17994));
        }
        
        public static string FileDoesntExist {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(26476);
            }
        }

        public static string KasApiZipFileCanNotBeCreateadBecauseTooManyFiles {
            get {
                return string.Format(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(26516), WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.MaxNumberOfFilesInKasApiZip);
            }
        }
        
        public static string ZipFileWithStatementAndMetricHasBeenCreated {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(26926);
            }
        }

        public static string EncryptedZipFileWithStatementAndMetricHasBeenCreated {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(27132);
            }
        }
        
        public static string MissingFileWhenCreatingZipEntry(string fileName) {
            return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(27364), fileName, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(27380));
        }
        
        public static string MissingFilesToCreateZipFileWithStatementAndMetric {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(27414);
            }
        }
        
        public static string MissingZipFileWithStatementAndMetric {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(27614);
            }
        }
        
        public static string CreatingInitRequestXmlFileIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(27802);
            }
        }
        
        public static string CreatingInitRequestXmlFileIsImpossibleBecauseFileExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(28046);
            }
        }
        
        public static string GeneralErrorWhileCreatingInitRequestXml {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(28276);
            }
        }

        public static string InitRequestXmlFileHasBeenCreated {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(28446);
            }
        }

        public static string InitRequestXmlFileHasErrors {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(28590);
            }
        }
        
        public static string KasApiInitRequestErrorWhileSending {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(28778);
            }
        }
        
        public static string KasApiInitRequesetHasBeenSend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(28932);
            }
        }

        public static string ButtonTextKasApiSend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(29064);
            }
        }

        public static string DoYouWantToCloseWindowWhileSendingKasPackage {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(29106);
            }
        }

        public static string KasApiQuestionSend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(29278);
            }
        }
        
        public static string KasApiPackageCantBeSendBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(29422);
            }
        }
        
        public static string KasApiPackageCantBeSendBecauseOfFinancialStatementSignaturesErrors {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(29638);
            }
        }
        
        public static string KasApiPackageCantBeSendBecauseOfInitRequestSignaturesErrors {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(30030);
            }
        }
        
        public static string KasApiQuestionSaveChangesAndSend {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(30430), System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(30614));
            }
        }
        
        public static string KasApiMessageToStartSending {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(30760), ButtonTextKasApiSend, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(30810));
            }
        }
        
        public static string KasApiPutFileError(string fileName) {
            return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(30920), fileName, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(30974));
        }
        
        public static string KasApiPutFileStart(string fileName) {
            return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(31016), fileName, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(31054));
        }
        
        public static string KasApiPutFileSuccess(string fileName) {
            return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(27364), fileName, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(31066));
        }
        
        public static string KasApiCreatingFinishRequestObjectError {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(31104);
            }
        }

        public static string KasApiGeneralErrorWhileCreatingFinishRequestXml {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(31262);
            }
        }

        public static string KasApiFinishRequestXmlContetntHasBeenCreated {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(31470);
            }
        }

        public static string KasApiFinishRequestXmlFileHasBeenCreated {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(31640);
            }
        }

        public static string KasApiFinishRequestXmlFileHasErrors {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(31784);
            }
        }

        public static string KasApiFinishRequestErrorWhileSending {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(31972);
            }
        }

        public static string KasApiFinishRequesetHasBeenSend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(32122);
            }
        }

        public static string KasApiSendingStarted {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(32250);
            }
        }

        public static string KasApiFinancialStatementHasBeenSend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(32378);
            }
        }

        public static string KasApiStatusRequestErrorWhileSending {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(32460);
            }
        }

        public static string KasApiStatusRequesetHasBeenSend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(32580);
            }
        }

        public static string KasApiGeneralInfoBeforeEachStatusChecking(int currentStepNumber, int maxNumberOfSteps) {
            return string.Format(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(32678), currentStepNumber, maxNumberOfSteps);
        }
        
        public static string KasApiCantGetUpo {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(32866);
            }
        }
        
        public static string KasApiCantGetUpoBecauseDocumentIsProcessed {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(32990);
            }
        }

        public static string KasApiCanGetUpoBecausePackageContainsError {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(33294);
            }
        }
        
        public static string KasApiSavingUpoIsInProgress {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(33500);
            }
        }
        
        public static string KasApiUpoXmlContentIsInvalid {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(33606);
            }
        }
        
        public static string KasApiMisingReferenceNumberToGetStatus {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(33746);
            }
        }
        
        public static string KasApiErrorWhileSavingSendingStatus {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(33950);
            }
        }

        public static string KasApiUpoXmlFileHasBeenSaved {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(34068);
            }
        }

        public static string KasApiCloseWindowToShowUpo {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(34200);
            }
        }
        
        public static string KasApiDocumentAcceptedStatus {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(34290);
            }
        }
        
        public static string KasApiDocumentRejectedStatus {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(34328);
            }
        }

        public static string KasApiDocumentRejectedAfterGettingUPO {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(34368);
            }
        }
        
        public static string KasApiMoveToTheNextStepToGetUpo {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(34452);
            }
        }
        
        public static string ButtonTextKasApiGetUpo {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(34634);
            }
        }

        public static string KasApiMessageToGetUpo {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(34660), ButtonTextKasApiGetUpo, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(23034));
            }
        }
        
        public static string KasApiErrorWhileSavingPackageChangesAfterGettingUpo {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(34824);
            }
        }
        
        public static string SendingPackageSavingErrorBeforeSend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(35020);
            }
        }
        
        public static string SendingPackageSavingErrorAfterSend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(35252);
            }
        }
        
        public static string AddingReferenceNumberToPackageErrorAfterSend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(35426);
            }
        }
        
        public static string UndefinedFinancialStatementKind {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(35612);
            }
        }
        
        public static string ImportedFileIsntCorrectXmlFile {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(35712);
            }
        }
        
        public static string ImportingXmlFileIsImpossibleDueToMissingSourceXmlFile {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(35816);
            }
        }

        public static string ImportingXmlFileBecauseIsDifferent {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(35990);
            }
        }

        public static string ImportedXmlFileIsNotSigned {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(36150);
            }
        }

        public static string ImportingFinancialStatementFileError {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(36286);
            }
        }
        
        public static string ImportingFinancialStatementFileSignatureImpossibleBecauseToManySignaturesInExistingDocument {
            get {
                return string.Format(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(36486), WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.MaxNumberOfSignatures);
            }
        }
        
        public static string ImportingFinancialStatementIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(36828);
            }
        }

        public static string ImportingFinancialStatementIsImpossibleBecauseInitRequestFileExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(37022);
            }
        }
        
        public static string ImportingXmlFileCancelledByUser {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(37240);
            }
        }
        
        public static string ImportingFinancialStatementFileSaveChangesBefore {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(37348);
            }
        }

        public static string ImportingFinancialStatementXmlFileSuccess {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(37520);
            }
        }
        
        public static string SendingDatabaseSavingErrorAfterSend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(37634);
            }
        }

        public static string ImportingInitRequestFileError {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(37838);
            }
        }
        
        public static string ImportingInitRequestSignatureImpossibleBecauseToManySignaturesInExistingDocument {
            get {
                return string.Format(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(38080), WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.MaxNumberOfSignatures);
            }
        }

        public static string ImportingInitRequestIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(38464);
            }
        }

        public static string ImportingInitRequestFileSaveChangesBefore {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(38700);
            }
        }

        public static string ImportingInitRequestFileSuccess {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(38934);
            }
        }

        public static string DocumentCanNotBeSignedBeceuseOfMaxNumberOfSignatures {
            get {
                return string.Format(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(39086), WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.MaxNumberOfSignatures);
            }
        }

        public static string SigningInitReuqestXmlFileIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(39394);
            }
        }

        public static string SigningInitReuqestXmlFileIsImpossibleBecauseFileDoesntExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(39638);
            }
        }
        
        public static string PackageHasUnsavedDataDoYouWantToSaveBeforeCloseWindow {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(39884);
            }
        }
        
        public static string GeneralErrorWhileSavingData {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(40010);
            }
        }

        public static string ErrorAddingAdditionalDocumentToManyFiles {
            get {
                return string.Format(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(40104), WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.MaxNumberOfAdditionalDocuments);
            }
        }
        
        public static string NoNewSignaturesToImport {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(40378);
            }
        }
        
        public static string CanNotImportXmlDocumentSignatureBecauseToManySignatures {
            get {
                return string.Format(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(40460), WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.MaxNumberOfSignatures);
            }
        }
        
        public static string PdfForUsHasBeenExported {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(40876);
            }
        }
        
        public static string BladOtwarciaAdresuWww {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(40986);
            }
        }
        
        public static string RemovingSignatureFromFinancialStatementIsImpossibleBecauseThereAreNoSignatures {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(41186);
            }
        }

        public static string RemovingSignatureFromInitRequestIsImpossibleBecauseThereAreNoSignatures {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(41408);
            }
        }
        
        public static string RemovingSignatureFromFinancialStatementIsImpossibleBecauseSignaturePropertiesAreNull {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(41672);
            }
        }

        public static string RemovingSignatureFromInitRequestIsImpossibleBecauseSignaturePropertiesAreNull {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(41892);
            }
        }
        
        public static string RemovingSignatureFromFinancialStatementIsImpossibleBecauseSignaturesCollectionDoesntContainSignature {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(42130);
            }
        }
        
        public static string RemovingSignatureFromInitRequestIsImpossibleBecauseSignaturesCollectionDoesntContainSignature {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(42370);
            }
        }
        
        public static string RemovingSignaturesFromXmlFileGeneralError {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(42652);
            }
        }
        
        public static string RemovingSignatureFromXmlFileSuccess {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(42824);
            }
        }

        public static string AddingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(42898);
            }
        }
        
        public static string AddingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseInitRequestFileExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(43148);
            }
        }
        
        public static string RemovingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(43422);
            }
        }
        
        public static string RemovingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseInitRequestFileExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(43670);
            }
        }
        
        public static string QuestionToRemoveAdditionalInformationAboutFinancialStatementSignature(string personName) {
            return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(43942), personName, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(17994));
        }

        public static string EditingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseItsAlreadySend {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(44048);
            }
        }
        
        public static string EditingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseInitRequestFileExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(44292);
            }
        }

        public static string QuestionToSaveFinancialStatementSignatureAdditionalInfoChangesBeforeClosingWindow {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(44560);
            }
        }

        public static string EnterFinancialStatementApprovalDateBeforeNextStep {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(44680);
            }
        }
        
        public static string MissingFinancialStatementApprovalDateBeforeSendingToKas {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(44876);
            }
        }
        
        public static string CantGenerateMetricFileBecauseFinancialStatementApprovalDateIsNull {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(45130);
            }
        }
        
        public static string FinancialStatementApprovalDateHasWrongValue(System.DateTime minDate, System.DateTime maxDate) {
            return string.Concat(new string[]{hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(45400), minDate.ToShortDateString(), hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(45544), maxDate.ToShortDateString(), hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(4184)});
        }

        public static string ClearingFinancialStatementApprovalDateIsImpossibleBecauseMericFileExists {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(45578);
            }
        }

        public static string MetricFileHasOldFormatPleaseAddNewDocumentToEdocuments {
            get {
                return string.Concat(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(45842), System.Environment.NewLine, System.Environment.NewLine, hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(45976));
            }
        }

        public static string OldStructureOfMetricFileBeforeSendingToKas {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(46478);
            }
        }
        
        public static string KasApiFinancialStatementXmlContentSizeIsToBig(int maxSizeInMB) {
            return string.Format(hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(46798), maxSizeInMB);
        }
        
        public static string FinancialStatementXmlFileToBigBeforeSendingToKas {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(47104);
            }
        }
        
        public static string FinancialStatementSubjectEmailAddressFormatError {
            get {
                return hKwGNNI01c83D3EPD0.cruc6RSiHZWlE0U4l1.LhHLgvbfox(47488);
            }
        }

        // Members the callers use that the hidden resource held under ids no file names: each gives a
        // placeholder made from its name (the XML prefix of the KAS requests, the element names of the
        // metric template, the import dialog's filter description, the message before the reference
        // number is recorded, the error of moving the converted import file).
        public static string KasApiRequestEncoding => "#" + nameof(KasApiRequestEncoding);

        public static string FileMetricTemplateRootElement => "#" + nameof(FileMetricTemplateRootElement);

        public static string FileMetricTemplateActualStructureElement => "#" + nameof(FileMetricTemplateActualStructureElement);

        public static string MainFileExtensionFilterDescription => "#" + nameof(MainFileExtensionFilterDescription);

        public static string AddingReferenceNumberToPackageBeforeSend => "#" + nameof(AddingReferenceNumberToPackageBeforeSend);

        public static string ErrorMoveFilesIntoTargetLocation => "#" + nameof(ErrorMoveFilesIntoTargetLocation);
    }
}
