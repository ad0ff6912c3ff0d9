/*
 * Runs a WPF dialog that builds a JPK_EWP report for a chosen date range. The EWPFiltr object is
 * the shared state: it is created at startup, bound to the window, checked by CheckDate, handed to
 * the summary window and copied into the saved record. GenerateJPKTask runs from both the Enter
 * key and the OK button. It validates the dates, confirms that matching records exist, and lets
 * the user pick entries in OknoZestawienieEWP. It then saves the picked entries through
 * AddJPK_EWPToDB, downloads and opens the form package for the start year, and fills the form
 * summary. Each failure shows a message and returns the status object instead of rethrowing.
 */
namespace BraneTor.JPK.JPKEWPZarzadzanie.Windows
{
  using BazaKontrahentowProject.Entities;
  using BazaKontrahentowProject.Entities.Helpers;
  using BazaKontrahentowProject.Proxy;
  using DostawcaDrukowProject;
  using DostawcaDrukowProject.Calculations.Helpers;
  using DostawcaDrukowProject.Entities;
  using DostawcaDrukowProject.FormsManager;
  using BraneTor.Enums;
  using BraneTor.JPK.EWPZarzadzanie.Windows;
  using BraneTor.JPK.Shared.Helpers;
  using BraneTor.PackageForms.Tools;
  using DrukProject.Entities.Package;
  using ExceptionExtensionProject;
  using Nordazo.InternetConnection;
  using Nordazo.InternetConnection.Interfaces;
  using KonfiguracjaUzytkownikaProjekt.Entities;
  using KonfiguracjaUzytkownikaProjekt.Enums;
  using NHibernate;
  using System;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Linq;
  using System.Threading.Tasks;
  using System.Windows;
  using System.Windows.Input;
  using System.Windows.Media.Animation;
  using WPFMessages;



