using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BraneTor.WykazPodatnikow.ViewModel;
using WpfHelper;
using SubjectStatusProvider = BraneTor.WykazPodatnikow.ViewModel.SubjectStatusProvider;
using VatStatusSubjectStatusProvider = BraneTor.WykazPodatnikow.ViewModel.VatStatusSubjectStatusProvider;

namespace BraneTor.WykazPodatnikow.View
{
    /// <summary>
    /// Window for checking the VAT registration status of a taxpayer and the status of their bank accounts.
    /// </summary>
    public partial class WindowCheckVatStatus : Window
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WindowCheckVatStatus(Okna.OknoGlowneAplikacja oknoGlowneAplikacja)
        {
            // InitializeComponent must run first, because it creates the content controls that the
            // next two lines fill in.
            InitializeComponent();
            // Each tab gets its own provider instance, so the two tabs keep separate data and
            // state while sharing the same main window and this window as parent.
            contentCheckVatStatus.Content = new ControlCheckVatStatus(new VatStatusSubjectStatusProvider(oknoGlowneAplikacja, this));
            contentCheckAccount.Content = new ControlCheckAccount(new CheckingAccountStatusProvider(oknoGlowneAplikacja, this));
        }

        /// <summary>
        /// Closes the window when the pressed key is Escape.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// When tab items are selected, sets the help tag (keyword, <see cref="WpfHelper.WpfHelper.SetHelpKeyword"/>).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedTab = tabControl.SelectedItem as TabItem;
            // SelectedItem can be null when no tab is selected. In that case the help keyword is
            // cleared, so context help does not keep pointing at a tab that is no longer shown.
            if (selectedTab != null)
            {
                WpfHelper.WpfHelper.SetHelpKeyword(this, WpfHelper.WpfHelper.GetHelpKeyword(selectedTab));
            }
            else
            {
                WpfHelper.WpfHelper.SetHelpKeyword(this, null);
            }
        }
    }
}
