// Stand-in for the NordazoDruki forms SOAP service: its own small catalogue of forms and files, and the lookups on it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FormsServiceStub
{
    public class Form
    {
        public int IdDruk;
        public string NazwaSkrocona;
        public string NazwaPelna;
        public int IdDzial;
        /// <summary>Document kind asked for by PobierzDrukInfo (0 an ordinary form, 1 UPO, 2 JPK_FA...).</summary>
        public int RodzajDruku;
        public string WersjaDokumentu;
        public string MinimalnaWersjaFaktury;
        public List<FormVersion> Versions = new List<FormVersion>();

        public FormVersion Newest { get { return Versions.OrderByDescending(v => v.Zmiana).First(); } }
    }

    public class FormVersion
    {
        public int IdWersja;
        public int IdWersjaPlik;
        public DateTime Zmiana;
        public string InformacjeHtml;
        public bool PrzykladyWypelnien;
        public List<RelatedForm> Powiazane = new List<RelatedForm>();
        public string FileName;
    }

    public class RelatedForm
    {
        public int IdDruk;
        public int IdWersja;
        public int IleRazy;
        public bool PozwolNaImportZDysku;
    }

    /// <summary>A template file found for a JPK or financial-statement header.</summary>
    public class HeaderFile
    {
        public string Kod, KodSystemowy, Wariant, WersjaSchemy;
        public int LiczbaKolumn;
        public string FormName, FileName;
        public int CalculationsUnit;
    }

    public class Catalogue
    {
        public readonly Dictionary<int, string> Dzialy = new Dictionary<int, string>
        {
            { 1, "Podatek od towarów i usług" }, { 2, "Podatek dochodowy" }, { 3, "Jednolity Plik Kontrolny" }, { 4, "Urzędowe poświadczenia odbioru" }
        };

        public readonly List<Form> Forms = new List<Form>();
        public readonly List<HeaderFile> JpkFiles = new List<HeaderFile>();
        public readonly List<HeaderFile> FinancialStatementFiles = new List<HeaderFile>();
        public readonly Dictionary<string, string> Changelogs = new Dictionary<string, string>();
        public readonly List<KeyValuePair<string, string>> Films = new List<KeyValuePair<string, string>>();
        public DateTime DaneAutoryzujaceData = new DateTime(2026, 1, 15);
        public readonly List<string> DaneAutoryzujacePliki = new List<string> { "dane_autoryzujace_2025.xml" };
        public bool AllowXmlDsigFilter2ForKrs = true;

        public Catalogue()
        {
            Add(101, "VAT-7", "Deklaracja dla podatku od towarów i usług", 1, 0, null, null,
                V(20, 3, "2025-01-10", "vat7_20.dzip", "<p>VAT-7 (20)</p>", true),
                V(21, 5, "2026-02-01", "vat7_21.dzip", "<p>VAT-7 (21): nowy wzór od lutego 2026.</p>", true,
                    R(102, 5, 1, false), R(103, 3, 99, true)));
            Add(102, "VAT-ZD", "Zawiadomienie o skorygowaniu podstawy opodatkowania", 1, 0, null, null,
                V(5, 2, "2025-06-01", "vatzd_5.dzip", null, false));
            Add(103, "ORD-ZU", "Uzasadnienie przyczyn złożenia korekty", 1, 0, null, null,
                V(3, 1, "2024-03-01", "ordzu_3.dzip", "<p>ORD-ZU</p>", false));
            Add(201, "PIT-36", "Zeznanie o wysokości osiągniętego dochodu", 2, 0, null, null,
                V(28, 4, "2026-01-05", "pit36_28.dzip", "<p>PIT-36 (28)</p>", true, R(202, 19, 1, true)));
            Add(202, "PIT/B", "Informacja o dochodach z działalności gospodarczej", 2, 0, null, null,
                V(19, 2, "2026-01-05", "pitb_19.dzip", null, false));
            Add(301, "JPK_FA(3)", "Jednolity Plik Kontrolny - faktury VAT (3)", 3, 2, "3", "1",
                V(1, 2, "2020-01-01", "jpk_fa_3.dzip", null, false));
            Add(302, "JPK_FA(4)", "Jednolity Plik Kontrolny - faktury VAT (4)", 3, 2, "4", "3",
                V(1, 1, "2022-04-01", "jpk_fa_4.dzip", null, false));
            Add(401, "UPO", "Urzędowe poświadczenie odbioru", 4, 1, "6", null,
                V(1, 1, "2019-01-01", "upo_6.dzip", null, false));

            JpkFiles.Add(new HeaderFile { Kod = "JPK_VAT", KodSystemowy = "JPK_V7M (2)", Wariant = "2", WersjaSchemy = "1-0E", FormName = "JPK_V7M(2)", FileName = "jpk_v7m_2.dzip" });
            JpkFiles.Add(new HeaderFile { Kod = "JPK_FA", KodSystemowy = "JPK_FA (4)", Wariant = "4", WersjaSchemy = "1-0", FormName = "JPK_FA(4)", FileName = "jpk_fa_4.dzip" });
            FinancialStatementFiles.Add(new HeaderFile { Kod = "SprFinJednostkaInnaWZlotych", KodSystemowy = "SFJINZ (1)", Wariant = "1", WersjaSchemy = "1-0", LiczbaKolumn = 2, FormName = "SF jednostka inna (zł)", FileName = "sfjinz_1_zl.dzip", CalculationsUnit = 1 });
            FinancialStatementFiles.Add(new HeaderFile { Kod = "SprFinJednostkaInnaWZlotych", KodSystemowy = "SFJINZ (1)", Wariant = "1", WersjaSchemy = "1-0", LiczbaKolumn = 2, FormName = "SF jednostka inna (tys. zł)", FileName = "sfjinz_1_tys.dzip", CalculationsUnit = 2 });
            FinancialStatementFiles.Add(new HeaderFile { Kod = "SprFinJednostkaInnaWZlotych", KodSystemowy = "SFJINZ (1)", Wariant = "1", WersjaSchemy = "1-0", LiczbaKolumn = 4, FormName = "SF jednostka inna, 4 kolumny (zł)", FileName = "sfjinz_1_4k.dzip", CalculationsUnit = 1 });

            Changelogs["3.0.11.0"] = "<h1>BraneTor 3.0.11</h1><p>Nowe wzory VAT-7 i PIT-36.</p>";
            Films.Add(new KeyValuePair<string, string>("Pierwsze kroki", "films/pierwsze_kroki.mp4"));
            Films.Add(new KeyValuePair<string, string>("Wysyłka e-deklaracji", "films/wysylka.mp4"));
        }

        private void Add(int id, string skrot, string nazwa, int dzial, int rodzaj, string wersjaDokumentu, string minFaktura, params FormVersion[] versions)
        {
            Forms.Add(new Form { IdDruk = id, NazwaSkrocona = skrot, NazwaPelna = nazwa, IdDzial = dzial, RodzajDruku = rodzaj, WersjaDokumentu = wersjaDokumentu, MinimalnaWersjaFaktury = minFaktura, Versions = versions.ToList() });
        }

        private static FormVersion V(int id, int plik, string zmiana, string file, string html, bool przyklady, params RelatedForm[] powiazane)
        {
            return new FormVersion { IdWersja = id, IdWersjaPlik = plik, Zmiana = DateTime.Parse(zmiana), FileName = file, InformacjeHtml = html, PrzykladyWypelnien = przyklady, Powiazane = powiazane.ToList() };
        }

        private static RelatedForm R(int id, int wersja, int ileRazy, bool import)
        {
            return new RelatedForm { IdDruk = id, IdWersja = wersja, IleRazy = ileRazy, PozwolNaImportZDysku = import };
        }

        public Form Find(int idDruk)
        {
            return Forms.FirstOrDefault(f => f.IdDruk == idDruk);
        }

        public FormVersion Find(int idDruk, int idWersja)
        {
            var form = Find(idDruk);
            return form == null ? null : form.Versions.FirstOrDefault(v => v.IdWersja == idWersja);
        }

        /// <summary>Whether a form may stand as an attachment of another: one of the parent's versions lists it as related.</summary>
        public bool IsRelated(int idDrukParent, int idDruk)
        {
            var parent = Find(idDrukParent);
            return parent != null && parent.Versions.Any(v => v.Powiazane.Any(r => r.IdDruk == idDruk));
        }

        /// <summary>The file of a version's fill-in example.</summary>
        public static string PrzykladPlik(FormVersion version)
        {
            return System.IO.Path.GetFileNameWithoutExtension(version.FileName) + "_przyklad.pdf";
        }

        /// <summary>Every file the catalogue serves for download.</summary>
        public IEnumerable<string> FileNames
        {
            get
            {
                return Forms.SelectMany(f => f.Versions).Select(v => v.FileName)
                    .Concat(JpkFiles.Select(f => f.FileName)).Concat(FinancialStatementFiles.Select(f => f.FileName))
                    .Concat(DaneAutoryzujacePliki).Concat(Films.Select(f => f.Value.Substring("films/".Length)))
                    .Concat(Forms.SelectMany(f => f.Versions).Where(v => v.PrzykladyWypelnien).Select(PrzykladPlik));
            }
        }

        /// <summary>The content served for a file: generated from the catalogue entry it belongs to.</summary>
        public byte[] FileContent(string fileName)
        {
            if (!FileNames.Contains(fileName))
                return null;
            var version = Forms.SelectMany(f => f.Versions.Select(v => new { f, v })).FirstOrDefault(x => x.v.FileName == fileName);
            string text = version == null
                ? "Plik " + fileName + " (zastępczy serwis wzorów)"
                : string.Format("Wzór {0} ({1}), IdDruk {2}, IdWersja {3}, wersja pliku {4}", version.f.NazwaSkrocona, version.f.NazwaPelna, version.f.IdDruk, version.v.IdWersja, version.v.IdWersjaPlik);
            return System.Text.Encoding.UTF8.GetBytes(text);
        }
    }
}
