/*
 * Builds the C# source of one generated calculations class from the form definition held in druk
 * and compiles it with the CodeDOM CSharpCodeProvider. CreateAssemblyWithCalculationsFunctions
 * joins fixed helper methods with the output of every Load/Get/Fill builder in a fixed order.
 * CompileCode then prepends using directives, adds assembly references and compiles. Generuj
 * writes the result to a file in the form directory, while Test only compiles and turns any
 * exception into a failed Status. Assemblies taken from form files are released from FileLocker
 * before compiling and are locked read-only again once the compile has no errors. rodzajDeklaracji
 * decides whether main-form or attachment formulas are included.
 */
using DrukProject;
using DrukProject.Deklaracje;
using DrukProject.Enums;
using FileLockerProject;
using Microsoft.CSharp;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using WzoryDrukowUstawienia;
using TypeOfCalculationsUnit = DrukProject.ElectronicFinancialStatements.Enums.TypeOfCalculationsUnit;

namespace DostawcaDrukowProject.Calculations
{
    /// <summary>
    /// Keeps one form and its context. Each Generuj or Test call rebuilds the whole source from the
    /// current state of druk, so changes made to druk between calls show up in the next compile.
    /// </summary>
    public class CalculationsAssemblyCreator
    {
        /// <summary>
        /// Directory of the form's files. It resolves the assembly paths of formulas through
        /// GetPathToAssembly and is also the directory of the output assembly in Generuj.
        /// </summary>
        private readonly String path;
        /// <summary>
        /// Parent form id. Together with kodWersji it is passed to GetAttachmentFormFormula, both
        /// when referencing the attachment assembly and when inserting the attachment formula body.
        /// </summary>
        private readonly Guid? iDDoWstawieniaBezpośrednioPodFormularz;
        private readonly int kodWersji;
        private readonly Druk druk;
        /// <summary>
        /// GLOWNY enables main-form and financial-statement content. ZALACZNIK enables only the
        /// attachment formula body.
        /// </summary>
        private readonly RodzajDeklaracji rodzajDeklaracji;

        /// <summary>
        /// Only stores its arguments. druk must not be null, because the builders read druk.Strony,
        /// druk.DrukWalidacja and other members without null checks.
        /// </summary>
        public CalculationsAssemblyCreator(Druk druk, String pathToFormFilesDirectory, RodzajDeklaracji rodzajDeklaracji,
            Guid? parentFormId, int parentFormOnlineVersionId)
        {
            this.druk = druk;
            this.path = pathToFormFilesDirectory;
            this.rodzajDeklaracji = rodzajDeklaracji;
            this.iDDoWstawieniaBezpośrednioPodFormularz = parentFormId;
            this.kodWersji = parentFormOnlineVersionId;

        }

        #region public void Generuj()

        /// <summary>
        /// info = false makes CompileCode set OutputAssembly, so the compiled class is written to
        /// disk. A compile error reaches the caller as the ArgumentException thrown by CompileCode.
        /// </summary>
        public void Generuj()
        {
            CreateAssemblyWithCalculationsFunctions(false);
        }

        #endregion

        #region public StatusOperacji.Status Test()

        /// <summary>
        /// Compiles with info = true, so no output file is set. Any exception, including the
        /// compile-error ArgumentException, becomes a Status with Success = false and the exception
        /// message.
        /// </summary>
        public StatusOperacji.Status Test()
        {
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            try
            {
                CreateAssemblyWithCalculationsFunctions(true);
            }
            catch (Exception ex)
            {
                status.Success = false;
                // For compile errors this message already holds the error count, each error with
                // its line and the full generated source.
                status.Message = ex.Message;
                return status;
            }
            return status;
        }

        #endregion

        #region private void CreateAssemblyWithCalculationsFunctions(bool info)