  /// <summary>
  /// Interaction logic for OknoGenerujJPKEWP.xaml
  /// </summary>
  public partial class OknoGenerujJPKEWP : Window, INotifyPropertyChanged
  {
    #region Fields
    /// <summary>
    /// Minimalna wartość daty wpisu EWP
    /// </summary>
    private readonly DateTime minimalnaDataWpisuEWP = new DateTime(2020, 12, 31, 11, 59, 59);
    /// <summary>
    /// Main window that opens the downloaded package; its DostawcaDrukow receives the new JPK_EWP
    /// proxy.
    /// </summary>
    private Okna.OknoGlowneAplikacja oknoGlowneAplikacja;
    private readonly ApplicationInfo ApplicationInfo;
    /// <summary>
    /// Backing field of EWPFiltr; GenerateJPKTask, CheckDate and AddJPK_EWPToDB read this field
    /// directly.
    /// </summary>
    private EWPFiltr ewpFiltr;
    #endregion Fields
    #region Properties
    public void NotifyPropertyChanged(string nazwaWlasciwosci)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(nazwaWlasciwosci));
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Replacing the whole filter raises PropertyChanged so bindings re-read it; changing the
    /// filter's own properties does not pass through this setter.
    /// </summary>
    public EWPFiltr EWPFiltr
    {
      get { return this.ewpFiltr; }
      set
      {
        this.ewpFiltr = value;
        this.NotifyPropertyChanged("EWPFiltr");
      }
    }
    #endregion Properties
    #region Constructors
    public OknoGenerujJPKEWP(Okna.OknoGlowneAplikacja oknoGlowneAplikacja, ApplicationInfo applicationInfo)
    {
      this.oknoGlowneAplikacja = oknoGlowneAplikacja;
      this.ApplicationInfo = applicationInfo;
      this.InitializeComponent();
      // Runs after InitializeComponent, so the window's controls already exist when the new filter
      // is assigned and announced.
      this.DateInitialization();
    }
    #endregion Constructors
    #region Methods
    private void DateInitialization()
    {
      try
      {
        this.EWPFiltr = new EWPFiltr();
        // The default range is the current month.
        this.EWPFiltr.DataRodzajFiltra = DataRodzajFiltra.OBECNY_MIESIAC;
      }
      catch (Exception ex)
      {
        Error.Show(Teksty.Bledy.EWP.SettingFilterFailed, ex.ErrorInfo(), this);
      }
    }
    private async void OknoZestawienieEWP_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Escape)
      {
        this.Close();
        e.Handled = true;
      }

      else if (e.Key == Key.Return)
      {
        // Enter starts the same generation as the OK button; the returned status is not used here.
        StatusOperacji.Status statusOperacji = await this.GenerateJPKTask();
        e.Handled = true;
      }

    }
    private async void buttonOk_Click(object sender, RoutedEventArgs e)
    {
      await this.GenerateJPKTask();
    }
    private async Task<StatusOperacji.Status> GenerateJPKTask()
    {
      StatusOperacji.Status statusOperacji = new StatusOperacji.Status(true);
      try
      {
        // Date filtering is switched on before the existence check and the summary window, which
        // both receive this filter.
        this.ewpFiltr.DataFiltrWlaczony = true;

        if (this.CheckDate() == false)
          return statusOperacji;

        bool exist = false;
        // The session lives only for the existence check and is disposed before any window opens.
        using (ISession session = BazaKontrahentowProject.NHibernateSessionManager.Instance.GetSession())
        {
          statusOperacji = EWPHelper.CheckIfEWPExist(session, this.ewpFiltr, out exist);
        }

        if (statusOperacji.Success == false)
        {
          Error.Show(statusOperacji.Message, statusOperacji.Details, this);
          return statusOperacji;
        }

        if (exist == false)
        {
          Information.Show(Teksty.Informacje.JPKEWP.DocumentsNotFound, this);
          return statusOperacji;
        }

        OknoZestawienieEWP oknoZestawienieEWP = new OknoZestawienieEWP(TrybDzialaniaJPK.GENERUJ, this.oknoGlowneAplikacja, this.ewpFiltr, this.ApplicationInfo);
        oknoZestawienieEWP.Owner = this;
        oknoZestawienieEWP.ShowDialog();
        // Cancelling the summary closes this window too and returns the success status left by the
        // existence check.
        if (oknoZestawienieEWP.DialogResult != true)
        {
          this.Close();
          return statusOperacji;
        }

        JPK_EWP JPK_EWP;
        statusOperacji = this.AddJPK_EWPToDB(oknoZestawienieEWP, out JPK_EWP);

        if (statusOperacji.Success == false)
        {
          Error.Show(statusOperacji.Message, statusOperacji.Details, this);
          this.Close();
          return statusOperacji;
        }

        PackageFormsDownloader packageFormsDownloader = new PackageFormsDownloader(new FormsManager(new FileDownloader(), this.ApplicationInfo));

        // Safe to unwrap because DataOd was copied from DateStart, which CheckDate required to be
        // non-null; the year selects the form document type.
        DateTime dataOd = JPK_EWP.DataOd.Value;

        Task<StatusOperacji.Status> taskPackageDownloadAndOpenFromServer = packageFormsDownloader.PackageDownloadAndOpenFromServer(DocumentVersionInfoHelper.GetJpkEwpDocumentType(dataOd.Year), this.oknoGlowneAplikacja);
        await taskPackageDownloadAndOpenFromServer;
        // The task has already finished here, so reading Result does not block.
        StatusOperacji.Status statusOperacji1 = taskPackageDownloadAndOpenFromServer.Result;

        if (statusOperacji1.Success == false)
        {
          Error.Show(statusOperacji1.Message, statusOperacji1.Details, this);
          this.Close();
          return statusOperacji1;
        }

        // The proxy is assigned before FillJPK_EWPSummary runs, and JPK_EWP is then overwritten by
        // that call's out parameter.
        this.oknoGlowneAplikacja.DostawcaDrukow.JPK_EWPProxy = new JPK_EWPProxy(JPK_EWP);

        PackageForm packageForm = this.oknoGlowneAplikacja.GetOpenedMainForm();
        OtwartyDruk otwartyDruk = this.oknoGlowneAplikacja.DostawcaDrukow.DrukPobierz(packageForm.Id);
        statusOperacji = otwartyDruk.FillJPK_EWPSummary(this.oknoGlowneAplikacja.DostawcaDrukow, (Kontrahent)null, out JPK_EWP);

        if (statusOperacji.Success)
        {
          this.DialogResult = true;
        }
        else
        {
          Error.Show(statusOperacji.Message, statusOperacji.Details, this);
          // When filling fails, the opened document is cleared.
          this.oknoGlowneAplikacja.WyczyscDokument(false, false, false);
        }

        this.Close();
        return statusOperacji;
      }
      catch (Exception ex)
      {
        Error.Show(Teksty.Bledy.JPKFA.CreatingJPKFAFailed, ex.ErrorInfo(), this);
        // Returns whatever status was last assigned before the exception.
        return statusOperacji;
      }
    }

    /// <summary>
    /// Sprawdza czy daty w filtrze są poprawne
    /// </summary>
    private bool CheckDate()
    {
      if (ewpFiltr.DateStart == null)
      {
        Information.Show(Teksty.Informacje.JPK.DateFromEmptyJPK, this);
        return false;
      }

      else if (ewpFiltr.DateEnd == null)
      {
        Information.Show(Teksty.Informacje.JPK.DateToEmptyJPK, this);
        return false;
      }
      else
      {
        DateTime endDate = (DateTime)ewpFiltr.DateEnd;
        // Worked example with threshold 2020-12-31 11:59:59: the range 2020-12-01..2021-01-31
        // starts before it and ends after it, so it is rejected. The range 2021-01-01..2021-01-31
        // passes. Checks run in order: missing start, missing end, reversed range, end in the
        // future, range spanning the threshold.
        DateTime nowyTerminEWP = minimalnaDataWpisuEWP;

        if (ewpFiltr.DateEnd < ewpFiltr.DateStart)
        {
          Information.Show(Teksty.Informacje.JPK.DateFromHigherThenEndJPK, this);
          return false;
        }
        else if (endDate > DateTime.Now)
        {
          Information.Show(Teksty.Informacje.JPK.DateEndHigherThenCurrentJPK, this);
          return false;
        }
        else if (ewpFiltr.DateStart < nowyTerminEWP && endDate > nowyTerminEWP)
        {
          Information.Show(Teksty.Informacje.JPK.DateConsistTwoYears20202021, this);
          return false;
        }
        else
        {
          return true;
        }
      }
    }

    /// <summary>
    /// Pobiera wpisy JPK_EWP z interfejsu graficznego i zapisuje je w bazie danych
    /// </summary>
    /// <returns>Zwraca status operacji, a także obiekt zapisany w bazie</returns>
    private StatusOperacji.Status AddJPK_EWPToDB(OknoZestawienieEWP oknoZestawienieEWP, out JPK_EWP jpkEWP)
    {
      StatusOperacji.Status statusOperacji = new StatusOperacji.Status(true);
      ObservableCollection<EWPProxy> EWPProxyWybrane = null;
      // The out parameter is assigned before the try, so the caller always gets an object, even a
      // partly filled one after an exception.
      jpkEWP = new JPK_EWP();

      try
      {
        jpkEWP.DataWytworzeniaJPK = DateTime.Now;
        jpkEWP.DataOd = ewpFiltr.DateStart;
        jpkEWP.DataDo = ewpFiltr.DateEnd;

        // Takes only rows present in the grid's Items whose UseInJPK_EWP flag is set.
        EWPProxyWybrane = new ObservableCollection<EWPProxy>(oknoZestawienieEWP.dataGridEWP.Items.OfType<EWPProxy>().Where(x => x.UseInJPK_EWP));

        foreach (EWPProxy x in EWPProxyWybrane)
        {
          // Whole entries are added without a date test; only their rows are filtered below.
          jpkEWP.EWPLista.Add(x.EWP);
        }

        foreach (EWPProxy EWPProxy in EWPProxyWybrane)
        {
          foreach (EWPWierszProxy EWPWierszProxy in EWPProxy.WierszeProxy)
          {
            // The upper bound is DataDo plus one day minus one tick. For example, DataDo
            // 2021-01-31 00:00 gives 2021-01-31 23:59:59.9999999, so the whole last day counts.
            // Rows with a null DataWpisu fail both lifted comparisons and are skipped.
            if (EWPWierszProxy.DataWpisu >= jpkEWP.DataOd && EWPWierszProxy.DataWpisu <= jpkEWP.DataDo.Value.AddDays(1) - TimeSpan.FromTicks(1))
              jpkEWP.EWPWierszLista.Add(EWPWierszProxy.EWPWiersz);
          }
        }
        // The save result replaces the initial success status.
        statusOperacji = JpkEwpHelper.JPK_EWPNowe(jpkEWP);
      }
      catch (Exception ex)
      {
        // Any exception during collection or saving turns into a failure status with the
        // saving-failed message.
        statusOperacji.Success = false;
        statusOperacji.Message = Teksty.Bledy.JPKEWP.SavingJPKEWPInDBFailed;
        statusOperacji.Details = ex.ErrorInfo();
      }

      return statusOperacji;

    }
    #endregion Methods
  }
}
