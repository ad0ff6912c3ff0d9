namespace WzoryDrukowWebService.DrukiWebService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class IdDrukIdWersja {
        
        private int idDrukField;
        
        private int idWersjaField;
        
        private string guidField;
        
        private IdDrukIdWersja[] zalacznikiField;
        
        /// <remarks/>
        public int IdDruk {
            get { return this.idDrukField; }
            set { this.idDrukField = value; }
        }
        
        /// <remarks/>
        public int IdWersja {
            get { return this.idWersjaField; }
            set { this.idWersjaField = value; }
        }
        
        /// <remarks/>
        public string Guid {
            get { return this.guidField; }
            set { this.guidField = value; }
        }
        
        /// <remarks/>
        public IdDrukIdWersja[] Zalaczniki {
            get { return this.zalacznikiField; }
            set { this.zalacznikiField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class PobierzDrukInput {
        
        private int? idDrukField;
        
        private int rodzajDrukuField;
        
        private string wersjaDokumentuField;
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        /// <remarks/>
        public int? idDruk {
            get { return this.idDrukField; }
            set { this.idDrukField = value; }
        }
        
        /// <remarks/>
        public int rodzajDruku {
            get { return this.rodzajDrukuField; }
            set { this.rodzajDrukuField = value; }
        }
        
        /// <remarks/>
        public string wersjaDokumentu {
            get { return this.wersjaDokumentuField; }
            set { this.wersjaDokumentuField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class DrukiPaczkaInfo {
        
        private bool statusField;
        
        private string komunikatField;
        
        private DrukPaczkaInfo[] listaDrukowField;
        
        /// <remarks/>
        public bool Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
        
        /// <remarks/>
        public string Komunikat {
            get { return this.komunikatField; }
            set { this.komunikatField = value; }
        }
        
        /// <remarks/>
        public DrukPaczkaInfo[] ListaDrukow {
            get { return this.listaDrukowField; }
            set { this.listaDrukowField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class DrukPaczkaInfo {
        
        private string guidField;
        
        private int idDrukField;
        
        private int idWersjaField;
        
        private bool statusField;
        
        private string komunikatField;
        
        private bool nieIstniejeField;
        
        private bool nieJestZalacznikiemField;
        
        private bool aktualnyField;
        
        private DrukPaczkaInfo[] zalacznikiField;
        
        private DrukPaczka drukPaczkaField;
        
        /// <remarks/>
        public string Guid {
            get { return this.guidField; }
            set { this.guidField = value; }
        }
        
        /// <remarks/>
        public int IdDruk {
            get { return this.idDrukField; }
            set { this.idDrukField = value; }
        }
        
        /// <remarks/>
        public int IdWersja {
            get { return this.idWersjaField; }
            set { this.idWersjaField = value; }
        }
        
        /// <remarks/>
        public bool Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
        
        /// <remarks/>
        public string Komunikat {
            get { return this.komunikatField; }
            set { this.komunikatField = value; }
        }
        
        /// <remarks/>
        public bool NieIstnieje {
            get { return this.nieIstniejeField; }
            set { this.nieIstniejeField = value; }
        }
        
        /// <remarks/>
        public bool NieJestZalacznikiem {
            get { return this.nieJestZalacznikiemField; }
            set { this.nieJestZalacznikiemField = value; }
        }
        
        /// <remarks/>
        public bool Aktualny {
            get { return this.aktualnyField; }
            set { this.aktualnyField = value; }
        }
        
        /// <remarks/>
        public DrukPaczkaInfo[] Zalaczniki {
            get { return this.zalacznikiField; }
            set { this.zalacznikiField = value; }
        }
        
        /// <remarks/>
        public DrukPaczka DrukPaczka {
            get { return this.drukPaczkaField; }
            set { this.drukPaczkaField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class DrukPaczka {
        
        private int idDrukField;
        
        private int idWersjaField;
        
        private int idWersjaPlikField;
        
        private string linkDoPlikuField;
        
        private string linkTestowyDoPlikuField;
        
        private string nazwaSkroconaField;
        
        private string nazwaPelnaField;
        
        private bool posiadaPrzykladyWypelnienField;
        
        private bool posiadaInformacjeODrukuField;
        
        private DrukPowiazany[] drukiPowiazaneField;
        
        /// <remarks/>
        public int IdDruk {
            get { return this.idDrukField; }
            set { this.idDrukField = value; }
        }
        
        /// <remarks/>
        public int IdWersja {
            get { return this.idWersjaField; }
            set { this.idWersjaField = value; }
        }
        
        /// <remarks/>
        public int IdWersjaPlik {
            get { return this.idWersjaPlikField; }
            set { this.idWersjaPlikField = value; }
        }
        
        /// <remarks/>
        public string LinkDoPliku {
            get { return this.linkDoPlikuField; }
            set { this.linkDoPlikuField = value; }
        }
        
        /// <remarks/>
        public string LinkTestowyDoPliku {
            get { return this.linkTestowyDoPlikuField; }
            set { this.linkTestowyDoPlikuField = value; }
        }
        
        /// <remarks/>
        public string NazwaSkrocona {
            get { return this.nazwaSkroconaField; }
            set { this.nazwaSkroconaField = value; }
        }
        
        /// <remarks/>
        public string NazwaPelna {
            get { return this.nazwaPelnaField; }
            set { this.nazwaPelnaField = value; }
        }
        
        /// <remarks/>
        public bool PosiadaPrzykladyWypelnien {
            get { return this.posiadaPrzykladyWypelnienField; }
            set { this.posiadaPrzykladyWypelnienField = value; }
        }
        
        /// <remarks/>
        public bool PosiadaInformacjeODruku {
            get { return this.posiadaInformacjeODrukuField; }
            set { this.posiadaInformacjeODrukuField = value; }
        }
        
        /// <remarks/>
        public DrukPowiazany[] DrukiPowiazane {
            get { return this.drukiPowiazaneField; }
            set { this.drukiPowiazaneField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class DrukPowiazany {
        
        private int idDrukField;
        
        private int idWersjaField;
        
        private string nazwaSkroconaField;
        
        private string nazwaPelnaField;
        
        private int ileRazyField;
        
        private bool pozwolNaImportZDyskuField;
        
        /// <remarks/>
        public int IdDruk {
            get { return this.idDrukField; }
            set { this.idDrukField = value; }
        }
        
        /// <remarks/>
        public int IdWersja {
            get { return this.idWersjaField; }
            set { this.idWersjaField = value; }
        }
        
        /// <remarks/>
        public string NazwaSkrocona {
            get { return this.nazwaSkroconaField; }
            set { this.nazwaSkroconaField = value; }
        }
        
        /// <remarks/>
        public string NazwaPelna {
            get { return this.nazwaPelnaField; }
            set { this.nazwaPelnaField = value; }
        }
        
        /// <remarks/>
        public int IleRazy {
            get { return this.ileRazyField; }
            set { this.ileRazyField = value; }
        }
        
        /// <remarks/>
        public bool PozwolNaImportZDysku {
            get { return this.pozwolNaImportZDyskuField; }
            set { this.pozwolNaImportZDyskuField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class GetRelatedFormInformationOutParams {
        
        private bool successField;
        
        private string messageField;
        
        private DrukPowiazany relatedFormField;
        
        /// <remarks/>
        public bool Success {
            get { return this.successField; }
            set { this.successField = value; }
        }
        
        /// <remarks/>
        public string Message {
            get { return this.messageField; }
            set { this.messageField = value; }
        }
        
        /// <remarks/>
        public DrukPowiazany RelatedForm {
            get { return this.relatedFormField; }
            set { this.relatedFormField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class JpkFileInformationInParams {
        
        private string kodFormularzaField;
        
        private string kodSystemowyField;
        
        private string wariantFormularzaField;
        
        private string wersjaSchemyField;
        
        /// <remarks/>
        public string KodFormularza {
            get { return this.kodFormularzaField; }
            set { this.kodFormularzaField = value; }
        }
        
        /// <remarks/>
        public string KodSystemowy {
            get { return this.kodSystemowyField; }
            set { this.kodSystemowyField = value; }
        }
        
        /// <remarks/>
        public string WariantFormularza {
            get { return this.wariantFormularzaField; }
            set { this.wariantFormularzaField = value; }
        }
        
        /// <remarks/>
        public string WersjaSchemy {
            get { return this.wersjaSchemyField; }
            set { this.wersjaSchemyField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class JpkFileInformationOutParams {
        
        private bool successField;
        
        private string messageField;
        
        private JpkFileInformation[] filesField;
        
        /// <remarks/>
        public bool Success {
            get { return this.successField; }
            set { this.successField = value; }
        }
        
        /// <remarks/>
        public string Message {
            get { return this.messageField; }
            set { this.messageField = value; }
        }
        
        /// <remarks/>
        public JpkFileInformation[] Files {
            get { return this.filesField; }
            set { this.filesField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class JpkFileInformation {
        
        private string formNameField;
        
        private string fileNameField;
        
        private string filePathField;
        
        /// <remarks/>
        public string FormName {
            get { return this.formNameField; }
            set { this.formNameField = value; }
        }
        
        /// <remarks/>
        public string FileName {
            get { return this.fileNameField; }
            set { this.fileNameField = value; }
        }
        
        /// <remarks/>
        public string FilePath {
            get { return this.filePathField; }
            set { this.filePathField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class FinancialStatementFileInformationInParams {
        
        private string kodSprawozdaniaField;
        
        private string kodSystemowyField;
        
        private string wariantSprawozdaniaField;
        
        private string wersjaSchemyField;
        
        private int liczbaKolumnField;
        
        /// <remarks/>
        public string KodSprawozdania {
            get { return this.kodSprawozdaniaField; }
            set { this.kodSprawozdaniaField = value; }
        }
        
        /// <remarks/>
        public string KodSystemowy {
            get { return this.kodSystemowyField; }
            set { this.kodSystemowyField = value; }
        }
        
        /// <remarks/>
        public string WariantSprawozdania {
            get { return this.wariantSprawozdaniaField; }
            set { this.wariantSprawozdaniaField = value; }
        }
        
        /// <remarks/>
        public string WersjaSchemy {
            get { return this.wersjaSchemyField; }
            set { this.wersjaSchemyField = value; }
        }
        
        /// <remarks/>
        public int LiczbaKolumn {
            get { return this.liczbaKolumnField; }
            set { this.liczbaKolumnField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class FinancialStatementFileInformationOutParams {
        
        private bool successField;
        
        private string messageField;
        
        private FinancialStatementFileInformation[] filesField;
        
        /// <remarks/>
        public bool Success {
            get { return this.successField; }
            set { this.successField = value; }
        }
        
        /// <remarks/>
        public string Message {
            get { return this.messageField; }
            set { this.messageField = value; }
        }
        
        /// <remarks/>
        public FinancialStatementFileInformation[] Files {
            get { return this.filesField; }
            set { this.filesField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class FinancialStatementFileInformation {
        
        private string formNameField;
        
        private string fileNameField;
        
        private string filePathField;
        
        private int calculationsUnitField;
        
        /// <remarks/>
        public string FormName {
            get { return this.formNameField; }
            set { this.formNameField = value; }
        }
        
        /// <remarks/>
        public string FileName {
            get { return this.fileNameField; }
            set { this.fileNameField = value; }
        }
        
        /// <remarks/>
        public string FilePath {
            get { return this.filePathField; }
            set { this.filePathField = value; }
        }
        
        /// <remarks/>
        public int CalculationsUnit {
            get { return this.calculationsUnitField; }
            set { this.calculationsUnitField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class KomunikatOstatnieZmianyDruki {
        
        private bool statusField;
        
        private string komunikatField;
        
        private DrukInfo[] listaDrukowField;
        
        /// <remarks/>
        public bool Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
        
        /// <remarks/>
        public string Komunikat {
            get { return this.komunikatField; }
            set { this.komunikatField = value; }
        }
        
        /// <remarks/>
        public DrukInfo[] ListaDrukow {
            get { return this.listaDrukowField; }
            set { this.listaDrukowField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class KomunikatNajpopularniejszeDruki {
        
        private bool statusField;
        
        private string komunikatField;
        
        private DrukInfo[] listaDrukowField;
        
        /// <remarks/>
        public bool Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
        
        /// <remarks/>
        public string Komunikat {
            get { return this.komunikatField; }
            set { this.komunikatField = value; }
        }
        
        /// <remarks/>
        public DrukInfo[] ListaDrukow {
            get { return this.listaDrukowField; }
            set { this.listaDrukowField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class KomunikatListaDzialowGlownych {
        
        private bool statusField;
        
        private string komunikatField;
        
        private DrukDzial[] listaDzialowGlownychField;
        
        /// <remarks/>
        public bool Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
        
        /// <remarks/>
        public string Komunikat {
            get { return this.komunikatField; }
            set { this.komunikatField = value; }
        }
        
        /// <remarks/>
        public DrukDzial[] ListaDzialowGlownych {
            get { return this.listaDzialowGlownychField; }
            set { this.listaDzialowGlownychField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class DrukInfo {
        
        private int idDrukField;
        
        private int idWersjaField;
        
        private string nazwaSkroconaField;
        
        private string nazwaPelnaField;
        
        /// <remarks/>
        public int IdDruk {
            get { return this.idDrukField; }
            set { this.idDrukField = value; }
        }
        
        /// <remarks/>
        public int IdWersja {
            get { return this.idWersjaField; }
            set { this.idWersjaField = value; }
        }
        
        /// <remarks/>
        public string NazwaSkrocona {
            get { return this.nazwaSkroconaField; }
            set { this.nazwaSkroconaField = value; }
        }
        
        /// <remarks/>
        public string NazwaPelna {
            get { return this.nazwaPelnaField; }
            set { this.nazwaPelnaField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class DrukDzial {
        
        private int idDzialField;
        
        private string nazwaField;
        
        /// <remarks/>
        public int IdDzial {
            get { return this.idDzialField; }
            set { this.idDzialField = value; }
        }
        
        /// <remarks/>
        public string Nazwa {
            get { return this.nazwaField; }
            set { this.nazwaField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class Sciezka {
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class PrzykladyWypelnien {
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class PrzykladWypelnienia {
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class PropozycjaDrukuInfo {
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class PropozycjaDrukuKomunikat {
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class UwagaDoDrukuInfo {
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class UwagaDoDrukuKomunikat {
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class RemoteServiceAuthIds {
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class RemoteService {
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class DaneAutoryzujaceInfo {
        
        private bool statusField;
        
        private string komunikatField;
        
        private System.DateTime dataAktualizacjiField;
        
        private string[] adresyPlikowField;
        
        /// <remarks/>
        public bool Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
        
        /// <remarks/>
        public string Komunikat {
            get { return this.komunikatField; }
            set { this.komunikatField = value; }
        }
        
        /// <remarks/>
        public System.DateTime DataAktualizacji {
            get { return this.dataAktualizacjiField; }
            set { this.dataAktualizacjiField = value; }
        }
        
        /// <remarks/>
        public string[] AdresyPlikow {
            get { return this.adresyPlikowField; }
            set { this.adresyPlikowField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class ListaFilmowResponse {
        
        private bool statusField;
        
        private bool czyPokazacField;
        
        private ListaFilmowInfo[] listaFilmowField;
        
        /// <remarks/>
        public bool Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
        
        /// <remarks/>
        public bool CzyPokazac {
            get { return this.czyPokazacField; }
            set { this.czyPokazacField = value; }
        }
        
        /// <remarks/>
        public ListaFilmowInfo[] ListaFilmow {
            get { return this.listaFilmowField; }
            set { this.listaFilmowField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class ListaFilmowInfo {
        
        private string nazwaField;
        
        private string linkField;
        
        /// <remarks/>
        public string Nazwa {
            get { return this.nazwaField; }
            set { this.nazwaField = value; }
        }
        
        /// <remarks/>
        public string Link {
            get { return this.linkField; }
            set { this.linkField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class ChangelogHtml {
        
        private bool statusField;
        
        private string htmlField;
        
        private int windowWidthField;
        
        private int windowHeightField;
        
        private bool windowScrollableField;
        
        private bool windowShowField;
        
        /// <remarks/>
        public bool Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
        
        /// <remarks/>
        public string html {
            get { return this.htmlField; }
            set { this.htmlField = value; }
        }
        
        /// <remarks/>
        public int windowWidth {
            get { return this.windowWidthField; }
            set { this.windowWidthField = value; }
        }
        
        /// <remarks/>
        public int windowHeight {
            get { return this.windowHeightField; }
            set { this.windowHeightField = value; }
        }
        
        /// <remarks/>
        public bool windowScrollable {
            get { return this.windowScrollableField; }
            set { this.windowScrollableField = value; }
        }
        
        /// <remarks/>
        public bool windowShow {
            get { return this.windowShowField; }
            set { this.windowShowField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class InformacjeODruku {
        
        private bool statusField;
        
        private string komunikatField;
        
        private string informacjeODrukuHTMLField;
        
        /// <remarks/>
        public bool Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
        
        /// <remarks/>
        public string Komunikat {
            get { return this.komunikatField; }
            set { this.komunikatField = value; }
        }
        
        /// <remarks/>
        public string InformacjeODrukuHTML {
            get { return this.informacjeODrukuHTMLField; }
            set { this.informacjeODrukuHTMLField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class DaneDruku {
        
        private bool statusField;
        
        private string komunikatField;
        
        private bool aktualnyField;
        
        private bool nieIstniejeField;
        
        /// <remarks/>
        public bool Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
        
        /// <remarks/>
        public string Komunikat {
            get { return this.komunikatField; }
            set { this.komunikatField = value; }
        }
        
        /// <remarks/>
        public bool Aktualny {
            get { return this.aktualnyField; }
            set { this.aktualnyField = value; }
        }
        
        /// <remarks/>
        public bool NieIstnieje {
            get { return this.nieIstniejeField; }
            set { this.nieIstniejeField = value; }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:s")]
    public partial class InformacjaODokumencie {
        
        private bool statusField;
        
        private string komunikatField;
        
        private string wersjaDokumentuField;
        
        private string minimalnaWersjaFakturyField;
        
        /// <remarks/>
        public bool Status {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
        
        /// <remarks/>
        public string Komunikat {
            get { return this.komunikatField; }
            set { this.komunikatField = value; }
        }
        
        /// <remarks/>
        public string WersjaDokumentu {
            get { return this.wersjaDokumentuField; }
            set { this.wersjaDokumentuField = value; }
        }
        
        /// <remarks/>
        public string MinimalnaWersjaFaktury {
            get { return this.minimalnaWersjaFakturyField; }
            set { this.minimalnaWersjaFakturyField = value; }
        }
        
    }
}