        /// <summary>
        /// The generated members are class members, so their order does not change behaviour, only
        /// the line numbers in error messages. The fixed helper part has no line breaks, so after
        /// CompileCode prepends the header it shares one line with the namespace and class opening
        /// and with the first line of the LoadControlFields output. The "\r\n" separators start
        /// each builder's output on a new line.
        /// </summary>
        private void CreateAssemblyWithCalculationsFunctions(bool info)
        {

            // The namespace and class name come from Ustawienia. Example for
            // Zaokraglij_Do_Nastepnej_Wartosci_Podzielnej_Przez: a value of 17 with dzielnik 5 is
            // not divisible (17 % 5 = 2), so it returns (Floor(3.4) + 1) * 5 = 20. A value of 15
            // is returned as 15. A value whose ConvertToInt32 result is 0 returns minimum before
            // the modulo is reached. A null value returns 0.
            String code =
                "namespace " + Ustawienia.NazwaNamespace +
                "{" +
                    "public class " + Ustawienia.NazwaKlasy +
                    "{" +
                        "public " + Ustawienia.NazwaKlasy +
                        "()" +
                        "{" +
                        "}" +

                        "public Boolean sprawdzenie()" +
                        "{" +
                            "return DostawcaDrukowStandardoweUstawienia.Ustawienia.SprawdzenieFormuł;" +
                        "}" +

                        "public Decimal wezRoundNordazo(Decimal dDt, Int32 iD)" +
                        "{" +
                            "return Funkcje.WezRound(dDt, iD);" +
                        "}" +

                        "public Decimal wezSumaSKPNordazo(String[] tabelakolS, String[] tabelawaluty, Decimal[] tabelakolDEC)" +
                        "{" +
                            "return Funkcje.WezSumaSKP(tabelakolS, tabelawaluty, tabelakolDEC);" +
                        "}" +

                        "public Decimal Zaokraglij_Do_Nastepnej_Wartosci_Podzielnej_Przez(object doZaokrągleniaWartosc, Int32 dzielnik, Int32 minimum)" +
                        "{" +
                            "if (doZaokrągleniaWartosc == null) return 0m;" +
                            "Decimal doZaokrąglenia = doZaokrągleniaWartosc.ToStringNull().ConvertToDecimal();" +
                            "Int32 doZaokrągleniaWartoscInt = doZaokrągleniaWartosc.ToStringNull().ConvertToInt32();" +
                            "if (doZaokrągleniaWartoscInt == 0) return minimum;" +

                            "if (doZaokrąglenia % dzielnik == 0) {" +
                                "return doZaokrąglenia;" +
                            "}else {" +
                                "Decimal dec = Math.Floor(doZaokrąglenia / dzielnik);" +
                                "return (dec + 1) * dzielnik;" +
                            "}" +
                        "}" +

                        "public String wezNumerzgNipuKSH(object NIP)" +
                        "{" +
                            "return WzoryDrukowBazaKontrahentowProject.Helper.NumerzgNipuKSH(NIP);" +
                        "}" +

                        "public String wezNumerzgNipuNordazo(object NIP)" +
                        "{ " +
                            "return WzoryDrukowBazaKontrahentowProject.Helper.NumerzgNipuNordazo(NIP);" +
                        "}" +

                        "public String wezNumerzgNipuT(object NIP)" +
                        "{" +
                            "return WzoryDrukowBazaKontrahentowProject.Helper.NumerzgNipuT(NIP);" +
                        "}" +

                        "public String wezNumerzgPeselu(object NIP)" +
                        "{" +
                            "return WzoryDrukowBazaKontrahentowProject.Helper.NumerzgPeselu(NIP);" +
                        "}" +

                        "public String wezPetleNordazo()" +
                        "{" +
                            "return NordazoFaktura.Logika_Formatki.FunkcjaDoWizy.WezPetle();" +
                        "}" +

                        "public String wezZapisSlownyJPKNordazo(object Wartosc)" +
                        "{" +
                            "return ZapisSlowny.wezSlownyZapis(Wartosc.ToStringNull().ConvertToDecimal(),NordazoFin.Charakterystyki.Ogolne.OznaczenieFirmy.Nip);" +
                        "}" +

                        this.LoadControlFields() + "\r\n" +
                        this.LoadControlFormulas() + "\r\n" +
                        this.LoadControlEvaluation() + "\r\n" +
                        this.LoadImports() + "\r\n" +
                        this.GetValidationJPK() + "\r\n" +
                        this.LoadMainAndAttachmentFormulas() + "\r\n" +
                        this.LoadImportInfo() + "\r\n" +
                        this.GetEFormularzeReferenceNumber() + "\r\n" +
                        this.GetEFormularzeCreationData() + "\r\n" +
                        this.GetEFormularzeUPO() + "\r\n" +
                        this.GetDocumentSummary() + "\r\n" +
                        this.GetElectronicFinancialStatementsFormulas() + "\r\n" +
                        this.GetMainFormDeklaracjaToNordazoFormula() + "\r\n" +
                        this.FillJPKSummaryFormula() + "\r\n" +
                        this.FillJPKFADocumentFormula() + "\r\n" +
                        this.FillJPK_PKPiRSummaryFormula() + "\r\n" +
                        this.FillJPK_PKPiRDocumentFormula() + "\r\n" +
                        this.GetIncomeDocumentDataFormula() + "\r\n" +
                        this.GetPKPIDocumentFormula() + "\r\n" +
                        this.GetEWPDocument() + "\r\n" +
                        this.FillJPK_EWPSummaryFormula() + "\r\n" +
                        this.FillJPK_EWPDocumentDataFormula() +
                    "}" +
                "}";

            // CompileCode throws on compile errors before this line, so CompiledAssembly is read
            // only from an error-free result.
            Assembly compiledAssembly = CompileCode(code, info).CompiledAssembly;
        }

        #endregion

