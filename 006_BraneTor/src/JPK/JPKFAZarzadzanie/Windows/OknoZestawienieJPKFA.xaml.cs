/*
 * Shows a window that lists saved JPK_FA summaries. The list can be filtered by date and by
 * taxpayer NIP, and the window can open, delete or create summaries. The constructor loads the
 * last saved filter from the user configuration and then runs JPKHelper.CollectionFilter. That
 * call receives ZestawieniaWypelnij as the action that reloads rows from the database and Filtr as
 * the per-row predicate. Closing the window clears an incomplete date filter and writes the filter
 * back to the configuration. Opening or creating a summary closes this window once it succeeds.
 */
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Proxy;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.FormsManager;
using BraneTor.Enums;
using BraneTor.Helpers;
using BraneTor.Okna;
using BraneTor.PackageForms.Tools;
using ExceptionExtensionProject;
using Nordazo.InternetConnection;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFMessages;
using WzoryDrukowMechanizmy;
using JPKHelper = BraneTor.Helpers.JPKHelper;
namespace BraneTor.JPK.JPKFAZarzadzanie.Windows
{
  /// <summary>
  /// Interaction logic for OknoZestawienieJPKFA.xaml
  /// </summary>
  public partial class OknoZestawienieJPKFA : Window, INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    public ObservableCollection<ZestawienieJPKFAProxy> ZestawienieJPKFAKolekcja
    {
      get
      {
        // Creates the collection lazily when the field is null, so a binding never receives null.
        if (_zestawienieJPKFAKolekcja == null)
        {
          _zestawienieJPKFAKolekcja = new ObservableCollection<ZestawienieJPKFAProxy>();
        }
        return _zestawienieJPKFAKolekcja;
      }
    }
    public ZestawienieJPKFAFiltr ZestawienieJPKFAFiltrWybrany
    {
      get
      {
        return _zestawienieJPKFAFiltrWybrany;
      }
      set
      {
        // The check compares references, so assigning the same filter instance again raises no
        // PropertyChanged.
        if (_zestawienieJPKFAFiltrWybrany == value)
          return;
        _zestawienieJPKFAFiltrWybrany = value;
        OnPropertyChanged("ZestawienieJPKFAFiltrWybrany");
      }
    }
    private void OnPropertyChanged(string propertyName)
    {
      // The handler is copied to a local first, so an unsubscribe between the check and the call
      // cannot make it null.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler == null)
        return;
      handler(this, new PropertyChangedEventArgs(propertyName));
    }
    public OknoZestawienieJPKFA(OknoGlowneAplikacja oknoGlowneAplikacja, ApplicationInfo applicationInfo)
    {
      MainWindow = oknoGlowneAplikacja;
      _applicationInfo = applicationInfo;
      // InitializeComponent must run first, because the next steps use comboBoxDateCompareKind,
      // toolBar1 and dataGridZestawienia. The filter has to be loaded before FiltrujZestawienia,
      // which reads it.
      InitializeComponent();
      UstawRodzajeFiltraDaty();
      FilePresistence();
      FiltrujZestawienia(true);
      UsunStrzalkeToolBar();
    }
    private void FilePresistence()
    {
      // The configuration reference is kept for the Closing handler. If it is still null there,
      // nothing is saved.
      _konfiguracjaFaktur = KonfiguracjaUzytkownika.Instancja.KonfiguracjaFaktur;
      ZestawienieJPKFAFiltrWybrany = _konfiguracjaFaktur.ZestawienieJPKFAFiltr;
    }
    private void UstawRodzajeFiltraDaty()
    {
      // The combo box items are all values of the DataRodzajFiltra enum.
      comboBoxDateCompareKind.ItemsSource = Enum.GetValues(typeof(DataRodzajFiltra));
    }
    private void UsunStrzalkeToolBar()
    {
      DrukProgramMechanizmy.ToolBarRemoveArrow(toolBar1);
    }
    private ObservableCollection<ZestawienieJPKFAProxy> _zestawienieJPKFAKolekcja = 
      new ObservableCollection<ZestawienieJPKFAProxy>();
    private ZestawienieJPKFAFiltr _zestawienieJPKFAFiltrWybrany;
    private OknoGlowneAplikacja MainWindow;
    private readonly ApplicationInfo _applicationInfo;
    private KonfiguracjaFaktur _konfiguracjaFaktur;

