using System.Reflection;
using System.Windows;

namespace BraneTor.Okna
{
    /// <summary>
    /// The "about the program" window: the product's name, version, and maker, read from the
    /// program's assembly.
    /// </summary>
    public partial class OknoAbout : Window
    {
        public OknoAbout()
        {
            InitializeComponent();
            AssemblyInfoProject.AssemblyInfoElement info = new AssemblyInfoProject.AssemblyInfoClass().Info(Assembly.GetExecutingAssembly());
            if (info == null)
                return;
            textProdukt.Text = info.AssemblyProduct;
            textWersja.Text = Properties.Resources.WersjaAplikacjiAbout.Trim() + " " + info.AssemblyVersion;
            textFirma.Text = info.AssemblyCompany;
        }
    }
}