        /// <summary>
        /// Collects references and usings, compiles and checks errors. The "CompilerVersion" option
        /// asks CSharpCodeProvider for the v4.0 compiler.
        /// </summary>
        private CompilerResults CompileCode(String code, bool info)
        {
            CSharpCodeProvider c = new CSharpCodeProvider(new Dictionary<string, string> { { "CompilerVersion", "v4.0" } });
            CompilerParameters cp = new CompilerParameters();

            // All using directives sit on one source line. The aliases let formula text write
            // Modules. and Helpers. instead of the full FormulaHelper and Kod.Formuły.Helpers
            // names.
            String header =
                "using System;" +
                "using System.Collections.Generic;" +
                "using System.Linq;" +
                "using System.Text;" +
                "using NordazoFin;" +
                "using System.ComponentModel.DataAnnotations;" +
                "using System.ComponentModel;" +
                "using WzoryDrukowMechanizmy.Przenoszenie_danych;" +
                "using DrukProject.Enums;" +
                "using DrukProject.Helpers;" +
                "using DrukProject.JPK;" +
                "using HelpersProject.IO.Files;" +
                "using WzoryDrukowMechanizmy.Komunikaty.Say;" +
                "using Modules = WzoryDrukowMechanizmy.Formuły.FormulaHelper;" +
                "using Helpers = Kod.Formuły.Helpers;";

            // Every form-file assembly released below is recorded here, so the loop after
            // compiling can lock it again.
            List<String> unlockedAssemblies = new List<String>();
            // Makes the main-form and attachment references exclusive: the attachment assembly is
            // referenced only when the main-form assembly was not.
            bool mainFormAssemblyAdded = false;

            // The null-conditional chain yields null when EDeklaracje or the main-form formula is
            // missing, and the IsNullOrWhiteSpace check below then skips the reference.
            String pathToMainFormAssembly = druk.EDeklaracje?.GetMainFormFormula()?.GetPathToAssembly(this.path);

            String pathToAttachmentAssembly = druk.EDeklaracje?
                .GetAttachmentFormFormula(iDDoWstawieniaBezpośrednioPodFormularz, kodWersji)?
                .GetPathToAssembly(this.path);

            // The main-form assembly is used only for GLOWNY and only if its file exists. Adding
            // it also adds a using for DrukProject.Deklaracje, which moves the generated code down
            // one line.
            if (rodzajDeklaracji == RodzajDeklaracji.GLOWNY &&
                !String.IsNullOrWhiteSpace(pathToMainFormAssembly) && File.Exists(pathToMainFormAssembly))
            {
                header = header + Environment.NewLine + "using DrukProject.Deklaracje;";
                // FileLocker's stream on the file is released before the compiler receives the
                // path. It is taken back after an error-free compile.
                FileLocker.Instancja.UnlockFileStream(pathToMainFormAssembly);
                unlockedAssemblies.Add(pathToMainFormAssembly);
                cp.ReferencedAssemblies.Add(pathToMainFormAssembly);
                mainFormAssemblyAdded = true;
            }

            // There is no rodzajDeklaracji check here. The attachment assembly is referenced for
            // ZALACZNIK, and also for GLOWNY when the main-form assembly path is empty or its file
            // does not exist.
            if (!mainFormAssemblyAdded &&
                !String.IsNullOrWhiteSpace(pathToAttachmentAssembly) && File.Exists(pathToAttachmentAssembly))
            {
                header = header + Environment.NewLine + "using DrukProject.Deklaracje;";
                FileLocker.Instancja.UnlockFileStream(pathToAttachmentAssembly);
                unlockedAssemblies.Add(pathToAttachmentAssembly);
                cp.ReferencedAssemblies.Add(pathToAttachmentAssembly);
            }

            // For GLOWNY, each financial-statement formula may have its own assembly. Formulas
            // whose path is empty or whose file is missing are skipped without error.
            if (rodzajDeklaracji == RodzajDeklaracji.GLOWNY && druk.ElectronicFinancialStatements != null &&
                druk.ElectronicFinancialStatements.Formulas != null)
            {
                foreach (var formula in druk.ElectronicFinancialStatements.Formulas)
                {
                    String pathToFormulaAssembly = formula.GetPathToAssembly(this.path);

                    if (String.IsNullOrWhiteSpace(pathToFormulaAssembly) || !File.Exists(pathToFormulaAssembly))
                        continue;

                    FileLocker.Instancja.UnlockFileStream(pathToFormulaAssembly);
                    unlockedAssemblies.Add(pathToFormulaAssembly);
                    cp.ReferencedAssemblies.Add(pathToFormulaAssembly);
                }
            }

            if (rodzajDeklaracji == RodzajDeklaracji.GLOWNY && druk.ElectronicFinancialStatements != null &&
                druk.ElectronicFinancialStatements.FileMetricInfo != null)
            {
                // The file-metric assembly is handled like the formula assemblies above: released,
                // recorded for relocking and referenced only if its file exists.
                String pathToFileMetricInfo = druk.ElectronicFinancialStatements.FileMetricInfo.GetPathToAssembly(this.path);

                if (!String.IsNullOrWhiteSpace(pathToFileMetricInfo) && File.Exists(pathToFileMetricInfo))
                {
                    FileLocker.Instancja.UnlockFileStream(pathToFileMetricInfo);
                    unlockedAssemblies.Add(pathToFileMetricInfo);
                    cp.ReferencedAssemblies.Add(pathToFileMetricInfo);
                }
            }

            code = header + Environment.NewLine + code;

            // Fixed references. Most come from a type's Assembly.Location, so they point to the
            // files already loaded by this process. WzoryDrukowMechanizmy.dll is given only by
            // file name.
            cp.ReferencedAssemblies.Add("System.dll");
            cp.ReferencedAssemblies.Add("System.Core.dll");
            cp.ReferencedAssemblies.Add(typeof(Ustawienia).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(FileLocker).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(StatusOperacji.Status).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(Druk).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(DrukProject.Helpers.KontrolkaHelper).Assembly.Location);
            cp.ReferencedAssemblies.Add("WzoryDrukowMechanizmy.dll");
            cp.ReferencedAssemblies.Add(typeof(Iesi.Collections.Generic.ObservableSet<Int32>).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(Iesi.Collections.Generic.ReadOnlySet<Int32>).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(EDeklaracje).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(DeklaracjeInfo).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(DrukProject.ElectronicFinancialStatements.ElectronicFinancialStatements).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(DrukProject.ElectronicFinancialStatements.FileMetric.FileMetricInfo).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(DrukProject.ElectronicFinancialStatements.Formulas.Formula).Assembly.Location);
            // References this assembly itself, so the generated code can use types defined next to
            // this class.
            cp.ReferencedAssemblies.Add(typeof(CalculationsAssemblyCreator).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(DrukWalidacja).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(DrukProject.Import.ImportInfo).Assembly.Location);
            cp.ReferencedAssemblies.Add(typeof(DrukProject.Import.Subjects.GrupaDaneKontrahenta).Assembly.Location);

            cp.GenerateInMemory = true;

            // Only Generuj writes a file. The target is released from FileLocker first, and it is
            // not added to unlockedAssemblies, so this method does not lock it again.
            if (!info)
            {
                String outputAssembly = Path.Combine(this.path, Ustawienia.AssemblyObliczenia);
                FileLocker.Instancja.UnlockFileStream(outputAssembly);
                cp.OutputAssembly = outputAssembly;
            }

            cp.GenerateExecutable = false;

            CompilerResults cr = c.CompileAssemblyFromSource(cp, code);

            // CompilerResults.Errors also holds warnings, so the count and the listed lines
            // include them whenever at least one real error exists. The whole source is appended,
            // so the reported line numbers can be matched against it.
            if (cr.Errors.HasErrors)
            {
                String exMessage = cr.Errors.Count.ToString() + " - wystąpiły błędy w formułach skryptu obliczeń do formularza.";

                for (int i = 0; i < cr.Errors.Count; i++)
                {
                    exMessage = exMessage + Environment.NewLine + "Linia " + cr.Errors[i].Line.ToString() + ": " + cr.Errors[i].ErrorText;
                }

                exMessage = exMessage + Environment.NewLine + Environment.NewLine + code;
                throw new ArgumentException(exMessage);
            }

            // Runs only after an error-free compile. Files deleted in the meantime and files that
            // FileLocker already holds a stream for are skipped.
            foreach (String assembly in unlockedAssemblies)
            {
                if (!File.Exists(assembly))
                    continue;

                if (FileLocker.Instancja.GetFileStream(assembly) != null)
                    continue;

                // Locks the file again, opened for reading only.
                FileLocker.Instancja.LockFileStream(assembly, FileMode.Open, FileAccess.Read);
            }

            return cr;
        }

