using BazaKontrahentowProject.Enums;
using System.ComponentModel;

namespace BazaKontrahentowProject.Entities.Helpers
{
    /// <summary>
    /// Relacja edytowana w oknie, zanim trafi do KontrahentRelacja; sprawdzana regułami KontrahentRelacjaTmpRules.
    /// </summary>
    public class KontrahentRelacjaTmp : INotifyPropertyChanged
    {
        /// <summary>
        /// The setters raise PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private Kontrahent kontrahent1;
        public Kontrahent Kontrahent1
        {
            get { return kontrahent1; }
            set { kontrahent1 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Kontrahent1))); }
        }

        private Kontrahent kontrahent2;
        public Kontrahent Kontrahent2
        {
            get { return kontrahent2; }
            set { kontrahent2 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Kontrahent2))); }
        }

        private RelacjeMiedzyKontrahentami relacja;
        public RelacjeMiedzyKontrahentami Relacja
        {
            get { return relacja; }
            set { relacja = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Relacja))); }
        }
    }
}