    ///<summary>
    ///Proxies data refresh
    ///</summary>
    public void ZestawieniaWypelnij()
    {
      try
      {
        // The wait cursor is reset after the try/catch, so it is cleared after both success and an
        // error.
        Mouse.OverrideCursor = Cursors.Wait;
        using (var session = NHibernateSessionManager.Instance.GetSession())
        {
          bool istniejeJPKFA;
          // Checking for existence first lets the window tell "no JPK_FA at all" apart from "no
          // summary matches the filter".
          ZestawienieJPKFAHelper.CheckIfJPKFAExist(session, 
            out istniejeJPKFA);
          if (istniejeJPKFA)
          {
            IEnumerable<ZestawienieJPKFA> zestawienieJPKFAKolekcja = 
              ZestawienieJPKFAHelper.Lista(session, 
                ZestawienieJPKFAFiltrWybrany);
            // Sorts newest first by DataWytworzeniaJPK. Both Any() and the foreach run inside the
            // using block, so the session is still open while the sequence is enumerated.
            zestawienieJPKFAKolekcja = 
              zestawienieJPKFAKolekcja.OrderByDescending(x => x.DataWytworzeniaJPK);
            // Clearing first makes each refill replace the rows instead of appending to them.
            ZestawienieJPKFAKolekcja.Clear();
            if (zestawienieJPKFAKolekcja.Any())
            {
              oknoBrakWynikowWyszukiwania.Visibility = Visibility.Collapsed;
              oknoBrakWynikowWyszukiwania.Text = string.Empty;
              foreach (ZestawienieJPKFA kolekcja in zestawienieJPKFAKolekcja)
              {
                ZestawienieJPKFAKolekcja.Add(new ZestawienieJPKFAProxy(
                  kolekcja));
              }
            }
            else
            {
              oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
              oknoBrakWynikowWyszukiwania.Text = 
                Teksty.Informacje.JPK.BrakWynikowFiltrowania;
            }
          }
          else
          {
            ZestawienieJPKFAKolekcja.Clear();
            oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
            oknoBrakWynikowWyszukiwania.Text = 
              Teksty.Informacje.JPKFA.BrakJPKFA;
          }
          // Refreshing the grid items makes the view re-read the collection.
          dataGridZestawienia.Items.Refresh();
        }
      }
      catch (Exception ex)
      {
        Error.Show(Animacja.Nordazo, ExceptionExtension.ErrorInfo(ex), this);
      }
      Mouse.OverrideCursor = null;
    }
    ///<summary>
    ///Main data load method
    ///</summary>
    private void FiltrujZestawienia(bool resetCurrentPage)
    {
      // resetCurrentPage is true from the constructor and the refresh button. It is false from the
      // filter button and from Enter in the NIP box.
      JPKHelper.CollectionFilter(resetCurrentPage, 
                                 dataGridZestawienia, 
                                 oknoBrakWynikowWyszukiwania, 
                                 ZestawienieJPKFAFiltrWybrany, 
                                 JPKKind.JPK_FA, 
                                 this, 
                                 new Action(ZestawieniaWypelnij), 
                                 new Predicate<object>(Filtr), 
                                 TrybDzialaniaJPK.WYSWIETL_LISTE);
    }
    ///<summary>
    ///This is filtering function only, must be stand alone, called from CollectionView
    ///</summary>
    private bool Filtr(object e)
    {
      // Each active criterion adds a predicate, and a row is shown only if all of them pass. With
      // the NIP filter on and " 1234567890 " entered, the text is trimmed, so a row with NIP
      // "1234567890" passes.
      List<Predicate<ZestawienieJPKFAProxy>> list = 
                                  new List<Predicate<ZestawienieJPKFAProxy>>();
      if (ZestawienieJPKFAFiltrWybrany.NrIdentyfikacyjnyPodatnikaFiltrWlaczony)
      {
        list.Add(
          x => 
            x.NIP == 
              ZestawienieJPKFAFiltrWybrany.
                NrIdentyfikacyjnyPodatnika?.Trim());
      }
      // With no active criterion, every row is shown.
      if (list.Count == 0)
        return true;
      var y = (e as ZestawienieJPKFAProxy);
      return list.All(x => x.Invoke(y));
    }
    private void OknoZestawienieFaktur_Closing(Object sender, CancelEventArgs e)
    {
      if (_konfiguracjaFaktur == null)
        return;
      // Only an enabled date filter is checked. POMIEDZY needs both dates and ROWNA_SIE needs the
      // start date, while other kinds are left as they are. For example, POMIEDZY with only
      // DateStart set gets switched off and both dates cleared before saving.
      if (ZestawienieJPKFAFiltrWybrany.DataFiltrWlaczony)
      {
        bool wyczyscFiltrDaty = false;
        DataRodzajFiltra dataRodzajFiltra = 
                         ZestawienieJPKFAFiltrWybrany.DataRodzajFiltra;
        if (dataRodzajFiltra == DataRodzajFiltra.POMIEDZY)
        {
          if (!ZestawienieJPKFAFiltrWybrany.DateStart.HasValue 
              || !ZestawienieJPKFAFiltrWybrany.DateEnd.HasValue)
            wyczyscFiltrDaty = true;
        }
        else if (dataRodzajFiltra == DataRodzajFiltra.ROWNA_SIE)
        {
          if (!ZestawienieJPKFAFiltrWybrany.DateStart.HasValue)
            wyczyscFiltrDaty = true;
        }
        if (wyczyscFiltrDaty)
        {
          ZestawienieJPKFAFiltrWybrany.DataFiltrWlaczony = false;
          ZestawienieJPKFAFiltrWybrany.DateStart = null;
          ZestawienieJPKFAFiltrWybrany.DateEnd = null;
        }
      }
      // The filter instance is stored in the invoice configuration, so the next window starts from
      // it.
      _konfiguracjaFaktur.ZestawienieJPKFAFiltr = ZestawienieJPKFAFiltrWybrany;
    }
    private void textBoxNrIdentPodatnika_KeyUp(Object sender, KeyEventArgs e)
    {
      // Enter applies the filter without resetting the current page.
      if (e.Key == Key.Return)
      {
        FiltrujZestawienia(false);
      }
    }
    private void buttonSearch_Click(Object sender, RoutedEventArgs e)
    {
      Szukaj();
    }
    private void checkBoxDataWystawienia_Checked(Object sender, 
                                                 RoutedEventArgs e)
    {
      // Both checking and unchecking set the same flag, so any toggle marks the date filter as
      // changed.
      ZestawienieJPKFAFiltrWybrany.DateFilterWasChanged = true;
    }
    private void checkBoxDataWystawienia_Unchecked(Object sender, 
                                                   RoutedEventArgs e)
    {
      ZestawienieJPKFAFiltrWybrany.DateFilterWasChanged = true;
    }
    private void textBoxSearch_KeyUp(Object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        Szukaj();
      }
    }
    private void comboBoxDateCompareKind_SelectionChanged(Object sender, 
                                                          SelectionChangedEventArgs 
                                                            e)
    {
      // IsLoaded is passed along. It is false while the window is still being constructed.
      JPKHelper.DateFilterSet(ZestawienieJPKFAFiltrWybrany, 
                              IsLoaded);
    }
    ///<summary>
    ///This method is used to removes item form data grid
    ///</summary>
    private void UsunZestawienie()
    {
      // Deletion is delegated to the helper, with ZestawieniaWypelnij passed as the reload action.
      JPKHelper.ZestawienieUsun(dataGridZestawienia, JPKKind.JPK_FA, this, 
                                new Action(ZestawieniaWypelnij));
    }
    private void buttonFilter_Click(object sender, RoutedEventArgs e)
    {
      FiltrujZestawienia(false);
    }
    private void Szukaj()
    {
      // The search text is trimmed before it is handed to the helper.
      JPKHelper.DocumentSearch(textBoxSearch.Text.Trim(), 
                               dataGridZestawienia, 
                               oknoBrakWynikowWyszukiwania, 
                               this);
    }
    private void dataGridZestawienia_LoadingRow(object sender, 
                                                DataGridRowEventArgs e)
    {
      // GetIndex is zero-based, so the first row (index 0) gets the header 1.
      e.Row.Header = e.Row.GetIndex() + 1;
    }
    private async Task OtworzZestawienie()
    {
      // Every branch that closes the window or shows an error resets the cursor first. The final
      // reset covers the cases where nothing is selected or the selection is not a proxy.
      Mouse.OverrideCursor = Cursors.Wait;
      object zaznaczony = dataGridZestawienia.SelectedItem;
      if (zaznaczony != null)
      {
        ZestawienieJPKFAProxy zestawienieProxy = 
          zaznaczony as ZestawienieJPKFAProxy;
        if (zestawienieProxy != null)
        {
          FormsManager formsManager = 
            new FormsManager(new FileDownloader(), _applicationInfo);
          PackageFormsDownloader downloader = 
            new PackageFormsDownloader(formsManager);
          // Downloads the form package for the selected row's JPK_FA version and opens it in the
          // main window.
          var status = await downloader.PackageDownloadAndOpenFromServer(
            DocumentType.JPK_FA, zestawienieProxy.WersjaJpkFa, MainWindow);
          if (status.Success)
          {
            // The selected proxy is handed to the main window's DostawcaDrukow before the opened
            // form's FillJPKFASummary is called with it.
            MainWindow.DostawcaDrukow.ZestawienieJPKFAProxy = 
              zestawienieProxy;
            var packageForm = MainWindow.GetOpenedMainForm();
            var druk = MainWindow.DostawcaDrukow
                                 .DrukPobierz(packageForm.Id);
            ZestawienieJPKFA zestawienie;
            status = druk.FillJPKFASummary(
              MainWindow.DostawcaDrukow, 
              null, 
              out zestawienie);
            // This window closes only when filling succeeds.
            if (status.Success)
            {
              Mouse.OverrideCursor = null;
              Close();
            }
            else
            {
              Mouse.OverrideCursor = null;
              Error.Show(status.Message, status.Details, this);
              // When filling fails, the error is shown and the document just opened in the main
              // window is cleared. This list stays open.
              MainWindow.WyczyscDokument(false, false, false);
            }
          }
          else
          {
            Mouse.OverrideCursor = null;
            Error.Show(status.Message, status.Details, this);
          }
        }
      }
      Mouse.OverrideCursor = null;
    }
    private void buttonUtworz_Click(object sender, RoutedEventArgs e)
    {
      // Both create buttons lead to the same dialog.
      UtworzZestawienie();
    }
    private void buttonUtworzNowy_Click(object sender, RoutedEventArgs e)
    {
      UtworzZestawienie();
    }
    private void UtworzZestawienie()
    {
      OknoGenerujJPKFA okno = new OknoGenerujJPKFA(MainWindow, _applicationInfo);
      okno.Owner = this;
      // Only a dialog result of true closes this list as well; cancelling leaves it open.
      if (okno.ShowDialog() == true)
      {
        Close();
      }
    }
    private void UsunCommand_CanExecute(object sender, 
                                        CanExecuteRoutedEventArgs e)
    {
      bool moznaUsunac = false;
      if (dataGridZestawienia != null 
          && dataGridZestawienia.SelectedItems != null 
          && dataGridZestawienia.SelectedItems.Count > 0)
      {
        // Only SelectedItem, the first selected row, is checked. Deletion is allowed when it is a
        // proxy whose Wyslane flag is false.
        ZestawienieJPKFAProxy zaznaczone = 
          dataGridZestawienia.SelectedItem as ZestawienieJPKFAProxy;
        if (zaznaczone != null && !zaznaczone.Wyslane)
        {
          moznaUsunac = true;
        }
      }
      e.CanExecute = moznaUsunac;
    }
    private void OtworzCommand_CanExecute(object sender, 
                                          CanExecuteRoutedEventArgs e)
    {
      // Opening is enabled for any selection and has no Wyslane check.
      e.CanExecute = dataGridZestawienia != null 
                     && dataGridZestawienia.SelectedItems != null 
                     && dataGridZestawienia.SelectedItems.Count > 0;
    }
    /// <summary>
    /// async void is the form an event handler needs here, so OtworzZestawienie can be awaited.
    /// </summary>
    private async void OtworzCommand_Executed(object sender, 
                                              ExecutedRoutedEventArgs e)
    {
      await OtworzZestawienie();
    }
    private void UsunCommand_Executed(object sender, 
                                      ExecutedRoutedEventArgs e)
    {
      UsunZestawienie();
    }
    ///<summary>
    ///This method for filter function is used when date picker selection changed.
    ///</summary>
    void datePickerStart_SelectedDateChanged(object sender, 
                                             SelectionChangedEventArgs e)
    {
      SprawdzDate(sender);
    }
    void datePickerEnd_SelectedDateChanged(object sender, 
                                           SelectionChangedEventArgs e)
    {
      SprawdzDate(sender);
    }
    private void SprawdzDate(object sender)
    {
      // Changes made before the window is loaded are skipped, so pickers filled during
      // construction raise no messages.
      if (!IsLoaded)
        return;
      var status = JPKHelper.DateValidate(sender, ZestawienieJPKFAFiltrWybrany);
      if (!status.Success)
      {
        // An invalid date only produces an information message.
        Information.Show(status.Message, this);
      }
    }
    ///<summary>
    /// Handle current page refresh event
    /// </summary>
    void buttonRefresh_Click(object sender, RoutedEventArgs e)
    {
      // Refreshing always resets to the first page.
      FiltrujZestawienia(true);
    }
    private void OknoZestawienieJPKFA_KeyDown(object sender, KeyEventArgs e)
    {
      // Escape closes the window, which runs the Closing handler that saves the filter.
      if (e.Key == Key.Escape)
      {
        Close();
      }
    }
  }
}