        /// <summary>
        /// For each control on every page whose TypWartosci is not the default, emits a backing
        /// field and a get-only property named after the control Id, typed through
        /// KontrolkaHelper.TypWartosciToTypDanych. For example, a control with Id K1 whose type
        /// maps to Decimal gives "private Decimal _K1;" and "public Decimal K1{ get { return _K1; }
        /// }". Ids must be valid identifiers, and a repeated Id produces duplicate members that
        /// fail to compile.
        /// </summary>
        private String LoadControlFields()
        {
            StringBuilder formulaCode = new StringBuilder(string.Empty);

            if (!this.druk.Strony.Any())
                return formulaCode.ToString();

            // Controls from all pages are flattened into one sequence and ordered by Id. This
            // keeps the emitted order stable regardless of which page a control is on.
            IEnumerable<DrukProject.Kontrolka> kontrolki = this.druk.Strony
                .SelectMany(strona => strona.Kontrolki, (strona, kontrolka) => new { strona, kontrolka })
                        .Where(e => e.kontrolka.TypWartosci != default(TypWartosci))
                        .OrderBy(e => e.kontrolka.Id).Select(e => e.kontrolka);

            if (!kontrolki.Any())
                return formulaCode.ToString();

            foreach (var kontrolka in kontrolki)
            {
                formulaCode.AppendLine("private " + DrukProject.Helpers.KontrolkaHelper.TypWartosciToTypDanych[kontrolka.TypWartosci] + " _" + kontrolka.Id + ";");
                formulaCode.AppendLine("public " + DrukProject.Helpers.KontrolkaHelper.TypWartosciToTypDanych[kontrolka.TypWartosci] + " " + kontrolka.Id + "{");
                formulaCode.AppendLine("get { return _" + kontrolka.Id + "; }");
                formulaCode.AppendLine("}");
            }

            return formulaCode.ToString();
        }

