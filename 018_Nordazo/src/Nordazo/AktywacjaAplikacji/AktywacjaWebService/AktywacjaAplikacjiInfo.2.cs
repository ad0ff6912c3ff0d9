namespace Nordazo.AktywacjaAplikacji.AktywacjaWebService {
    public partial class AktywacjaAplikacjiInfo {

        public AktywacjaAplikacjiInfo() {
            this.PropertyChanged += this.MyPropertyChangedHandlers;
        }

        /// <summary>
        /// The program's version is no longer supported (the main window then shows its version notice); the service's
        /// answer does not carry it, so it stays false unless the program sets it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool WersjaNieaktualna { get; set; }

        private System.DateTime KoniecDnia(System.DateTime data) {
            return data.Date.AddDays(1).AddTicks(-1);
        }
    }
}
