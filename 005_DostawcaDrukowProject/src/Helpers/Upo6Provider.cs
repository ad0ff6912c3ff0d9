/*
 * Supplies version 6 official receipts. The constructor points the base provider at a source
 * package under basePath and initializes the package form. UrzedowePotwierdzenieOdbioru streams a
 * receipt XML file into a PotwierdzenieCustom6. It remembers the most recently opened element and
 * passes each text value to SetCommonUpoValues and SetUpoValue, which fill the matching fields.
 */
using System;
using System.IO;
using System.Xml;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Potwierdzenie;
using ExceptionExtensionProject;
using Nordazo.InternetConnection.Interfaces;

namespace DostawcaDrukowProject.Helpers
{
	public class Upo6Provider : BaseUpoProvider, IUpoProvider
	{
		private static Upo6Provider _instance;
		UpoType IUpoProvider.UpoType => UpoType.UPO_V6;

		public Upo6Provider(string basePath, IDocumentServerInfoProvider upoServerInfoProvider, IFileDownloader formsDownloader)
			: base(upoServerInfoProvider, formsDownloader, Enums.DocumentType.UPO)
		{
			UpoProvider = this;

			SourceDocumentName = "upo_wersja_pierwotna.dzip";
			SourceDocumentPath = Path.Combine(basePath, SourceDocumentName);

			InitializeDocumentPackageForm();
		}

		/// <summary>
		/// Reads the receipt's elements into PotwierdzenieCustom6; null for a missing file.
		/// </summary>
		public IEdeklaracjeUpo UrzedowePotwierdzenieOdbioru(string upoXml, NHibernateSessionManager sessionManager)
		{
			if (!File.Exists(upoXml)) { return null; }
			var edeklaracjeUpo = new PotwierdzenieCustom6();
			var element = string.Empty;
			try
			{
				// DTD processing is prohibited, so a receipt containing a DOCTYPE makes Read
				// throw, and the catch below handles it.
				using (var xmlUpoReader = new XmlTextReader(upoXml) { DtdProcessing = DtdProcessing.Prohibit })
				{
					while (xmlUpoReader.Read())
					{
						// The schema version comes from the first node read whose namespace URI is
						// non-empty. Nodes before it, such as the XML declaration, leave the field
						// empty, so the check repeats.
						if (string.IsNullOrEmpty(edeklaracjeUpo.wersjaSchemy))
							edeklaracjeUpo.wersjaSchemy = xmlUpoReader.NamespaceURI;
						if (xmlUpoReader.NodeType == XmlNodeType.Element)
							element = xmlUpoReader.Name;
						// Only text nodes carry values. Each one is attributed to the last element
						// opened, so a value is matched by the name of the element that encloses
						// it.
						if (xmlUpoReader.NodeType != XmlNodeType.Text)
							continue;

						SetCommonUpoValues(element, xmlUpoReader.Value, sessionManager, edeklaracjeUpo);
						foreach (var name in new[] { "KodFormularza", "NumerReferencyjny", "NIP1", "PESEL1", "NumerIdentyfikacyjny", "NIP2", "PESEL2",
							"RokCD", "MiesiacCD", "RokCE", "MiesiacCE", "KwartalCD", "CelZlozenia", "OkresInny" })
							SetUpoValue(element, name, xmlUpoReader.Value, edeklaracjeUpo);
						if (element == "DataWygenerowaniaDokumentu")
							edeklaracjeUpo.DataWygenerowaniaDokumentuTekst = xmlUpoReader.Value;
					}
				}
			}
			catch (Exception ex)
			{
				// After a read error the window is shown and the partly filled object is still
				// returned, not null.
				ErrorWindow.Show("Wystąpił błąd", ex.ErrorInfo());
			}

			return edeklaracjeUpo;
		}
	}
}