        /// <summary>
        /// Emits one String-returning method, formula{Id}(), for each control with a non-empty
        /// Formula. The formula text is the method body as it stands, so it must contain its own
        /// return statement. Ordering by Id only fixes the source order.
        /// </summary>
        private String LoadControlFormulas()
        {
            StringBuilder formulaCode = new StringBuilder(string.Empty);

            formulaCode.AppendLine(string.Empty);

            if (!this.druk.Strony.Any())
                return formulaCode.ToString();

            IEnumerable<DrukProject.Kontrolka> kontrolki = this.druk.Strony
                .SelectMany(strona => strona.Kontrolki, (strona, kontrolka) => new { strona, kontrolka })
                        .Where(e => !String.IsNullOrEmpty(e.kontrolka.Formula))
                        .OrderBy(e => e.kontrolka.Id).Select(e => e.kontrolka);

            if (kontrolki.Any())
            {
                foreach (var kontrolka in kontrolki)
                {
                    if (String.IsNullOrEmpty(kontrolka.Formula))
                        continue;

                    formulaCode.AppendLine("public String formula" + kontrolka.Id + "(){");
                    formulaCode.AppendLine(kontrolka.Formula);
                    formulaCode.AppendLine("}");
                }
            }

            return formulaCode.ToString();
        }

        /// <summary>
        /// Oblicz is always emitted, even empty. It calls the formula methods in EvalIndex order,
        /// not Id order, so a control whose formula depends on another's result needs a higher
        /// EvalIndex. For example, A with EvalIndex 2 and B with EvalIndex 1 give "formulaB();
        /// formulaA();".
        /// </summary>
        private String LoadControlEvaluation()
        {
            StringBuilder formulaCode = new StringBuilder(string.Empty);

            formulaCode.AppendLine("public void Oblicz(){");

            if (this.druk.Strony.Any())
            {
                // ContentControl controls are left out, and so are controls with the default
                // TypWartosci (filtered in the loop). Both still get a formula method from
                // LoadControlFormulas, but Oblicz never calls it.
                IEnumerable<DrukProject.Kontrolka> kontrolki = this.druk.Strony
                    .SelectMany(strona => strona.Kontrolki, (strona, kontrolka) => new { strona, kontrolka })
                            .Where(e => !String.IsNullOrEmpty(e.kontrolka.Formula) && e.kontrolka.Rodzaj != RodzajKontrolki.ContentControl)
                            .OrderBy(e => e.kontrolka.EvalIndex).Select(e => e.kontrolka);

                foreach (var kontrolka in kontrolki)
                {
                    if (kontrolka.TypWartosci != default(TypWartosci))
                        formulaCode.AppendLine("formula" + kontrolka.Id + "();");
                }
            }

            formulaCode.AppendLine("}");
            return formulaCode.ToString();
        }

        /// <summary>
        /// Emits formulaImport{Id}() for each contractor-data group with a non-empty Formula,
        /// ordered by group Id. The group formula text becomes the body of a String method.
        /// </summary>
        private String LoadImports()
        {
            StringBuilder formulaCode = new StringBuilder(string.Empty);

            formulaCode.AppendLine(string.Empty);

            if (!this.druk.GrupyDaneKontrahenta.Any())
                return formulaCode.ToString();

            var grupy = this.druk.GrupyDaneKontrahenta
                .Where(x => !String.IsNullOrEmpty(x.Formula))
                .OrderBy(x => x.Id);

            if (grupy.Any())
            {
                foreach (var grupa in grupy)
                {
                    if (String.IsNullOrEmpty(grupa.Formula))
                        continue;

                    formulaCode.AppendLine(String.Concat("public String formulaImport", grupa.Id, "(){"));
                    formulaCode.AppendLine(grupa.Formula);
                    formulaCode.AppendLine("}");
                }
            }

            return formulaCode.ToString();
        }

