using NHibernate;
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows;
using System.Xml;
using BazaKontrahentowProject;
using DostawcaDrukowProject.Interfaces;
using ExceptionExtensionProject;
using Nordazo.InternetConnection.Interfaces;
using DostawcaDrukowProject.Calculations;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Potwierdzenie;
using DostawcaDrukowProject.Enums;

namespace DostawcaDrukowProject.Helpers
{
    public class Upo7Provider : BaseUpoProvider, IUpoProvider
    {
        /// <summary>
        /// The interface property is implemented explicitly, so it is visible only through an
        /// IUpoProvider reference.
        /// </summary>
        BazaKontrahentowProject.Enums.UpoType IUpoProvider.UpoType => BazaKontrahentowProject.Enums.UpoType.UPO_V7;

        public Upo7Provider(string basePath, IDocumentServerInfoProvider upoServerInfoProvider, IFileDownloader formsDownloader)
            : base(upoServerInfoProvider, formsDownloader, DocumentType.UPO_7)
        {
            UpoProvider = this;

            SourceDocumentName = "upo_v7_wersja_pierwotna.dzip";
            SourceDocumentPath = Path.Combine(basePath, SourceDocumentName);

            InitializeDocumentPackageForm();
        }

        public IEdeklaracjeUpo UrzedowePotwierdzenieOdbioru(string upoXml, NHibernateSessionManager sessionManager)
        {
            PotwierdzenieCustom7 edeklaracjeUpo = null;
            // A missing file returns null without showing an error, so callers must handle a null
            // result.
            if (!File.Exists(upoXml)) { return edeklaracjeUpo; }
            try
            {
                // The instance exists before parsing starts, so a parse error still returns a
                // partly filled object rather than null.
                edeklaracjeUpo = new PotwierdzenieCustom7();

                var olumn = String.Empty;
                var navSchemaWersja = String.Empty;
                // DTD processing is prohibited, so a document carrying a DOCTYPE throws and lands
                // in the catch below.
                using (var xmlUpoReader = new XmlTextReader(upoXml)
                {
                    DtdProcessing = DtdProcessing.Prohibit,
                })
                {
                    while (xmlUpoReader.Read())
                    {
                        if (xmlUpoReader.NodeType == XmlNodeType.Element)
                        {
                            // The last element name is kept across reads, so the text nodes that
                            // follow are attributed to it.
                            olumn = xmlUpoReader.Name;
                            // The schema version comes from the kodSystemowy attribute, not from
                            // the element text.
                            if (olumn == "WersjaSchemy")
                                edeklaracjeUpo.wersjaSchemy = xmlUpoReader.GetAttribute("kodSystemowy");
                        }

                        // Only text nodes carry values; whitespace, end tags and comments are
                        // skipped.
                        if (xmlUpoReader.NodeType != XmlNodeType.Text)
                            continue;

                        navSchemaWersja = xmlUpoReader.Value;

                        // Each setter gets every text value along with the current element name.
                        SetCommonUpoValues(olumn, navSchemaWersja, sessionManager, edeklaracjeUpo);
                        SetUpoValue(olumn, "KodFormularza", navSchemaWersja, edeklaracjeUpo);
                        SetUpoValue(olumn, "NS", navSchemaWersja, edeklaracjeUpo);
                        SetUpoValue(olumn, "wersja", navSchemaWersja, edeklaracjeUpo);
                        SetUpoValue(olumn, "wersjaKrajowa", navSchemaWersja, edeklaracjeUpo);
                        SetUpoValue(olumn, "dataWygenerowaniaDokumentu", navSchemaWersja, edeklaracjeUpo);
                        SetUpoValue(olumn, "RokSprawozdawczy", navSchemaWersja, edeklaracjeUpo);
                        SetUpoValue(olumn, "IdentyfikatorPodatnika", navSchemaWersja, edeklaracjeUpo);

                        // The match is case sensitive, so this handles the capitalised element,
                        // while the lowercase name goes through SetUpoValue.
                        if (olumn == "DataWygenerowaniaDokumentu")
                            edeklaracjeUpo.DataWygenerowaniaDokumentuTekst = navSchemaWersja;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in a dialog over the main window and not rethrown, so this must
                // run where a WPF application is active.
                WPFMessages.Error.Show("Wystąpił błąd", ex.ErrorInfo(), (Window)System.Windows.Application.Current.MainWindow);
            }

            return edeklaracjeUpo;
        }
    }
}
