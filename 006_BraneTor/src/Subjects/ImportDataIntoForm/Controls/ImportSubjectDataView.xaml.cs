/*
 * Lets the user pick or clear a contractor for each address-group pair, which each button carries
 * in its Tag. Picking opens the contractor database as a modal dialog, filtered by the kind of
 * data the group expects. Before the choice is stored, an optional VAT status check by tax number
 * can reject it. Only a confirmed and accepted choice writes the contractor and contact back into
 * the pair, and clearing resets both.
 */
namespace BraneTor.Subjects.ImportDataIntoForm.Controls
{
    using System.Windows;
using System.Windows.Controls;

    using BazaKontrahentowProject.Entities;

    using DrukProject.Import.Subjects;

    using BraneTor.Okna;
    using BraneTor.Okna.Kontrahenci;

    using WPFMessages;

    /// <summary>
    /// Interaction logic for ImportSubjectDataView.xaml
    /// </summary>
    public partial class ImportSubjectDataView
    {
        #region Properties

        /// <summary>
        /// Passed to the contractor database dialog, so it should be set before a select button is
        /// clicked.
        /// </summary>
        public OknoGlowneAplikacja OknoGlowneAplikacja { get; set; }

        #endregion Properties

        #region Constructors

        public ImportSubjectDataView()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        #region Event Handlers

        private void SelectSubject_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                ParaGrupaAdresowaKontrahent paraGrupaAdresowaKontrahent = button.Tag as ParaGrupaAdresowaKontrahent;
                if (paraGrupaAdresowaKontrahent != null)
                {
                    // Set only when the lookup succeeds and reports a status other than active VAT
                    // payer; otherwise the choice is kept.
                    bool stopVatStatusVerification = false;
                    bool? result = null;

                    OknoBazaKontrahentow okno = new OknoBazaKontrahentow(BraneTor.Enums.TrybOknoBazaKontrahentow.WSKAZYWANIE_KONTRAHENTA_DO_IMPORTU_DO_DRUKU, paraGrupaAdresowaKontrahent.GrupaDaneKontrahenta.RodzajDanychKontrahenta, this.OknoGlowneAplikacja)
                    {
                        Owner = Window.GetWindow(this)
                    };
                    result = okno.ShowDialog();
                    // A cancelled dialog, or one closed without a contractor, leaves the pair as
                    // it was.
                    if (result != true || okno.WybranyKontrahent == null)
                    {
                        return;
                    }

                    string nip = okno.WybranyKontrahent.Nip;

                    // A missing user configuration or general section counts as the check being
                    // turned off.
                    bool sprawdzaniePrzedImportem = KonfiguracjaUzytkownikaProjekt.KonfiguracjaUzytkownika.Instancja?.Ogolne?.GetCzySprawdzacStatusVatPrzedImportemKontrahenta() == true;
                    if (sprawdzaniePrzedImportem
                        && paraGrupaAdresowaKontrahent.GrupaDaneKontrahenta != null
                        && paraGrupaAdresowaKontrahent.GrupaDaneKontrahenta.CheckVatStatus
                        && !string.IsNullOrWhiteSpace(nip))
                    {
                        var vatStatus = CheckingVatStatus.VatStatus.CheckSubjectVatStatus(nip, null, CheckingVatStatus.Enums.VatStatusApiMethod.SEARCH_BY_NIP, true, CheckingVatStatus.ProductServerAddressManager.Instance);
                        // When the lookup itself fails, the status is not judged and the
                        // contractor is still assigned.
                        if (vatStatus.Status.Success)
                        {
                            if (!vatStatus.ResultStatusKind.Equals(BazaKontrahentowProject.Enums.VatStatusKind.PODMIOT_VAT_CZYNNY))
                            {
                                stopVatStatusVerification = true;
                            }
                        }
                    }

                    if (stopVatStatusVerification)
                    {
                        WPFMessages.Information.Show(WPFMessages.Resources.Messages_Labels.StatusVATKontrahentaNieDostepny, Window.GetWindow(this));
                        return;
                    }

                    // The contact comes from the same dialog and is stored next to the contractor,
                    // even if no contact was chosen.
                    paraGrupaAdresowaKontrahent.Kontrahent = okno.WybranyKontrahent;
                    paraGrupaAdresowaKontrahent.Kontakt = okno.WybranyKontakt;
                }
            }
        }
        private void ClearSubject_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                ParaGrupaAdresowaKontrahent paraGrupaAdresowaKontrahent = button.Tag as ParaGrupaAdresowaKontrahent;
                if (paraGrupaAdresowaKontrahent != null)
                {
                    // Both values are reset together, so no contact remains without its
                    // contractor.
                    paraGrupaAdresowaKontrahent.Kontrahent = null;
                    paraGrupaAdresowaKontrahent.Kontakt = null;
                }
            }
        }

        #endregion Event Handlers

        #endregion Methods
    }
}