        /// <summary>
        /// Always emits both FormulaFormularzaGlownego and FormulaZalacznika as void methods. At
        /// most one gets a body: the main-form formula for GLOWNY or the attachment formula for
        /// ZALACZNIK. The other stays empty, which is valid for void.
        /// </summary>
        private String LoadMainAndAttachmentFormulas()
        {
            String formulaCode = "public void FormulaFormularzaGlownego()" + Environment.NewLine + "{";

            DeklaracjeInfo mainForm = druk?.EDeklaracje?.GetMainFormFormula();

            // The main-form formula is checked with IsNullOrEmpty, so whitespace-only text is
            // inserted. The attachment check uses IsNullOrWhiteSpace.
            if (mainForm != null && !String.IsNullOrEmpty(mainForm.Formula) && rodzajDeklaracji == RodzajDeklaracji.GLOWNY)
                formulaCode = formulaCode + Environment.NewLine + mainForm.Formula;
            else
                formulaCode = formulaCode + Environment.NewLine + string.Empty;

            formulaCode += "}";
            formulaCode += Environment.NewLine;
            formulaCode += "public void FormulaZalacznika()";
            formulaCode = formulaCode + Environment.NewLine + "{";

            // Uses the same parent id and version arguments as CompileCode, so the body and the
            // referenced attachment assembly come from the same selection.
            DeklaracjeInfo attachmentForm = druk?.EDeklaracje?
                .GetAttachmentFormFormula(iDDoWstawieniaBezpośrednioPodFormularz, kodWersji);

            if (attachmentForm != null && !String.IsNullOrWhiteSpace(attachmentForm.Formula) && rodzajDeklaracji == RodzajDeklaracji.ZALACZNIK)
                formulaCode = formulaCode + Environment.NewLine + attachmentForm.Formula;
            else
                formulaCode = formulaCode + Environment.NewLine + string.Empty;

            formulaCode += "}";
            return formulaCode;
        }

        /// <summary>
        /// Emits the financial-statement members. GetCalculationUnitFormula gets the stored body or
        /// "return null;". SchematyFormul contains only // comment lines, and
        /// FormulaFinancialStatement, FormulaAdditionalInformation and FormulaFileMetricInfo are
        /// void methods. It then appends the DeklaracjaToNordazo methods.
        /// </summary>
        private String GetElectronicFinancialStatementsFormulas()
        {
            StringBuilder formulaCode = new StringBuilder();

            formulaCode.AppendLine("public String GetCalculationUnitFormula(){");
            formulaCode.AppendLine((rodzajDeklaracji == RodzajDeklaracji.GLOWNY && druk.ElectronicFinancialStatements != null &&
                !String.IsNullOrWhiteSpace(druk.ElectronicFinancialStatements.GetCalculationUnitFormula)) ?
                    druk.ElectronicFinancialStatements.GetCalculationUnitFormula : "return null;");
            formulaCode.AppendLine("}");

            StringBuilder schemas = new StringBuilder(string.Empty);

            if (rodzajDeklaracji == RodzajDeklaracji.GLOWNY && druk != null && druk.ElectronicFinancialStatements != null &&
                druk.ElectronicFinancialStatements.Formulas != null)
            {
                foreach (var formula in druk.ElectronicFinancialStatements.Formulas)
                {
                    // Each line reads // followed by the TypeOfCalculationsUnit name, a colon and
                    // the schema name. SchematyFormul therefore compiles to an empty method, and
                    // the list is visible only in the generated source.
                    schemas.AppendLine(String.Format("//{0}: {1}", formula.TypeOfCalculationsUnit, formula.NazwaSchemy));
                }
            }

            formulaCode.AppendLine("public void SchematyFormul(){");
            formulaCode.AppendLine(schemas.ToString());
            formulaCode.AppendLine("}");

            // The value is empty for non-GLOWNY forms, and null when ElectronicFinancialStatements
            // or the matching formula is missing. Both cases are turned into an empty string
            // below.
            String financialStatementFormula = rodzajDeklaracji == RodzajDeklaracji.GLOWNY ?
                druk.ElectronicFinancialStatements?.GetFormula(TypeOfCalculationsUnit.FinancialStatement)?.Formula : string.Empty;

            String additionalInformationFormula = rodzajDeklaracji == RodzajDeklaracji.GLOWNY ?
                druk.ElectronicFinancialStatements?.GetFormula(TypeOfCalculationsUnit.AdditionalInformation)?.Formula : string.Empty;

            String fileMetricInfoFormula = rodzajDeklaracji == RodzajDeklaracji.GLOWNY ?
                druk.ElectronicFinancialStatements?.FileMetricInfo?.Formula : string.Empty;

            if (String.IsNullOrWhiteSpace(financialStatementFormula))
                financialStatementFormula = string.Empty;

            if (String.IsNullOrWhiteSpace(additionalInformationFormula))
                additionalInformationFormula = string.Empty;

            if (String.IsNullOrWhiteSpace(fileMetricInfoFormula))
                fileMetricInfoFormula = string.Empty;

            // Only the opening brace is prepended here. The closing brace is appended after each
            // method header below, so an empty formula gives an empty void body.
            financialStatementFormula = Environment.NewLine + "{" + Environment.NewLine + financialStatementFormula;
            additionalInformationFormula = Environment.NewLine + "{" + Environment.NewLine + additionalInformationFormula;
            fileMetricInfoFormula = Environment.NewLine + "{" + Environment.NewLine + fileMetricInfoFormula;

            formulaCode.AppendLine("public void FormulaFinancialStatement()");
            formulaCode.AppendLine(financialStatementFormula);
            formulaCode.AppendLine("}");
            formulaCode.AppendLine("public void FormulaAdditionalInformation()");
            formulaCode.AppendLine(additionalInformationFormula);
            formulaCode.AppendLine("}");
            formulaCode.AppendLine("public void FormulaFileMetricInfo()");
            formulaCode.AppendLine(fileMetricInfoFormula);
            formulaCode.AppendLine("}");

            AppendDeklaracjaToNordazoFormulas(formulaCode);

            return formulaCode.ToString();
        }

