/*
 * Shows the current application activation: holder name, e-mail, company, key and access period.
 * The filling handler reads the activation record and asks for the account kind when the
 * activation kind is 2. It also collapses rows whose values are blank. The account kind it stores
 * in a field is later sent with the e-mail verification request, so that request relies on the
 * filling handler having run first. Other buttons save the licence as PDF or ask the main window
 * to end the application.
 */
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using Nordazo.AktywacjaAplikacji.Enums;
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace BraneTor.Okna
{
  /// <summary>
  /// Interaction logic for OknoAktywacjaInformacja.xaml
  /// </summary>
  public partial class OknoAktywacjaInformacja : Window
  {
    private readonly OknoGlowneAplikacja oknoGlowne;

    /// <summary>
    /// Set only by the filling handler for activation kind 2. Until then it holds the enum's
    /// default value, which the e-mail request sends unchanged.
    /// </summary>
    private Nordazo.AktywacjaAplikacji.Enums.RodzajKonta rodzajKontaUzytkownika;

    private readonly Nordazo.AktywacjaAplikacji.AktywacjaAplikacji aktywacja;

    public OknoAktywacjaInformacja(OknoGlowneAplikacja oknoGlowne)
    {
      // The activation object is bound to the application id from user settings and shared by
      // every handler.
      aktywacja = new Nordazo.AktywacjaAplikacji.AktywacjaAplikacji(Properties.Settings.Default.IdAplikacja);

      InitializeComponent();
      // May be null; the release handler checks for that before using it.
      this.oknoGlowne = oknoGlowne;
    }

    private void window_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Escape)
      {
        DialogResult = false;

        Close();
      }
    }

    private void DrukujLicencjeWyslijEmail_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = true;

      Close();
    }

    /// <summary>
    /// Fills the window from the activation record. On a null record it reports an error and closes
    /// with a false result, so nothing below runs.
    /// </summary>
    private void Button_Click(object sender, RoutedEventArgs e)
    {
      var aktywacjaInfo = aktywacja.OdczytajAktywacjaInfo(false);

      if (aktywacjaInfo == null)
      {
        WPFMessages.Error.Show(Nordazo.AktywacjaAplikacji.Texts.Errors.BladAktywacjaPobieranieInformacji, this);
        DialogResult = false;
        Close();
        return;
      }

      ImieNazwiskoTextBox.Text = $"{aktywacjaInfo.Imie} {aktywacjaInfo.Nazwisko}";
      AdresEmailTextBox.Text = aktywacjaInfo.Email;
      FirmaTextBox.Text = aktywacjaInfo.Firma;

      var strZaakceptowany = Nordazo.AktywacjaAplikacji.Texts.Aktywacja.ZaakceptowanaLicencja;
      var przekierujDoDostepu = false;

      // Any exception while querying the account kind is swallowed and treated as no access,
      // hiding the user data panel instead of failing the window.
      try
      {
        if (aktywacjaInfo.RodzajAktywacjiInt == 2) //licencja
        {
          rodzajKontaUzytkownika = aktywacja.PobierzRodzajKonta();
          var rodzajKonta = rodzajKontaUzytkownika;

          if (rodzajKonta == Nordazo.AktywacjaAplikacji.Enums.RodzajKonta.LicencjaPosiadaDostep)
            przekierujDoDostepu = true;
        }
      }
      catch
      {
        przekierujDoDostepu = false;
      }

      // Unlisted activation kinds leave the acceptance label empty.
      switch ((RodzajAktywacji)aktywacjaInfo.RodzajAktywacjiInt)
      {
        case RodzajAktywacji.DARMOWA:
          strZaakceptowany = Nordazo.AktywacjaAplikacji.Texts.Aktywacja.ZaakceptowanyNumerKlucza;
          break;
        case RodzajAktywacji.KOMERCYJNA:
          strZaakceptowany = Nordazo.AktywacjaAplikacji.Texts.Aktywacja.ZaakceptowanaLicencja;
          break;
        default:
          strZaakceptowany = string.Empty;
          break;
      }

      NumerLicencjiTextBox.Text = aktywacjaInfo.Klucz;

      ZaakceptowanaLicencjaLabel.Content = strZaakceptowany;

      // Without access the user data panel is collapsed, and the action buttons get a top margin
      // of 35 to keep spacing.
      if (przekierujDoDostepu == false)
      {
        stackPanelUserData.Visibility = Visibility.Collapsed;

        gridActionButtons.Margin = new Thickness(0, 35, 0, 0);
      }

      DostepTextBox.Inlines.Add(new Run(""
        + aktywacjaInfo.DataOd.ToString(WzoryDrukowUstawienia.Ustawienia.FormatDatyInny)
        + ""
        + aktywacjaInfo.DataDo.ToString(WzoryDrukowUstawienia.Ustawienia.FormatDatyInny)));

      // Remaining days round up, so 2.1 shows as 3 and 0.5 as 1. Zero or negative values add no
      // end-of-licence note.
      int dniDo = (int)Math.Ceiling(aktywacjaInfo.DniDoKonca);

      if (dniDo > 0)
      {
        DostepTextBox.Inlines.Add(WzoryDrukowMechanizmy.DrukProgramMechanizmy.EndOfLicenseFormated(dniDo));
      }

      if (string.IsNullOrEmpty(FirmaTextBox.Text.Trim()))
      {
        FirmaTextBox.Visibility = Visibility.Collapsed;
        FirmaNaglowekLabel.Visibility = Visibility.Collapsed;
      }

      // The name text always contains the joining space, so Trim is what lets an empty first and
      // last name collapse the row.
      if (string.IsNullOrEmpty(ImieNazwiskoTextBox.Text.Trim()))
      {
        ImieNazwiskoTextBox.Visibility = Visibility.Collapsed;
        ImieNazwiskoLabel.Visibility = Visibility.Collapsed;
      }

      if (string.IsNullOrEmpty(AdresEmailTextBox.Text.Trim()))
      {
        AdresEmailLabel.Visibility = Visibility.Collapsed;
        AdresEmailTextBox.Visibility = Visibility.Collapsed;
      }

      // Activation kind 1 collapses the access period row.
      if (aktywacjaInfo.RodzajAktywacjiInt == 1)
      {
        DostepTextBox.Visibility = Visibility.Collapsed;
        DostepNaglowekLabel.Visibility = Visibility.Collapsed;
      }
    }

    /// <summary>
    /// Reads the record again and requests e-mail verification. A positive task id sets
    /// DialogResult to true, which closes a window shown with ShowDialog.
    /// </summary>
    private void ButtonEmail_Click(object sender, RoutedEventArgs e)
    {
      var aktywacjaInfo = aktywacja.OdczytajAktywacjaInfo(false);

      var zadanieId = aktywacja.ZadanieWeryfikacjiAdresuEmail(aktywacjaInfo, (int)rodzajKontaUzytkownika);

      if (zadanieId > 0)
      {
        DialogResult = true;
      }
    }

    private void Label_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      WydrukujPDF();
    }

    private void ButtonWydrukujLicencjePDF_Click(object sender, RoutedEventArgs e)
    {
      WydrukujPDF();
    }

    /// <summary>
    /// Shared by the label click and the button, passing this window to the PDF save.
    /// </summary>
    private void WydrukujPDF()
    {
      WzoryDrukowMechanizmy.DrukProgramMechanizmy.LicencjaPdfZapiszJako(this);
    }

    private void ButtonZwolnijLicencje_Click(object sender, RoutedEventArgs e)
    {
      if (oknoGlowne == null)
      {
        WPFMessages.Error.Show(Nordazo.AktywacjaAplikacji.Texts.Errors.BladPrzyciskBrakAkcji, this);
      }
      else
      {
        // Runs the main window's shutdown synchronously on that window's dispatcher with trybCichy
        // false, then closes this window.
        oknoGlowne.Dispatcher.Invoke(new DelegateZwolnijLicencje(oknoGlowne.ZakonczDzialanieAplikacji), false);

        Close();
      }
    }

    /// <summary>
    /// Dispatcher.Invoke takes a Delegate, and a method group can't convert to that type directly,
    /// so this typed delegate wraps it.
    /// </summary>
    public delegate void DelegateZwolnijLicencje(bool trybCichy);
  }
}
