/*
 * Builds a WPF FlowDocument holding the licence text for an activation kind. WczytajLicencje
 * returns a fixed table that maps each RodzajAktywacji value to a main RTF file and optional
 * attachment files. WczytajDokument looks up the requested kind and loads the main RTF from the
 * licence folder beside the entry assembly. It then appends each attachment after a page break.
 * WczytajDomyslnyDokument requests the BRAK_DANYCH entry.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Documents;
using System.Windows.Forms;
using BraneTor.Entities;
using Nordazo.AktywacjaAplikacji.Enums;
using WzoryDrukowUstawienia;

namespace BraneTor.Licencja
{
	public abstract class Licencja
	{

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static System.Windows.Documents.FlowDocument WczytajDomyslnyDokument()
		{
			// BRAK_DANYCH maps to the shared licence plus one attachment in the table
			// WczytajLicencje returns.
			return Licencja.WczytajDokument(RodzajAktywacji.BRAK_DANYCH);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static System.Windows.Documents.FlowDocument WczytajDokument(RodzajAktywacji rodzajAktywacji)
		{
			FlowDocument flowDocument = new FlowDocument();
			List<ObiektLicencji> listaLicencji = Licencja.WczytajLicencje();
			ObiektLicencji obiektLicencji = listaLicencji.Find(delegate (ObiektLicencji x)
			{
				return x.RodzajLicencji == rodzajAktywacji;
			});
			// A kind with no table entry yields an empty document instead of an error.
			if (obiektLicencji == null)
			{
				return flowDocument;
			}

			// Paths resolve against the entry assembly's folder, not the working directory.
			// File.Open throws if the file is missing.
			string plik = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
			plik = Path.Combine(Path.Combine(plik, Ustawienia.LicencjaKatalog), obiektLicencji.NazwaDokumentu);
			FileStream fs = File.Open(plik, FileMode.Open, FileAccess.Read, FileShare.Read);
			using (FileStream plikGlowny = fs)
			{
				TextRange textRange = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
				// The range spans the whole empty document, so loading RTF into it fills the
				// document with the main licence.
				textRange.Load(fs, DataFormats.Rtf);

				foreach (string zalacznik in obiektLicencji.Zalaczniki)
				{
					// An empty section with BreakPageBefore makes each attachment start on a new
					// page when the document is paginated.
					Section section = new Section();
					section.BreakPageBefore = true;
					flowDocument.Blocks.Add(section);

					plik = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
					plik = Path.Combine(Path.Combine(plik, Ustawienia.LicencjaKatalog), zalacznik);

					// Before the next file is opened into the same variable, the stream that was
					// read last is closed.
					fs.Close();
					fs = File.Open(plik, FileMode.Open, FileAccess.Read, FileShare.Read);
					using (FileStream plikZalacznika = fs)
					{
						FlowDocument flowDocument2 = new FlowDocument();
						textRange = new TextRange(flowDocument2.ContentStart, flowDocument2.ContentEnd);
						textRange.Load(fs, DataFormats.Rtf);
						// Blocks are parsed into a scratch document and copied to a list first.
						// The loop then walks that snapshot while moving each block into the main
						// document.
						List<Block> blockList = new List<Block>(flowDocument2.Blocks);
						foreach (Block current in blockList)
						{
							flowDocument.Blocks.Add(current);
						}
					}
				}
			}
			return flowDocument;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<ObiektLicencji> WczytajLicencje()
		{
			List<ObiektLicencji> list = new List<ObiektLicencji>();
			list.Add(new ObiektLicencji
			{
				RodzajLicencji = RodzajAktywacji.DARMOWA,
				NazwaDokumentu = Ustawienia.NazwaLicencjiNiekomercyjnej + Ustawienia.RozszerzenieRtf
			});
			// Each file name is a settings base name plus the RTF extension. For this kind and
			// BRAK_DANYCH, the attachment name also has "2" after its base name.
			list.Add(new ObiektLicencji
			{
				RodzajLicencji = RodzajAktywacji.KOMERCYJNA,
				NazwaDokumentu = Ustawienia.NazwaLicencjiKomercyjnej + Ustawienia.RozszerzenieRtf,
				Zalaczniki = new List<string>
				{
					Ustawienia.NazwaLicencjiZalacznik + "2" + Ustawienia.RozszerzenieRtf
				}
			});
			list.Add(new ObiektLicencji
			{
				RodzajLicencji = RodzajAktywacji.BRAK_DANYCH,
				NazwaDokumentu = Ustawienia.NazwaLicencjiWspolnej + Ustawienia.RozszerzenieRtf,
				Zalaczniki = new List<string>
				{
					Ustawienia.NazwaLicencjiZalacznik + "2" + Ustawienia.RozszerzenieRtf
				}
			});
			return list;
		}
	}
}
