/*
 * Reads a financial statement UPO XML file into a PotwierdzenieCustom6 object, using the same
 * streaming pattern as the version 7 provider. It differs in three ways. The schema version is
 * taken from the first non-empty namespace URI the reader meets. Only the shared setter and the
 * raw generation date are applied. Errors appear in a WPF message box owned by the main window.
 */
using BazaKontrahentowProject;
using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Potwierdzenie;
using ExceptionExtensionProject;
using Nordazo.InternetConnection.Interfaces;
using NHibernate;
using System;
using System.IO;
using System.Windows;
using System.Xml;

namespace DostawcaDrukowProject.Helpers
{
    public class UpoFinancialStatementProvider : BaseUpoProvider, IUpoProvider
    {
        BazaKontrahentowProject.Enums.UpoType IUpoProvider.UpoType => BazaKontrahentowProject.Enums.UpoType.UPO_FINANCIAL_STATEMENT;

        public UpoFinancialStatementProvider(string basePath, IDocumentServerInfoProvider upoServerInfoProvider, IFileDownloader formsDownloader)
            : base(upoServerInfoProvider, formsDownloader, DocumentType.UPO)
        {
            UpoProvider = this;

            SourceDocumentName = "upo_sfinuosw_wersja_pierwotna.dzip";
            SourceDocumentPath = Path.Combine(basePath, SourceDocumentName);

            InitializeDocumentPackageForm();
        }

        public IEdeklaracjeUpo UrzedowePotwierdzenieOdbioru(string upoXml, NHibernateSessionManager sessionManager)
        {
            PotwierdzenieCustom6 edeklaracjeUpo = null;
            var olumn = string.Empty;
            // A missing file returns null before any object is created.
            if (!File.Exists(upoXml)) { return edeklaracjeUpo; }
            try
            {
                edeklaracjeUpo = new PotwierdzenieCustom6();

                string navSchemaWersja;
                using (var xmlUpoReader = new XmlTextReader(upoXml)
                {
                    DtdProcessing = DtdProcessing.Prohibit,
                })
                {
                    while (xmlUpoReader.Read())
                    {
                        // This runs for every node until a non-empty namespace is found, and the
                        // first such value is kept.
                        if (string.IsNullOrEmpty(edeklaracjeUpo.wersjaSchemy))
                            edeklaracjeUpo.wersjaSchemy = xmlUpoReader.NamespaceURI;

                        // End tags do not clear the name, so later text still pairs with the last
                        // start element.
                        if (xmlUpoReader.NodeType == XmlNodeType.Element)
                            olumn = xmlUpoReader.Name;

                        // The value is only assigned here, and the continue keeps it definitely
                        // assigned for the calls below.
                        if (xmlUpoReader.NodeType == XmlNodeType.Text)
                            navSchemaWersja = xmlUpoReader.Value;
                        else
                            continue;

                        SetCommonUpoValues(olumn, navSchemaWersja, sessionManager, edeklaracjeUpo);

                        if (olumn == "DataWygenerowaniaDokumentu")
                            edeklaracjeUpo.DataWygenerowaniaDokumentuTekst = navSchemaWersja;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown, not rethrown, so whatever was filled before the failure is
                // still returned.
                WPFMessages.Error.Show("Wystąpił błąd", ex.ErrorInfo(), Application.Current.MainWindow);
            }

            return edeklaracjeUpo;
        }
    }
}