        /// <summary>
        /// These methods return String, so an empty body would not compile. When no formula text
        /// exists, the body becomes "{ return null;" followed by an empty line and "}". A non-empty
        /// formula must return a String itself.
        /// </summary>
        private void AppendDeklaracjaToNordazoFormulas(StringBuilder formulaCode)
        {
            String financialStatementFormula = rodzajDeklaracji == RodzajDeklaracji.GLOWNY ?
                druk.ElectronicFinancialStatements?.GetFormula(TypeOfCalculationsUnit.FinancialStatement)?.FormulaDeklaracjaToNordazo : string.Empty;

            formulaCode.AppendLine("public String FormulaFinancialStatementDeklaracjaToNordazo()");
            formulaCode.AppendLine(!String.IsNullOrWhiteSpace(financialStatementFormula) ? "{" : "{ return null;");
            // A null formula passed to AppendLine adds only a line break.
            formulaCode.AppendLine(financialStatementFormula);
            formulaCode.AppendLine("}");

            String additionalInformationFormula = rodzajDeklaracji == RodzajDeklaracji.GLOWNY ?
                druk.ElectronicFinancialStatements?.GetFormula(TypeOfCalculationsUnit.AdditionalInformation)?.FormulaDeklaracjaToNordazo : string.Empty;

            formulaCode.AppendLine("public String FormulaAdditionalInformationDeklaracjaToNordazo()");
            formulaCode.AppendLine(!String.IsNullOrWhiteSpace(additionalInformationFormula) ? "{" : "{ return null;");
            formulaCode.AppendLine(additionalInformationFormula);
            formulaCode.AppendLine("}");
        }

        /// <summary>
        /// Same scheme as AppendDeklaracjaToNordazoFormulas, using the main-form DeklaracjeInfo.
        /// Non-GLOWNY forms and missing formulas both produce a method that returns null.
        /// </summary>
        private String GetMainFormDeklaracjaToNordazoFormula()
        {
            StringBuilder formulaCode = new StringBuilder();

            formulaCode.AppendLine("public String FormulaDeklaracjaToNordazo()");

            String formula = rodzajDeklaracji == RodzajDeklaracji.GLOWNY ?
                druk.EDeklaracje?.GetMainFormFormula()?.FormulaDeklaracjaToNordazo : string.Empty;

            formulaCode.AppendLine(String.IsNullOrWhiteSpace(formula) ? "{ return null;" : "{");
            formulaCode.AppendLine(formula);
            formulaCode.AppendLine("}");

            return formulaCode.ToString();
        }

        /// <summary>
        /// The stored text is placed between quotes, so the generated GetIncomeDocumentDataFormula
        /// returns it as a string value instead of running it. Null or whitespace-only text gives
        /// "". The methods below follow the same pattern.
        /// </summary>
        private String GetIncomeDocumentDataFormula()
        {
            return "public String GetIncomeDocumentDataFormula()" +
                "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(druk.GetIncomeDocumentDataFormula) ?
                        druk.GetIncomeDocumentDataFormula : string.Empty)
                            + "\";" +
                "}";
        }

