namespace Nordazo.AktywacjaAplikacji.AktywacjaWebService {
    public partial class AktywacjaAplikacjiInfo {

        public AktywacjaAplikacjiInfo() {
            this.PropertyChanged += this.MyPropertyChangedHandlers;
        }

        private System.DateTime KoniecDnia(System.DateTime data) {
            return data.Date.AddDays(1).AddTicks(-1);
        }
    }
}
