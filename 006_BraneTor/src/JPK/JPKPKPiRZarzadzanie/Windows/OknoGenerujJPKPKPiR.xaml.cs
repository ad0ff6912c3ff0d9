/*
 * Generates a JPK_PKPiR record from the tax books (PKPiR) for a date range the user enters, and
 * then opens it in a form. The shared PKPiRFiltr is created in the constructor and carries the
 * dates through every step. saveJPKPKPiR checks the range, asks the database whether any books
 * match, and shows OknoZestawieniePKPiR modally so the user can pick entries. After the user
 * confirms, createPKPiR builds and saves the record from the chosen books and their rows in range.
 * The form package is then downloaded and opened, and the form is filled with the record's
 * summary.
 */
namespace BraneTor.JPK.JPKPKPiRZarzadzanie.Windows
{
    using BazaKontrahentowProject;
    using BazaKontrahentowProject.Entities;
    using BazaKontrahentowProject.Entities.Helpers;
    using BazaKontrahentowProject.Proxy;
    using DostawcaDrukowProject.Calculations.Helpers;
    using DostawcaDrukowProject.Entities;
    using DostawcaDrukowProject.Enums;
    using DostawcaDrukowProject.FormsManager;
    using BraneTor.Enums;
    using BraneTor.JPK.PKPiRZarzadzanie.WIndows;
    using BraneTor.Okna;
    using BraneTor.PackageForms.Tools;
    using BraneTor.Teksty;
    using DrukProject.Entities.Package;
    using ExceptionExtensionProject;
    using KonfiguracjaUzytkownikaProjekt.Entities;
    using KonfiguracjaUzytkownikaProjekt.Enums;
    using NHibernate;
    using StatusOperacji;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using Bledy = BraneTor.Teksty.Bledy;
    using Informacje = BraneTor.Teksty.Informacje;

    /// <summary>
    /// Interaction logic for OknoGenerujJPKPKPiR.xaml
    /// </summary>
    public partial class OknoGenerujJPKPKPiR : Window, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Okno główne aplikacji
        /// </summary>
        private OknoGlowneAplikacja OknoGlowneAplikacja;