        /// <summary>
        /// The generated method is named GetPKPIFillDocumentFormula, which differs from this
        /// builder's name.
        /// </summary>
        private String GetPKPIDocumentFormula()
        {
            return "public String GetPKPIFillDocumentFormula()" +
                "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(druk.GetPKPiRDocumentDataFormula) ?
                        druk.GetPKPiRDocumentDataFormula : string.Empty)
                            + "\";" +
                "}";
        }

        private String GetEWPDocument()
        {
            return "public String GetEWPDocumentFormula()" +
                "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(druk.GetEWPDocumentDataFormula) ?
                        druk.GetEWPDocumentDataFormula : String.Empty)
                            + "\";" +
                "}";
        }

        /// <summary>
        /// Emits GetEFormularzeReferenceNumber, which returns the reference-number formula text as
        /// a string.
        /// </summary>
        private String GetEFormularzeReferenceNumber()
        {
            return "public String GetEFormularzeReferenceNumber()" +
                "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(druk.FillEdeklaracjeReferenceNumberFormula) ?
                        druk.FillEdeklaracjeReferenceNumberFormula : string.Empty)
                            + "\";" +
                "}";
        }

        /// <summary>
        /// The builder name says Data, but the stored text is FillEdeklaracjeCreationDateFormula.
        /// </summary>
        private String GetEFormularzeCreationData()
        {
            return "public String GetEFormularzeCreationData()" +
                "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(druk.FillEdeklaracjeCreationDateFormula) ?
                        druk.FillEdeklaracjeCreationDateFormula : string.Empty)
                            + "\";" +
                "}";
        }

        private String GetEFormularzeUPO()
        {
            return "public String GetEFormularzeUPO()" +
                "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(druk.FillEdeklaracjeUpoFormula) ?
                        druk.FillEdeklaracjeUpoFormula : string.Empty)
                            + "\";" +
                "}";
        }

        private string GetDocumentSummary()
        {
            return "public String GetDocumentSummary()" +
                "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(this.druk.GetDocumentSummaryFormula) ?
                        this.druk.GetDocumentSummaryFormula : string.Empty)
                            + "\";" +
                "}";
        }

        /// <summary>
        /// Emits FillJPKFASummaryFormula. The emitted names of the PKPiR and EWP builders below add
        /// underscores, for example FillJPK_PKPiR_SummaryFormula.
        /// </summary>
        private String FillJPKSummaryFormula()
        {
            return "public String FillJPKFASummaryFormula()" +
                "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(this.druk.FillJPKFASummaryFormula) ?
                        this.druk.FillJPKFASummaryFormula : string.Empty)
                            + "\";" +
                "}";
        }

        private String FillJPK_PKPiRSummaryFormula()
        {
            return "public String FillJPK_PKPiR_SummaryFormula()" +
                "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(this.druk.FillJPK_PKPiRSummaryFormula) ?
                        this.druk.FillJPK_PKPiRSummaryFormula : string.Empty)
                            + "\";" +
                "}";
        }

        private String FillJPK_EWPSummaryFormula()
        {
            return "public String FillJPK_EWP_SummaryFormula()" +
                "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(druk.FillJPK_EWPSummaryFormula) ?
                        druk.FillJPK_EWPSummaryFormula : string.Empty)
                            + "\";" +
                "}";
        }

        private String FillJPKFADocumentFormula()
        {
            return "public String FillJPKFADocumentFormula()" +
                "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(druk.FillJPKFADocumentFormula) ?
                        druk.FillJPKFADocumentFormula : string.Empty)
                            + "\";" +
                "}";
        }

        private String FillJPK_PKPiRDocumentFormula()
        {
            return "public String FillJPK_PKPiR_DocumentFormula()" +
                "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(
                        druk.FillJPK_PKPiRDocumentFormula) ? druk.FillJPK_PKPiRDocumentFormula : String.Empty) +
                    "\";" +
                "}";
        }

        /// <summary>
        /// Emits FillJPK_EWP_DocumentFormula. It is the last member before the class's closing
        /// braces.
        /// </summary>
        private String FillJPK_EWPDocumentDataFormula()
        {
            string formulaFillJPK_EWPDocumentData = "public String FillJPK_EWP_DocumentFormula()" +
                    "{" +
                    "return \"" + (!String.IsNullOrWhiteSpace(druk.FillJPK_EWPDocumentFormula) ?
                        druk.FillJPK_EWPDocumentFormula : string.Empty)
                            + "\";" +
                "}";
            return formulaFillJPK_EWPDocumentData;
        }

        /// <summary>
        /// Emits two methods, GetValidationKontekstowa and GetValidationJPK, that return the
        /// validation formula texts as strings. There is no null check on the texts: string
        /// concatenation turns a null formula into "". druk.DrukWalidacja itself must not be null.
        /// </summary>
        private String GetValidationJPK()
        {
            return "public String GetValidationKontekstowa()" +
                  "{" +
                      "return \"" + druk.DrukWalidacja.WalidacjaKontekstowaFormula +
                      "\";" +
                  "}" + Environment.NewLine + Environment.NewLine +
                  "public String GetValidationJPK()" +
                  "{" +
                      "return \"" + druk.DrukWalidacja.WalidacjaStatusVatFormula +
                      "\";" +
                  "}";
        }

        /// <summary>
        /// Always starts with a block comment holding the ErrorMissingDataImportFormula resource
        /// text. It then emits formulaImportInfo{Id}() for each import entry with a non-empty Id
        /// and Formula, keeping the order of druk.ImportInfo rather than sorting.
        /// </summary>
        private String LoadImportInfo()
        {
            StringBuilder formulaCode = new StringBuilder(string.Empty);

            formulaCode.AppendLine(string.Concat("/*", DrukProject.Teksty.Bledy.Druk.ErrorMissingDataImportFormula, "*/"));

            if (druk.ImportInfo == null || !druk.ImportInfo.Any())
            {
                return formulaCode.ToString();
            }

            // Entries without an Id are dropped, because the Id becomes part of the method name.
            // Entries without a Formula are skipped in the loop.
            var importInfos = druk.ImportInfo
                .Where(importInfo => !String.IsNullOrEmpty(importInfo.Id));

            if (!importInfos.Any())
            {
                return formulaCode.ToString();
            }

            foreach (var importInfo in importInfos)
            {
                if (String.IsNullOrEmpty(importInfo.Formula))
                    continue;

                formulaCode.AppendLine("public String formulaImportInfo" + importInfo.Id + "(){");
                formulaCode.AppendLine(importInfo.Formula);
                formulaCode.AppendLine("}");
            }

            return formulaCode.ToString();
        }
    }
}