        /// <summary>
        /// Application data passed on unchanged to the summary window and to the FormsManager that
        /// downloads the form package.
        /// </summary>
        private readonly ApplicationInfo ApplicationInfo;

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Backing delegate for PropertyChanged; the custom add and remove accessors change it
        /// without a lock.
        /// </summary>
        private PropertyChangedEventHandler _PropertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Compare-and-swap loop: the new delegate is built from a snapshot, and
            // CompareExchange stores it only if the field still holds that snapshot. If another
            // thread changed the field first, the returned current value becomes the next snapshot
            // and the loop retries.
            add
            {
                PropertyChangedEventHandler prevHandler;
                PropertyChangedEventHandler newHandler = _PropertyChanged;
                do
                {
                    prevHandler = newHandler;
                    PropertyChangedEventHandler newHandler2 = (PropertyChangedEventHandler)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, newHandler2, prevHandler);
                } while (newHandler != prevHandler);
            }
            // Same lock-free loop with Delegate.Remove; removing a handler that was never added
            // leaves the invocation list as it was.
            remove
            {
                PropertyChangedEventHandler prevHandler;
                PropertyChangedEventHandler newHandler = _PropertyChanged;
                do
                {
                    prevHandler = newHandler;
                    PropertyChangedEventHandler newHandler2 = (PropertyChangedEventHandler)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, newHandler2, prevHandler);
                } while (newHandler != prevHandler);
            }
        }

        /// <summary>
        /// Powiadom o zmianie właściwości: <paramref name="nazwaWlasciwosci"/>
        /// </summary>
        /// <param name="nazwaWlasciwosci"></param>
        public void NotifyPropertyChanged(string nazwaWlasciwosci)
        {
            // The local copy means a handler removed on another thread after the null check cannot
            // turn the call into a null invocation.
            var handlerCopy = _PropertyChanged;

            if (handlerCopy != null)
            {
                handlerCopy(this, new PropertyChangedEventArgs(nazwaWlasciwosci));
            }
        }

        #endregion

        private PKPiRFiltr _PKPiRFiltr;
        /// <summary>
        /// Filtr PKPiR
        /// </summary>
        public PKPiRFiltr PKPiRFiltr
        {
            get { return _PKPiRFiltr; }
            // Notification is raised on every set, even with the same instance; the string must
            // match the property name for bindings to refresh.
            set { _PKPiRFiltr = value; NotifyPropertyChanged("PKPiRFiltr"); }
        }

        public OknoGenerujJPKPKPiR(OknoGlowneAplikacja oknoGlowneAplikacja, ApplicationInfo applicationInfo)
        {
            OknoGlowneAplikacja = oknoGlowneAplikacja;
            ApplicationInfo = applicationInfo;

            InitializeComponent();

            // Runs after InitializeComponent, so the filter exists before the OK button or Enter
            // can reach saveJPKPKPiR, which uses it without a null check.
            ustawDaty();
        }

        private void ustawDaty()
        {
            try
            {
                PKPiRFiltr = new PKPiRFiltr();
                // Sets the filter to range mode; DateStart and DateEnd stay empty until the user
                // fills them, and checkIfCorrectStartEndValue rejects them while empty.
                PKPiRFiltr.DataRodzajFiltra = DataRodzajFiltra.POMIEDZY;
            }
            catch (Exception e)
            {
                WPFMessages.Error.Show(Bledy.PKPiR.SettingFilterFailed, e.ErrorInfo(), this);
            }
        }

        /// <summary>
        /// Generuj JPK_PKPiR
        /// </summary>
        private async void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // async void handler: saveJPKPKPiR catches its own exceptions, and its returned status
            // is ignored here.
            await saveJPKPKPiR();
        }

        /// <summary>
        /// Zapisz w bazie danych informacje do JPK_PKPiR i wypełnij formularz
        /// </summary>
        /// <returns></returns>
        private async Task<StatusOperacji.Status> saveJPKPKPiR()
        {
            // Starts as success, so the early returns for bad dates or no documents report success
            // while having shown only an information message.
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            JPK_PKPiR jpk_PKPiR;

            try
            {
                // The date filter is switched on before the existence check and the summary
                // window, which both receive this filter.
                PKPiRFiltr.DataFiltrWlaczony = true;

                // Returns without closing, so the window stays open and the user can correct the
                // dates; the check has already shown its own message.
                if (checkIfCorrectStartEndValue() == false)
                {
                    return status;
                }

                bool isAnyDocuments = false;

                // The session is used only for the existence check and is disposed straight after
                // it; isAnyDocuments comes back through the out parameter.
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    status = BazaKontrahentowProject.Entities.Helpers.PKPiRHelper.CheckIfPKPiRExist(session, PKPiRFiltr, out isAnyDocuments);
                }

                if (status.Success == false)
                {
                    WPFMessages.Error.Show(status.Message, status.Details, this);
                    return status;
                }

                // Nie znaleziono żadnych dokumentów do wywołania pliku JPK_PKPiR
                if (isAnyDocuments == false)
                {
                    WPFMessages.Information.Show(Teksty.Informacje.JPKPKPiR.DocumentsNotFound, this);
                    return status;
                }

                // GENERUJ mode with the same filter object; ShowDialog blocks until the summary
                // window closes.
                OknoZestawieniePKPiR oknoZestawieniePKPiR = new OknoZestawieniePKPiR(TrybDzialaniaJPK.GENERUJ, OknoGlowneAplikacja, PKPiRFiltr, ApplicationInfo);
                oknoZestawieniePKPiR.Owner = this;
                oknoZestawieniePKPiR.ShowDialog();

                // DialogResult is a nullable bool, so a cancelled or closed summary (false or
                // null) skips generation and goes straight to Close.
                if (oknoZestawieniePKPiR.DialogResult == true)
                {
                    jpk_PKPiR = null;

                    // do/while(false) lets each failed step break to the shared cleanup below;
                    // DialogResult = true is reached only when every step succeeds.
                    do
                    {
                        status = createPKPiR(oknoZestawieniePKPiR, out jpk_PKPiR);

                        if (status.Success == false)
                        {
                            WPFMessages.Error.Show(status.Message, status.Details, this);
                            break;
                        }

                        // Pobierz pakiet formularzy i otwórz formularz
                        PackageFormsDownloader packageFormsDownloader = new PackageFormsDownloader(new FormsManager(new Nordazo.InternetConnection.FileDownloader(), ApplicationInfo));

                        // Must succeed before GetOpenedMainForm is called, because that call finds
                        // the form opened by this download.
                        status = await packageFormsDownloader.PackageDownloadAndOpenFromServer(DocumentType.JPK_PKPIR, OknoGlowneAplikacja);

                        if (status.Success == false)
                        {
                            WPFMessages.Error.Show(status.Message, status.Details, this);
                            break;
                        }

                        // Wraps the saved record in a proxy and hands it to the print provider
                        // before the opened form is fetched by its Id and filled.
                        OknoGlowneAplikacja.DostawcaDrukow.JPK_PKPiRProxy = new JPK_PKPiRProxy(jpk_PKPiR);

                        PackageForm packageForm = OknoGlowneAplikacja.GetOpenedMainForm();

                        OtwartyDruk otwartyDruk = OknoGlowneAplikacja.DostawcaDrukow.DrukPobierz(packageForm.Id);

                        // Edytuj formularz i pozostaw go otwarty bez zapisywania do bazy danych
                        status = otwartyDruk.FillJPK_PKPiRSummary(OknoGlowneAplikacja.DostawcaDrukow, null, out jpk_PKPiR);

                        // A fill failure clears the half-opened document from the main window, so
                        // an unfilled form is not left on screen.
                        if (status.Success == false)
                        {
                            WPFMessages.Error.Show(status.Message, status.Details, this);
                            OknoGlowneAplikacja.WyczyscDokument(false, false, false);
                            break;
                        }

                        // Marks success for the caller of this window; in WPF, DialogResult can
                        // only be set on a window opened with ShowDialog.
                        DialogResult = true;
                    } while (false);

                    jpk_PKPiR = null;
                }

                // Reached after a successful run, after any failed step, and after a cancelled
                // summary, but not after the early returns above.
                Close();
            }
            catch (Exception e)
            {
                // Any unexpected exception is only shown; the status returned is whatever the last
                // completed step set.
                WPFMessages.Error.Show(Bledy.JPKPKPiR.CreatingJPKPKPiRFailed, e.ErrorInfo(), this);
            }

            return status;
        }

        /// <summary>
        /// Stwórz obiekt JPK_PKPiR, wypełnij go danymi i zapisz w bazie danych
        /// </summary>
        /// <returns></returns>
        private StatusOperacji.Status createPKPiR(OknoZestawieniePKPiR oknoZestawieniePKPiR, out JPK_PKPiR jpk_PKPiR)
        {
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            // Assigned before the try so the out parameter is set even when filling throws.
            jpk_PKPiR = new JPK_PKPiR();

            try
            {
                jpk_PKPiR.DataWytworzeniaJPK = DateTime.Now;
                jpk_PKPiR.DataOd = PKPiRFiltr.DateStart;
                jpk_PKPiR.DataDo = PKPiRFiltr.DateEnd;

                // Takes only summary-grid items of type PKPiRProxy with UseInJPKPKPiR true; Items
                // reflects the grid's current view.
                ObservableCollection<PKPiRProxy> wybranePKPiR = new ObservableCollection<PKPiRProxy>(
                    oknoZestawieniePKPiR.dataGridPKPiR.Items.OfType<PKPiRProxy>().Where(x => x.UseInJPKPKPiR == true));

                foreach (PKPiRProxy item in wybranePKPiR)
                {
                    jpk_PKPiR.PKPiRLista.Add(item.PKPiR);
                }

                // Rows come only from the selected books. With DataDo at midnight of day D, the
                // upper bound becomes D plus one day minus one tick, which is D 23:59:59.9999999.
                // A row at 15:00 on D is therefore included, and DataDo.Value is safe because the
                // dates were checked earlier.
                foreach (var pkpir in wybranePKPiR)
                {
                    foreach (var wiersz in pkpir.WierszeProxy)
                    {
                        // Uzupełniam PKPiRWierszLista danymi z tabeli wiersze z uwzględnieniem daty od-do (włącznie z całym dniem daty do)
                        if (wiersz.DataZdarzeniaGosp >= jpk_PKPiR.DataOd && wiersz.DataZdarzeniaGosp <= jpk_PKPiR.DataDo.Value.AddDays(1).AddTicks(-1))
                        {
                            jpk_PKPiR.PKPiRWierszLista.Add(wiersz.PKPiRWiersz);
                        }
                    }
                }

                // The helper saves the filled record, and its status becomes this method's result.
                status = JpkPkpirHelper.JPK_PKPiRNowe(jpk_PKPiR);
            }
            catch (Exception e)
            {
                // On an exception the partly filled record is still returned through jpk_PKPiR,
                // but the caller stops at the failed status.
                status.Success = false;
                status.Message = Bledy.JPKPKPiR.SavingJPKFAInDBFailed;
                status.Details = e.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Runs the checks in order; the first one that fails shows its message and returns false,
        /// and do/while(false) only groups the checks.
        /// </summary>
        private bool checkIfCorrectStartEndValue()
        {
            do
            {
                if (PKPiRFiltr.DateStart == null)
                {
                    WPFMessages.Information.Show(Informacje.JPK.DateFromEmptyJPK, this);
                    return false;
                }

                if (PKPiRFiltr.DateEnd == null)
                {
                    WPFMessages.Information.Show(Informacje.JPK.DateToEmptyJPK, this);
                    return false;
                }

                if (PKPiRFiltr.DateStart > PKPiRFiltr.DateEnd)
                {
                    WPFMessages.Information.Show(Informacje.JPK.DateFromHigherThenEndJPK, this);
                    return false;
                }

                // Compares with the current time, so an end date of today at midnight passes,
                // while any later day is rejected.
                if (PKPiRFiltr.DateEnd > DateTime.Now)
                {
                    WPFMessages.Information.Show(Informacje.JPK.DateEndHigherThenCurrentJPK, this);
                    return false;
                }

            } while (false);

            return true;
        }

        /// <summary>
        /// Obsługa klawiszy Esc (zamknięcie okna) i Enter (generowanie JPK_PKPiR)
        /// </summary>
        private async void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without generating anything; Return runs the same path as the OK
            // button.
            if (e.Key == Key.Escape)
            {
                Close();
                e.Handled = true;
            }
            else if (e.Key == Key.Return)
            {
                // Handled is set only after saveJPKPKPiR has finished, and that method may already
                // have closed the window.
                await saveJPKPKPiR();
                e.Handled = true;
            }
        }
    }
}
