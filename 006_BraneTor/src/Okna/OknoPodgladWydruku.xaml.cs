/*
 * Shows a print preview of a FixedDocument, lets the user pick a printer and adjust scaling,
 * alignment, margins, background shading and the page range, and then sends the chosen pages to
 * that printer's queue. The document is either passed in or built from the package once the window
 * loads. Window_Loaded sets things up in a fixed order: printer list, then printer (which fills
 * PrintTicket, PrintCapabilities and PrintQueue), then the document, then printSettings, preview
 * details, page sizes, frames around the printable area and a refresh. Those printer fields,
 * printSettings, dokument and UstawieniaPodgladWydruku are shared by almost every handler: most
 * changes recompute printSettings, resize pages, rebuild the range paginator and reapply scaling.
 * Before printing, and again on closing, the frames are removed and hidden shading is restored, so
 * the document ends up without preview-only changes.
 */
namespace BraneTor.Okna
{
    using DesignerCanvasProject;
    using DostawcaDrukowProject.Entities;
    using BraneTor.Kontrolki.Printing.Entities;
    using BraneTor.Kontrolki.Printing.Events;
    using BraneTor.Okna.Drukarka;
    using DrukProject.Entities.Package;
    using DrukProject.Enums;
    using DrukProject.Interfejsy;
    using ExceptionExtensionProject;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Printing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using WPFMessages;
    using WzoryDrukowDrukowanie.Entities;
    using WzoryDrukowDrukowanie.Entities.PrintSettings;
    using WzoryDrukowDrukowanie.Interfaces;
    using WzoryDrukowDrukowanie.Tools;
    using WzoryDrukowUstawienia.Entities;
    using WzoryDrukowUstawienia.Enums;

    /// <summary>
    /// Podgląd wydruków
    /// </summary>
    public partial class OknoPodgladWydruku : Window, IDisposable
    {
        #region constants
        /// <summary>
        /// Set once in the constructor. When false, UstawWszystkieSzczegoleWydruku forces original
        /// size with centre/top alignment and disables the scaling, margin, shading and page range
        /// options. The same value is also passed to WydrukHelper.UstawOryginalnyRozmiarWydruku.
        /// </summary>
        private readonly bool czyAplikacjaKomercyjnaJestAktywna = default;

        /// <summary>
        /// Początek tekstu zakresu stron wpisywanego domyślnie
        /// </summary>
        private const string PoczatekZakresuStron = "ZAKRES-";

        /// <summary>
        /// Klucz stylu ramki obszaru wydruku
        /// </summary>
        private const string KluczStyluRamki = "StylRamkiWydruku";
        #endregion constants

        #region fields
        /// <summary>
        /// Ramka obszaru wydruku
        /// </summary>
        private Border mojaRamka = default;

        /// <summary>
        /// Nazwa druku
        /// </summary>
        private readonly string nazwaDruku;
        
        /// <summary>
        /// Materiał wynikowy
        /// </summary>
        private FixedDocument dokument = null;

        /// <summary>
        /// Zasób drukarki
        /// </summary>
        private PrinterSettings printerSettings = new PrinterSettings();

        /// <summary>
        /// Okno wyboru właściwości drukarki
        /// </summary>
        private readonly BraneTor.Okna.Drukarka.OknoWlasciwosciDrukarki okno = new BraneTor.Okna.Drukarka.OknoWlasciwosciDrukarki();

        /// <summary>
        /// Paginator co umożliwia wydruk wybranych stron
        /// </summary>
        private PageRangePaginator pageRangePaginator;

        /// <summary>
        /// Informacja czy okno zostało załadowane
        /// </summary>
        private bool czyOknoZaladowane = false;

        /// <summary>
        /// Tryb skalowania
        /// </summary>
        private TrybSkalowania trybSkalowania;

        /// <summary>
        /// Kolejka wydruku w systemie
        /// </summary>
        private PrintQueue PrintQueue;

        /// <summary>
        /// Zdolności wydruku
        /// </summary>
        private PrintCapabilities PrintCapabilities;
        
        /// <summary>
        /// Ustawienia wydruku
        /// </summary>
        private PrintTicket PrintTicket = new PrintTicket();
        
        /// <summary>
        /// Serwer wydruków
        /// </summary>
        private readonly LocalPrintServer LocalPrintServer = new LocalPrintServer();

        /// <summary>
        /// Wyrównanie pionowe wydruku
        /// </summary>
        private WyrownanieDrukuPionowe wyrownanieDrukuPionowe;

        /// <summary>
        /// Wyrównanie poziome wydruku
        /// </summary>
        private WyrownanieDrukuPoziome wyrownanieDrukuPoziome;

        /// <summary>
        /// Skalowanie wydruku
        /// </summary>
        private double skalowanie = 100;

        /// <summary>
        /// Przekonwertowane ustawienia wydruku
        /// </summary>
        private PrintSettings printSettings;

        /// <summary>
        /// Lista elementów z których usunięto zacieniowania
        /// </summary>
        private List<ElementZUsunietymZacieniowaniem> removingColorsList = new List<ElementZUsunietymZacieniowaniem>();

        /// <summary>
        /// Otwarty druk
        /// </summary>
        private readonly OtwartyDruk definicjaDruku;

        /// <summary>
        /// Opis zadania wydruku
        /// </summary>
        private readonly string printTaskDescription;

        /// <summary>
        /// Instancja dla wydruków wspólnych
        /// </summary>
        private readonly IDrukowanieWspolne drukowanieWspolne;

        /// <summary>
        /// Informacja o tym czy okno zostało zwolnione z pamięci.
        /// </summary>
        private bool disposed = false;
        #endregion fields

        #region properties
        /// <summary>
        /// Czy występują więcej niż jedna strona do wydrukowania.
        /// </summary>
        public bool CzyWieleStron
        {
            get 
            {
                // True when the open form reports more than one page, or the package yields at
                // least two forms. Take(2).Count() stops enumerating the package forms after the
                // second one instead of counting them all.
                return
                    (definicjaDruku != null
                     && definicjaDruku.Druk != null
                     && definicjaDruku.Druk.LiczbaStron > 1)
                    || (Paczka != null 
                        && Paczka.GetPackageForms().Take(2).Count() == 2);
            }
        }

       
        #region margins
        /// <summary>
        /// Marginesy
        /// </summary>
        public static readonly DependencyProperty MarginLeftProperty =
            DependencyProperty.Register("MarginLeft", typeof(double), typeof(OknoPodgladWydruku), new UIPropertyMetadata(0.0));

        /// <summary>
        /// <see cref="MarginLeftProperty"/>.
        /// </summary>
        public double MarginLeft
        {
            get 
            { 
                // The getter does not read MarginLeftProperty. It returns the stored left margin
                // of the page currently selected in mojePrzyciski, or 0 when there are no
                // settings, no document or no valid current page.
                return PobierzMarginesStrony(RodzajMarginesu.Lewy); 
            }

            set 
            {
                // Stores the value in the dependency property and mirrors it into the preview
                // settings as the window-level left margin when settings exist. The next get still
                // returns the per-page value from PobierzMarginesStrony.
                SetValue(MarginLeftProperty, value);

                if (UstawieniaPodgladWydruku != null)
                {
                    UstawieniaPodgladWydruku.MarginLeftInPrintPreviewWindow = value;
                }
            }
        }

        /// <summary>
        /// Marginesy
        /// </summary>
        public static readonly DependencyProperty MarginTopProperty =
            DependencyProperty.Register("MarginTop", typeof(double), typeof(OknoPodgladWydruku), new UIPropertyMetadata(0.0));

        /// <summary>
        /// <see cref="MarginTopProperty"/>.
        /// </summary>
        public double MarginTop
        {
            get 
            { 
                // Like MarginLeft, this reads the current page's stored top margin rather than
                // MarginTopProperty.
                return PobierzMarginesStrony(RodzajMarginesu.Gorny); 
            }

            set 
            {
                // Writes the dependency property and, if settings exist, the window-level top
                // margin kept in the preview settings.
                SetValue(MarginTopProperty, value);

                if (UstawieniaPodgladWydruku != null)
                {
                    UstawieniaPodgladWydruku.MarginTopInPrintPreviewWindow = value;
                }
            }
        }
        #endregion margins
        
        /// <summary>
        /// Dostawca wydruków.
        /// </summary>
        public DostawcaDrukow DostawcaDrukow { get; set; } = default;

        /// <summary>
        /// Paczka wykorzystywana do wygenerowania wydruków.
        /// </summary>
        public Package Paczka { get; private set; } = default;
        
        /// <summary>
        /// Ustawienia wydruku i podglądu
        /// </summary>
        public UstawieniaPodgladuWydruku UstawieniaPodgladWydruku { get; private set; } = null;
        #endregion properties

        #region constructors
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="otwartyDruk">Definicja druku</param>
        /// <param name="tekstStopka">Nazwa druku</param>
        /// <param name="aplikacjaJestKomercyjnaAktywna">Informacja czy aplikacja jest komercyjna i czy licencja jest aktywna</param>
        /// <param name="drukowanieWspolne">Instancja dla wydruków wspólnych</param>
        /// <param name="dostawcaDrukow">Dostawca wydruków</param>
        /// <param name="paczka">Paczka wykorzystywana do wygenerowania wydruków</param>
        /// <param name="printTaskDescription">Opis zadania wydruku</param> 
        /// <param name="ustawieniaPodgladWydruku">Ustawienia wydruków</param> 
        /// <param name="dokument">Dokument do wydruku, jeśli null dokument jest generowany z paczki</param> 
        public OknoPodgladWydruku(
            OtwartyDruk otwartyDruk,
            string tekstStopka,
            bool aplikacjaJestKomercyjnaAktywna,
            IDrukowanieWspolne drukowanieWspolne,
            DostawcaDrukow dostawcaDrukow,
            Package paczka,
            string printTaskDescription,
            UstawieniaPodgladuWydruku ustawieniaPodgladWydruku,
            FixedDocument dokument
        )
        {
            // The constructor only stores its arguments. Printer lookup, document generation and
            // page layout wait until Window_Loaded, because they need the XAML controls and the
            // printer state.
            UstawieniaPodgladWydruku = ustawieniaPodgladWydruku;
            this.drukowanieWspolne = drukowanieWspolne;
            nazwaDruku = tekstStopka;
            czyAplikacjaKomercyjnaJestAktywna = aplikacjaJestKomercyjnaAktywna;

            this.Title = "Podgląd wydruku";

            // May be null. Window_Loaded then generates the document from Paczka using the
            // selected printer's settings.
            this.dokument = dokument;
            DostawcaDrukow = dostawcaDrukow;
            Paczka = paczka;
            definicjaDruku = otwartyDruk;
            this.printTaskDescription = printTaskDescription;

            // Runs after every field is assigned, so a handler raised while the XAML loads finds
            // the settings and dependencies in place. The handlers guarded by czyOknoZaladowane
            // return early at that point.
            InitializeComponent();
        }
        #endregion constructors

        #region events
        /// <summary>
        /// Metoda obsługuje eventy związane z otworzeniem okna z podglądem
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Set first so the guarded handlers and scaling methods work during the rest of
            // loading. Without it, for example, the ZastosujSkalowanie call inside
            // UstawRozmiarStron would do nothing.
            czyOknoZaladowane = true;
            // Wait cursor for the whole setup. Each early return below and the normal end reset it
            // to null.
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                // An empty list means no printer is installed: the error is shown and the window
                // closes, because every later step needs a selected printer name.
                List<string> lista = GetPrintersList();

                if (lista != null && lista.Any())
                {
                    comboBoxListaDrukarek.ItemsSource = lista;
                }
                else
                {
                    Error.Show(BraneTor.Teksty.Bledy.Drukowanie.BladBrakZainstalowanejDrukarki, this);
                    // Close is followed by a cursor reset and return, so none of the layout steps
                    // run on a window that is closing.
                    Close();
                    Mouse.OverrideCursor = null;
                    return;
                }
            }
            catch(Exception ex)
            {
                Error.Show(BraneTor.Teksty.Bledy.Drukowanie.BladLadowanieDrukarek, ExceptionExtension.ErrorInfo(ex), this);
                this.Close();
                Mouse.OverrideCursor = null;
                return;
            }

            // The printer must come before the document: GenerujDokument builds pages from
            // PrintSettingsProvider.Get(PrintCapabilities, PrintTicket), and both are filled here.
            UstawLokalnaDrukarke();
            PokazRozmiarPapieru();

            if (dokument == null)
            {
                GenerujDokument();
            }

            // Recomputed here because the document may have been passed in, and
            // UstawWszystkieSzczegoleWydruku and ObrocPodglad read printSettings.
            printSettings = PrintSettingsProvider.Get(PrintCapabilities, PrintTicket);

            // Sets up alignment, range, shading and scaling mode and builds the paginator and page
            // buttons. UstawRozmiarStron then sizes each page to the printer's printable area,
            // rebuilds the paginator and reapplies scaling.
            UstawWszystkieSzczegoleWydruku();
            UstawRozmiarStron();

            PageNumberInfo aktualnaStrona = mojePrzyciski.GetCurrentPage();
            if (aktualnaStrona != null)
            {
                // Rotates the viewer to match the first shown page's orientation against the paper
                // orientation.
                ObrocPodglad(aktualnaStrona.PageNumber);
            }

            // Frames are added after the pages are sized, so they use the current printable area.
            // WydrukujDokument and Window_Closing remove them again.
            DodajRamkiWydruku();
            OdswiezPodglad();

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Dodaje do ustawień podglądu brakujące strony formularzy z dokumentu
        /// i usuwa ustawienia formularzy, których nie ma w dokumencie.
        /// </summary>
        private void SynchronizujUstawieniaStron()
        {
            // With no document there is nothing to synchronise. Otherwise every page tagged with
            // PageContentAdditionalInfo gets a settings entry keyed by form id and the form's own
            // page number, and settings for forms absent from the document are dropped. Example:
            // pages from form A (pages 1, 2) and form B (page 1), with settings for A and C, leave
            // settings for A:1, A:2 and B:1, and C's pages are removed.
            if (dokument == null)
            {
                return;
            }

            //lista ID formularzy
            List<Guid> idFormularzy = new List<Guid>();

            foreach (PageContent pc in dokument.Pages)
            {
                PageContentAdditionalInfo pageInfo = pc.Tag as PageContentAdditionalInfo;
                // Pages without the extra info, such as pages not made from a form, are skipped
                // and get no per-page settings.
                if (pageInfo == null)
                {
                    continue;
                }

                // Collects each form id once. The list is later compared against the ids known to
                // the settings.
                if (!idFormularzy.Contains(pageInfo.IdDruku))
                {
                    idFormularzy.Add(pageInfo.IdDruku);
                }

                // Only missing entries are added, so margins already stored for a page are kept.
                if (!UstawieniaPodgladWydruku.PageSettingsExists(pageInfo.IdDruku, pageInfo.PageNumber))
                {
                    UstawieniaPodgladWydruku.AddFormPage(
                        pageInfo.IdDruku,
                        pageInfo.PageNumber
                    );
                }
            }

            IEnumerable<Guid> zdefiniowaneFormularze = UstawieniaPodgladWydruku.GetDefinedFormsId();

            if (zdefiniowaneFormularze != null && zdefiniowaneFormularze.Any())
            {
                IEnumerable<Guid> nieuzywaneFormularze = zdefiniowaneFormularze.Except(idFormularzy);

                if (nieuzywaneFormularze != null && nieuzywaneFormularze.Any())
                {
                    // ToList materialises the lazily evaluated Except result before
                    // RemoveFormPages changes the settings it was computed from.
                    nieuzywaneFormularze.ToList().ForEach(UsunStronyFormularza);
                }
            }
        }

        /// <summary>
        /// Usuwa z ustawień podglądu strony danego formularza
        /// </summary>
        /// <param name="idDruku">Identyfikator druku</param>
        private void UsunStronyFormularza(Guid idDruku)
        {
            UstawieniaPodgladWydruku.RemoveFormPages(idDruku);
        }

        /// <summary>
        /// Ustawienie zacieniowań w wydruku.
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void checkZacieniowania_Checked(object sender, RoutedEventArgs e)
        {
            // Ignores the event before the window has loaded, when the checkbox state can be set
            // from XAML.
            if (!czyOknoZaladowane)
            {
                return;
            }

            // Restores the colours recorded by the last shading removal, then refreshes and
            // rebuilds the paginator so the viewer shows the changed visuals.
            WydrukHelper.PokazZacieniowania(dokument, removingColorsList);
            OdswiezPodglad();
            UstawPaginator();
        }

        /// <summary>
        /// Ukrycie zacieniowań w wydruku.
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void checkZacieniowania_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!czyOknoZaladowane)
            {
                return;
            }

            // Hides shading and keeps the list of changed elements in removingColorsList so it can
            // be restored later.
            UsunZacieniowaniaAkceptowaneKolory();
            OdswiezPodglad();
            UstawPaginator();
        }

        /// <summary>
        /// Zmiana opcji zachowania proporcji przy dopasowaniu wydruku
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void checkBoxZachowajProporcje_Changed(object sender, RoutedEventArgs e)
        {
            // Reapplies the fit-to-page scaling with the new keep-proportions option.
            // DopasujWydruk itself does nothing before the window has loaded.
            DopasujWydruk();
        }

        /// <summary>
        /// Event wywoływany przy zmianie drukarki na liście
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void comboBoxListaDrukarek_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A fresh PrinterSettings is passed, so the new printer starts from default values.
            // ZmienDrukarke fills in the name and copy count from the controls.
            ZmienDrukarke(new PrinterSettings());
        }

        /// <summary>
        /// Metoda ustawiająca drukarkę zapamiętaną w zadaniu wydruku lub drukarkę domyślną
        /// </summary>
        private void UstawLokalnaDrukarke()
        {
            // A printer remembered in the shared drukowanieWspolne takes precedence, so its ticket
            // and capabilities are reused instead of building new ones.
            if (drukowanieWspolne.PrintJobPrinter != null && drukowanieWspolne.PrintJobPrinter.PrinterSettings != null)
            {
                // The handler is detached while the selection is set in code. Otherwise
                // ZmienDrukarke would run and replace the remembered ticket with a freshly
                // prepared one.
                comboBoxListaDrukarek.SelectionChanged -= comboBoxListaDrukarek_SelectionChanged;
                comboBoxListaDrukarek.SelectedItem = drukowanieWspolne.PrintJobPrinter.PrinterSettings.PrinterName;
                comboBoxListaDrukarek.SelectionChanged += comboBoxListaDrukarek_SelectionChanged;

                printerSettings = drukowanieWspolne.PrintJobPrinter.PrinterSettings;
                // Must follow the SelectedItem assignment, because UstawKolejkeWydruku looks the
                // queue up by the combo box's selected value.
                UstawKolejkeWydruku();

                PrintTicket = drukowanieWspolne.PrintJobPrinter.PrintTicket;
                PrintCapabilities = drukowanieWspolne.PrintJobPrinter.PrintCapabilities;
            }
            else
            {
                comboBoxListaDrukarek.SelectionChanged -= comboBoxListaDrukarek_SelectionChanged;
                // Without a remembered printer, the system default queue's FullName is selected,
                // again with the handler detached.
                comboBoxListaDrukarek.SelectedItem = PobierzNazweDomyslnejDrukarki();
                comboBoxListaDrukarek.SelectionChanged += comboBoxListaDrukarek_SelectionChanged;

                // Prepares a ticket for the default printer from the field's PrinterSettings and
                // stores the result in drukowanieWspolne.
                ZmienDrukarke(printerSettings);
                UstawKolejkeWydruku();
            }
        }

        /// <summary>
        /// Zmiana drukarki oraz pobranie jej ustawień
        /// </summary>
        /// <param name="ustawienia">Ustawienia drukarki</param>
        private void ZmienDrukarke(PrinterSettings ustawienia)
        {
            // Clears any DevModeArray held by the properties window before settings are prepared
            // for the newly selected printer.
            if (okno.DevModeArray != null)
            {
                okno.DevModeArray = null;
            }

            // The queue is found first because PrintQueue.GetPrintCapabilities below needs the
            // queue of the selected printer.
            UstawKolejkeWydruku();

            // Needs a selected item. The copy count comes from the spinner's nullable value and is
            // cast to short, and it is written to both the printer settings and their default page
            // settings.
            ustawienia.PrinterName = comboBoxListaDrukarek.SelectedItem.ToString();
            ustawienia.Copies = (short)numericLiczbaKopii.Value.Value;
            ustawienia.DefaultPageSettings.PrinterSettings.Copies = (short)numericLiczbaKopii.Value.Value;

            // Prepares the settings with the third argument set to false. The settings button
            // handler passes true instead.
            PrintJobPrinterSettings przygotowaneUstawienia = okno.OpenPrinterPropertiesDialog(ustawienia, this, false);

            PrintTicket = przygotowaneUstawienia.PrintTicket;
            // Capabilities are taken for the new ticket on the selected queue. They feed
            // printSettings through PrintSettingsProvider.Get.
            PrintCapabilities = PrintQueue.GetPrintCapabilities(PrintTicket);

            // Stored in the shared instance, so UstawLokalnaDrukarke picks the same printer and
            // ticket up the next time a preview opens.
            drukowanieWspolne.PrintJobPrinter = przygotowaneUstawienia;
            drukowanieWspolne.PrintJobPrinter.PrintCapabilities = PrintCapabilities;

            printerSettings = przygotowaneUstawienia.PrinterSettings;

            // The refresh order matters: UstawRozmiarStron recomputes printSettings, and the frame
            // update, rotation and margins read it afterwards.
            PokazRozmiarPapieru();
            UstawRozmiarStron();
            AktualizujRamkiWydruku();

            PageNumberInfo aktualnaStrona = mojePrzyciski.GetCurrentPage();
            if (aktualnaStrona != null)
            {
                ObrocPodglad(aktualnaStrona.PageNumber);
            }

            OdswiezMarginesy();
        }

        /// <summary>
        /// Event otwierający okno właściwości drukarki
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void ButUstawieniaDrukarki_Click(object sender, RoutedEventArgs e)
        {
            // The selected value is the printer name shown in the list.
            printerSettings.PrinterName = comboBoxListaDrukarek.SelectedValue.ToString();

            //okno właściwości drukarki 
            PrintJobPrinterSettings przygotowaneUstawienia = okno.OpenPrinterPropertiesDialog(printerSettings, this, true);

            // A null result leaves every printer setting unchanged.
            if (przygotowaneUstawienia == null)
            {
                return;
            }

            PrintTicket = przygotowaneUstawienia.PrintTicket;
            // The copy count from the spinner overrides whatever the returned ticket holds.
            PrintTicket.CopyCount = numericLiczbaKopii.Value;
            PrintCapabilities = PrintQueue.GetPrintCapabilities(PrintTicket);

            drukowanieWspolne.PrintJobPrinter = przygotowaneUstawienia;
            drukowanieWspolne.PrintJobPrinter.PrintCapabilities = PrintCapabilities; 

            printerSettings = przygotowaneUstawienia.PrinterSettings;

            // After the queue is looked up again, the ticket is set as its user print ticket;
            // WydrukujDokument does the same right before printing.
            UstawKolejkeWydruku();
            PokazRozmiarPapieru();

            PrintQueue.UserPrintTicket = PrintTicket;

            // Same refresh sequence as ZmienDrukarke: sizes and printSettings first, then frames,
            // rotation and margins.
            UstawRozmiarStron();
            AktualizujRamkiWydruku();

            PageNumberInfo aktualnaStrona = mojePrzyciski.GetCurrentPage();
            if (aktualnaStrona != null)
            {
                ObrocPodglad(aktualnaStrona.PageNumber);
            }

            OdswiezMarginesy();
        }

        /// <summary>
        /// Obsługa kliknięcia przycisku strony
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void ButtonStrona_Clicked(object sender, ButtonStronaClickEventArgs e)
        {
            // The clicked button's page info chooses both the viewer position and the orientation
            // source.
            PokazStrone(e.PageNumberInfo);
        }

        /// <summary>
        /// Metoda obsługuje zmianę wartości w upDown oraz wpływa na skalowanie wyswietlanego podglądu zgodnie z ich wartością.
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void NumericPercent_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Spinner changes before loading are ignored. An emptied spinner is set back to 100
            // and no rescale happens for the empty value.
            if (czyOknoZaladowane)
            {
                if (e.NewValue == null)
                {
                    numericPercent.Value = 100;
                    return;
                }

                // Scaling is applied at once through UstawSkalowanieProcentowe, whatever the
                // current scaling mode is.
                skalowanie = Convert.ToDouble(numericPercent.Value);

                UstawSkalowanieProcentowe();
            }
        }

        /// <summary>
        /// Zmiana ustawień algorytmu wyrównania pionowego wydruku
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void comboBoxWyrownaniePionowe_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The enum value is read from the combo box and applied with the current skalowanie,
            // which is 100 after the original-size command.
            wyrownanieDrukuPionowe = (WyrownanieDrukuPionowe)comboBoxWyrownaniePionowe.SelectedValue;
            UstawOryginalnyRozmiarWydruku(skalowanie);
        }

        /// <summary>
        /// Zmiana ustawień algorytmu wyrównania poziomego wydruku
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void comboBoxWyrownaniePoziome_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same as the vertical case, for horizontal alignment.
            wyrownanieDrukuPoziome = (WyrownanieDrukuPoziome)comboBoxWyrownaniePoziome.SelectedValue;
            UstawOryginalnyRozmiarWydruku(skalowanie);
        }

        /// <summary>
        /// Wykonanie komendy wydruku w oryginalnym rozmiarze.
        /// </summary>
        private void screenCommand_Original_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Original mode also resets skalowanie to 100, so later alignment changes keep the
            // page unscaled.
            trybSkalowania = TrybSkalowania.Oryginalny;
            skalowanie = 100;
            UstawOryginalnyRozmiarWydruku(100);
        }

        /// <summary>
        /// Wykonanie komendy wydruku ze skalą procentową.
        /// </summary>
        private void screenCommand_Percent_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Percent mode takes its scale from the spinner each time it is applied.
            trybSkalowania = TrybSkalowania.Procentowy;
            UstawSkalowanieProcentowe();
        }

        /// <summary>
        /// Wykonanie komendy dopasowania wydruku do strony.
        /// </summary>
        private void screenCommand_Fit_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            trybSkalowania = TrybSkalowania.Dopasowanie;
            // Fit mode is also what ZastosujSkalowanie reapplies after page sizes or the paginator
            // change.
            DopasujWydruk();
        }

        /// <summary>
        /// Wykonanie komendy zmiany zakresu wydruku.
        /// </summary>
        private void screenCommand_PagesRange_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ZastosujZakresWydruku();
        }

        /// <summary>
        /// Wybranie opcji zakresu stron po wejściu w pole zakresu.
        /// </summary>
        private void ZakresStronTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Typing a range only makes sense with the "selected pages" option, so focusing the
            // box selects that option.
            OpcjaWydrukuStrony.IsChecked = true;
        }

        /// <summary>
        /// Zmiana tekstu zakresu stron.
        /// </summary>
        private void ZakresStronTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every text change rebuilds the buttons and paginator. An invalid text falls back to
            // all pages in the preview.
            ZastosujZakresWydruku();
        }

        /// <summary>
        /// Przy wyłączeniu marginesów dla każdej strony osobno, marginesy aktualnej strony są nakładane na wszystkie strony.
        /// </summary>
        private void checkBoxStronyOsobno_Unchecked(object sender, RoutedEventArgs e)
        {
            // Once per-page margins are off, UstawMargines takes its all-pages branch. The current
            // page's stored margins are therefore applied to every page and saved as the common
            // margins.
            UstawMargines(RodzajMarginesu.Lewy, Convert.ToInt32(MarginLeft));
            UstawMargines(RodzajMarginesu.Gorny, Convert.ToInt32(MarginTop));
        }

        /// <summary>
        /// Zamknięcie okna podglądu.
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The document can come from the caller, so shading and frames are restored before the
            // references are dropped.
            PrzywrocDokumentPrzedZamknieciem();

            // Detaches the paginator from the viewer and clears the references held by the window.
            pageViewer.DocumentPaginator = null;
            dokument = null;
            pageRangePaginator = null;
        }

        /// <summary>
        /// Przywraca ukryte zacieniowania i usuwa ramki obszaru wydruku z dokumentu.
        /// </summary>
        private void PrzywrocDokumentPrzedZamknieciem()
        {
            // Shading is restored only when it is currently hidden and the last removal actually
            // changed elements.
            if (UstawieniaPodgladWydruku != null
                && !checkZacieniowania.IsChecked.Value
                && removingColorsList.Any())
            {
                WydrukHelper.PokazZacieniowania(dokument, removingColorsList);
            }

            UsunRamkiWydruku();
        }

        /// <summary>
        /// Pobranie wszystkich dostępnych drukarek 
        /// </summary>
        private List<string> GetPrintersList()
        {
            // Collects the names of all installed printers as reported by System.Drawing.Printing.
            List<string> listaDrukarek = new List<string>();

            foreach (object nazwaDrukarki in PrinterSettings.InstalledPrinters)
            {
                listaDrukarek.Add(nazwaDrukarki.ToString());
            }

            return listaDrukarek;
        }

        /// <summary>
        /// Pobranie nazwy drukarki domyślnej
        /// </summary>
        private string PobierzNazweDomyslnejDrukarki()
        {
            // The default queue's FullName is used as the item to select in the printer list.
            PrintQueue kolejka = LocalPrintServer.GetDefaultPrintQueue();
            return kolejka.FullName;
        }
        #endregion events

        #region methods
        /// <summary>
        /// Wygenerowanie dokumentu na podstawie paczki.
        /// </summary>
        private void GenerujDokument()
        {
            // Builds the document from the package's forms with the print settings of the current
            // ticket and capabilities. Page settings are then synchronised with the new pages.
            dokument = null;

            WzoryDrukowDrukowanie.Drukowanie drukowanieWzoryDrukow = new WzoryDrukowDrukowanie.Drukowanie(PrintSettingsProvider.Get(PrintCapabilities, PrintTicket), nazwaDruku, false);
            dokument = drukowanieWzoryDrukow.DokumentGeneruj(WydrukHelper.GetListOfFormsToPrint(Paczka, DostawcaDrukow, false));

            SynchronizujUstawieniaStron();
        }

        /// <summary>
        /// Zastosowanie zmienionego zakresu wydruku w podglądzie.
        /// </summary>
        private void ZastosujZakresWydruku()
        {
            // TextChanged and the range command can arrive before loading, and then nothing is
            // rebuilt.
            if (!czyOknoZaladowane)
            {
                return;
            }

            // Buttons first so the current page is known, then the paginator with the same page
            // list, then the refresh.
            OdswiezPrzyciskiStron();
            UstawPaginator();
            OdswiezPodglad();
        }

        /// <summary>
        /// Odświeżenie przycisków stron i pokazanie aktualnej strony.
        /// </summary>
        private void OdswiezPrzyciskiStron()
        {
            // True means an invalid range shows all pages instead of an empty preview.
            mojePrzyciski.Fill(GetPageNumbersForPreview(true));
            PokazStrone(mojePrzyciski.GetCurrentPage());
        }

        /// <summary>
        /// Pokazanie w podglądzie wskazanej strony.
        /// </summary>
        /// <param name="strona">Informacja o stronie</param>
        private void PokazStrone(PageNumberInfo strona)
        {
            // Index is treated as the 1-based position in the viewer's filtered paginator, and
            // PageNumber as the 1-based page in dokument. For example, Index 1 with PageNumber 3
            // shows viewer page 0 and takes its orientation from dokument.Pages[2].
            if (strona == null || strona.Index <= 0)
            {
                return;
            }

            pageViewer.PageNumber = strona.Index - 1;
            ObrocPodglad(strona.PageNumber);
            OdswiezMarginesy();
            OdswiezPodglad();
        }

        /// <summary>
        /// Obrócenie podglądu zgodnie z orientacją strony druku i orientacją papieru.
        /// </summary>
        /// <param name="numerStrony">Numer strony</param>
        private void ObrocPodglad(int numerStrony)
        {
            if (dokument == null)
            {
                return;
            }

            // PageNumber is 1-based, and the page's Tag must be PageContentAdditionalInfo for its
            // orientation to be read.
            OrientacjaStrony orientacjaStrony = (dokument.Pages[numerStrony - 1].Tag as PageContentAdditionalInfo).OrientacjaStrony;

            // A landscape form page on portrait paper is rotated 90 degrees in the preview. Any
            // other form page, or any page on landscape paper, gets no rotation. A landscape page
            // with a paper orientation other than these two keeps its previous transform.
            if (orientacjaStrony == OrientacjaStrony.Pozioma
                && printSettings.PageOrientation == System.Printing.PageOrientation.Portrait)
            {
                pageViewer.LayoutTransform = new RotateTransform(90.0);
            }
            else if (orientacjaStrony != OrientacjaStrony.Pozioma
                     || printSettings.PageOrientation == System.Printing.PageOrientation.Landscape)
            {
                pageViewer.LayoutTransform = new RotateTransform(0.0);
            }
        }

        /// <summary>
        /// Wyświetlenie informacji o rozmiarze papieru.
        /// </summary>
        private void PokazRozmiarPapieru()
        {
            // Shows the paper kind and its size from the printer's default page settings,
            // converted with UnitConverter.InchToMm and rounded to whole numbers.
            PaperSize rozmiarPapieru = printerSettings.DefaultPageSettings.PaperSize;

            pageSizeInfo.Content = string.Concat(new string[]
            {
                "Papier: ",
                rozmiarPapieru.Kind.ToString(),
                " (",
                Math.Round(UnitConverter.InchToMm(rozmiarPapieru.Width)).ToString(),
                " x ",
                Math.Round(UnitConverter.InchToMm(rozmiarPapieru.Height)).ToString(),
                " mm)"
            });
        }

        /// <summary>
        /// Wyszukanie kolejki wydruku wybranej drukarki.
        /// </summary>
        private void UstawKolejkeWydruku()
        {
            // Searches local and connected queues for the selected name. If several match, the
            // last one wins; if none match, PrintQueue keeps its previous value.
            PrintQueueCollection kolejki = LocalPrintServer.GetPrintQueues(new EnumeratedPrintQueueTypes[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections });

            foreach (PrintQueue kolejka in kolejki)
            {
                if (kolejka.FullName == comboBoxListaDrukarek.SelectedValue.ToString())
                {
                    PrintQueue = kolejka;
                }
            }
        }

        /// <summary>
        /// Zlecenie wydruku po sprawdzeniu zakresu stron.
        /// </summary>
        private void OnButtonDrukuj(object sender, RoutedEventArgs e)
        {
            // With the page range option selected, a range that does not parse or lies outside
            // 1..page count makes PobierzNumeryStronZZakresu return null, so the error is shown
            // and nothing is printed.
            if (OpcjaWydrukuStrony.IsChecked.Value && PobierzNumeryStronZZakresu(false) == null)
            {
                Error.Show(BraneTor.Teksty.Bledy.Drukowanie.BladDrukowanieZakresStron, this);
                return;
            }

            WydrukujDokument();
        }

        /// <summary>
        /// Faktyczny fizyczny wydruk danych do drukarki.
        /// </summary>
        private void WydrukujDokument()
        {
            // Frames are removed and the preview refreshed first, so the printable-area borders
            // are not sent to the printer.
            PrintDialog dialogWydruku = new PrintDialog();
            Mouse.OverrideCursor = Cursors.Wait;

            UsunRamkiWydruku();
            OdswiezPodglad();

            // The spinner's copy count and the current ticket become the queue's user ticket, and
            // the dialog prints to that queue without being shown.
            PrintTicket.CopyCount = numericLiczbaKopii.Value;
            PrintQueue.UserPrintTicket = PrintTicket;
            dialogWydruku.PrintQueue = PrintQueue;

            // A separate paginator is built with the third argument true, where the preview uses
            // false. It uses the same page list, falling back to all pages for an invalid range.
            PageRangePaginator paginatorWydruku = new PageRangePaginator(dokument.DocumentPaginator, GetPageNumbersForPreview(true), true);

            try
            {
                dialogWydruku.PrintDocument(paginatorWydruku, printTaskDescription);
            }
            catch(Exception ex)
            {
                Error.Show(BraneTor.Teksty.Bledy.Drukowanie.BladDrukowanie, ExceptionExtension.ErrorInfo(ex), this);
            }
            finally
            {
                Mouse.OverrideCursor = null;
                // The window closes in every case, after success or a reported error.
                // Window_Closing then restores any hidden shading.
                this.Close();
            }
        }

        /// <summary>
        /// Odświeżenie podglądu po zastosowaniu skalowania.
        /// </summary>
        private void OdswiezPodglad()
        {
            // Applies the current scaling mode, then steps the viewer through each page with
            // UpdateLayout so every page is laid out, and returns to the page that was shown.
            ZastosujSkalowanie();

            int numerStrony = pageViewer.PageNumber;

            for (int i = 0; i < pageViewer.DocumentPaginator.PageCount; i++)
            {
                pageViewer.PageNumber = i;
                pageViewer.UpdateLayout();
            }

            pageViewer.PageNumber = numerStrony;
        }

        /// <summary>
        /// Ustawienie paginatora wybranych stron w podglądzie.
        /// </summary>
        private void UstawPaginator()
        {
            // Rebuilt whenever the range, shading or page size changes, so the viewer only shows
            // the pages from GetPageNumbersForPreview.
            pageRangePaginator = new PageRangePaginator(dokument.DocumentPaginator, GetPageNumbersForPreview(true), false);
            pageViewer.DocumentPaginator = pageRangePaginator;
        }

        /// <summary>
        /// Ustawienie szczegółów wydruku: wyrównania, zakresu stron, zacieniowań i trybu skalowania.
        /// </summary>
        private void UstawWszystkieSzczegoleWydruku()
        {
            PomocnikOkien.DostosujOkno(this);

            // Handlers are detached while ItemsSource is replaced, so a selection change does not
            // apply alignment before the document is ready. The field takes the stored alignment.
            comboBoxWyrownaniePionowe.SelectionChanged -= comboBoxWyrownaniePionowe_SelectionChanged;
            comboBoxWyrownaniePionowe.ItemsSource = Enum.GetValues(typeof(WyrownanieDrukuPionowe));
            wyrownanieDrukuPionowe = UstawieniaPodgladWydruku.WyrownanieDrukuPionowe;
            comboBoxWyrownaniePionowe.SelectionChanged += comboBoxWyrownaniePionowe_SelectionChanged;

            comboBoxWyrownaniePoziome.SelectionChanged -= comboBoxWyrownaniePoziome_SelectionChanged;
            comboBoxWyrownaniePoziome.ItemsSource = Enum.GetValues(typeof(WyrownanieDrukuPoziome));
            wyrownanieDrukuPoziome = UstawieniaPodgladWydruku.WyrownanieDrukuPoziome;
            comboBoxWyrownaniePoziome.SelectionChanged += comboBoxWyrownaniePoziome_SelectionChanged;

            ZakresStronTextBox.TextChanged -= ZakresStronTextBox_TextChanged;
            // Empty range text defaults to "ZAKRES-" plus the page count. The prefix does not
            // parse as a number, so PobierzNumeryStronZZakresu treats this text as an invalid
            // range: all pages with the fallback, null without it. It is set while TextChanged is
            // detached.
            if (string.IsNullOrEmpty(ZakresStronTextBox.Text) && dokument.Pages.Count > 0)
            {
                ZakresStronTextBox.Text = PoczatekZakresuStron + dokument.Pages.Count.ToString();
            }
            ZakresStronTextBox.TextChanged += ZakresStronTextBox_TextChanged;

            // Shading is hidden at start when the settings say not to print it.
            if (!UstawieniaPodgladWydruku.CzyDrukowacZacieniowania)
            {
                UsunZacieniowaniaAkceptowaneKolory();
            }

            if (czyAplikacjaKomercyjnaJestAktywna)
            {
                // Copies the stored scaling mode. A value matching none of the cases leaves
                // trybSkalowania unchanged.
                switch (UstawieniaPodgladWydruku.RodzajSkalowania)
                {
                    case TrybSkalowania.Oryginalny:
                        trybSkalowania = TrybSkalowania.Oryginalny;
                        break;
                    case TrybSkalowania.Procentowy:
                        trybSkalowania = TrybSkalowania.Procentowy;
                        break;
                    case TrybSkalowania.Dopasowanie:
                        trybSkalowania = TrybSkalowania.Dopasowanie;
                        break;
                }

                // The shading option is enabled only when the helper reports that the document's
                // background can be removed.
                checkZacieniowania.IsEnabled = WydrukHelper.CheckIfDocumentHasAbilityToRemoveBackgroud(dokument);
            }
            else
            {
                // Without an active commercial licence the preview is fixed to original size, and
                // the scaling, margins, shading and page range options are disabled.
                trybSkalowania = TrybSkalowania.Oryginalny;

                stackPanelSkalowanieIMarginesy.IsEnabled = false;
                checkZacieniowania.IsEnabled = false;
                OpcjaWydrukuStrony.IsEnabled = false;
                OpcjaWydrukuStronyNieParzyste.IsEnabled = false;
                OpcjaWydrukuStronyParzyste.IsEnabled = false;
                radioButtonOriginalSize.IsChecked = true;

                wyrownanieDrukuPoziome = WyrownanieDrukuPoziome.Srodek;
                comboBoxWyrownaniePoziome.SelectionChanged -= comboBoxWyrownaniePoziome_SelectionChanged;
                // SelectedIndex is set from the enum value cast to int. This selects the right
                // item only while the enum values match their positions in Enum.GetValues.
                comboBoxWyrownaniePoziome.SelectedIndex = (int)wyrownanieDrukuPoziome;
                comboBoxWyrownaniePoziome.SelectionChanged += comboBoxWyrownaniePoziome_SelectionChanged;

                wyrownanieDrukuPionowe = WyrownanieDrukuPionowe.Gorny;
                comboBoxWyrownaniePionowe.SelectionChanged -= comboBoxWyrownaniePionowe_SelectionChanged;
                comboBoxWyrownaniePionowe.SelectedIndex = (int)wyrownanieDrukuPionowe;
                comboBoxWyrownaniePionowe.SelectionChanged += comboBoxWyrownaniePionowe_SelectionChanged;
            }

            // The paginator must exist before OdswiezPrzyciskiStron, which moves the viewer to the
            // current page.
            UstawPaginator();
            OdswiezPrzyciskiStron();
        }

        /// <summary>
        /// Zwraca numery stron, które mają być pokazane w podglądzie i wydrukowane
        /// </summary>
        /// <param name="wszystkieGdyBlednyZakres">Czy przy błędnym zakresie stron zwrócić wszystkie strony</param>
        /// <returns>
        /// Lista numerów stron
        ///</returns>
        private List<int> GetPageNumbersForPreview(bool wszystkieGdyBlednyZakres)
        {
            List<int> zakres = new List<int>();

            if (dokument != null)
            {
                // Page numbers are 1-based. An empty list comes back when there is no document,
                // for JednaStrona when the page cannot be found, and for any CoDrukowac value not
                // handled here.
                switch (UstawieniaPodgladWydruku.CoDrukowac)
                {
                    case CoDrukowac.Wszystkie:
                        for (int i = 1; i <= dokument.Pages.Count; i++)
                        {
                            zakres.Add(i);
                        }
                        break;

                    case CoDrukowac.JednaStrona:
                        if (definicjaDruku != null)
                        {
                            // Finds the document position of the open form's current page. The
                            // 0-based position is turned into a 1-based number, so position 2
                            // becomes page 3.
                            int? index = OznaczenieOstatniejStronyDocelowejApliakcjiWoknie(definicjaDruku.IdentyfikatorDruku, definicjaDruku.AktualnaStrona.Numer);

                            if (index.HasValue)
                            {
                                zakres.Add(index.Value + 1);
                            }
                        }
                        break;

                    case CoDrukowac.DowolnyZakres:
                        zakres = PobierzNumeryStronZZakresu(wszystkieGdyBlednyZakres);
                        break;

                    case CoDrukowac.Parzyste:
                        // Example with 5 pages: even gives 2 and 4, and the odd case below gives
                        // 1, 3 and 5.
                        for (int i = 1; i <= dokument.Pages.Count; i++)
                        {
                            if (i % 2 == 0)
                            {
                                zakres.Add(i);
                            }
                        }
                        break;
                    case CoDrukowac.Nieparzyste:
                        for (int i = 1; i <= dokument.Pages.Count; i++)
                        {
                            if (i % 2 != 0)
                            {
                                zakres.Add(i);
                            }
                        }
                        break;
                }
            }

            return zakres;
        }

        /// <summary>
        /// Pobranie indexu strony w dokumencie na podstawie id oraz numeru tej strony nadanej przez formularz.
        /// </summary>
        /// <param name="pageId">Identyfikator druku</param>
        /// <param name="pageIndex">Numer strony</param> 
        /// <returns>Index strony w dokumencie.</returns>
        private int? OznaczenieOstatniejStronyDocelowejApliakcjiWoknie(Guid pageId, int pageIndex)
        {
            // A linear scan returns the 0-based position of the first page whose tag matches both
            // the form id and the form's own page number, or null when none matches or there is no
            // document.
            int? pageIndexInDocument = null;

            if (dokument != null)
	        {
                int indexStrony = 0;
                foreach (PageContent pageContent in dokument.Pages)
                {
                    PageContentAdditionalInfo additionalInfo = pageContent.Tag as PageContentAdditionalInfo;

                    if (additionalInfo != null
                        && additionalInfo.IdDruku == pageId
                        && additionalInfo.PageNumber == pageIndex)
                    {
                        pageIndexInDocument = indexStrony;
                        break;
                    }

                    indexStrony++;
                }
	        }

            return pageIndexInDocument;
        }

        /// <summary>
        /// Metoda, która pobiera numery stron na podstawie wprowadzonego zakresu stron.
        /// </summary>
        /// <param name="wszystkieGdyBlednyZakres">Czy przy błędnym zakresie zwrócić wszystkie strony zamiast null.</param>
        /// <returns>
        /// Lista stron które mają być wyświetlone
        ///</returns>
        private List<int> PobierzNumeryStronZZakresu(bool wszystkieGdyBlednyZakres)
        {
            // The text is split on commas. Each piece is either "a-b" with a <= b, added
            // inclusively, or a single number. Duplicates are skipped and first-seen order is
            // kept. Any malformed piece throws, and the throw is caught below. Example: "1-3,2,5"
            // gives 1, 2, 3, 5, while "3-1", "1-2-3" or "x" are invalid.
            List<int> numeryStron = new List<int>();

            try
            {
                if (!string.IsNullOrEmpty(ZakresStronTextBox.Text.Trim()))
                {
                    string[] rozbitaTabela = ZakresStronTextBox.Text.Trim().Split(new char[] { ',' });

                    foreach (string element in rozbitaTabela)
                    {
                        int strona = 0;

                        if (element.Contains("-"))
                        {
                            string[] rozbitaTablicaZakresow = element.Split(new char[] { '-' });

                            if (rozbitaTablicaZakresow.Count() == 2)
                            {
                                int strona1, strona2;
                                // int.TryParse with default styles accepts surrounding spaces, so
                                // "1 - 3" is parsed like "1-3". A piece such as "-2" fails here
                                // because its first part is empty.
                                if (int.TryParse(rozbitaTablicaZakresow[0], out strona1)
                                    && int.TryParse(rozbitaTablicaZakresow[1], out strona2)
                                    && strona1 <= strona2)
                                {
                                    for (int i = strona1; i <= strona2; i++)
                                    {
                                        if (!numeryStron.Contains(i))
                                        {
                                            numeryStron.Add(i);
                                        }
                                    }
                                }
                                else
                                {
                                    throw new ArgumentException();
                                }
                            }
                            else
                            {
                                throw new ArgumentException();
                            }
                        }
                        else if (int.TryParse(element, out strona))
                        {
                            if (!numeryStron.Contains(strona))
                            {
                                numeryStron.Add(strona);
                            }
                        }
                        else
                        {
                            throw new ArgumentException();
                        }
                    }
                }
                else
                {
                    // Blank text counts as an invalid range.
                    throw new ArgumentException();
                }

                // Every page number must lie between 1 and the document's page count. Example:
                // with 4 pages, "2,5" is rejected.
                int minimum = 1;
                int maksimum = dokument.Pages.Count;

                //po wyciągnięciu wszystkiego sprawdzamy czy te liczby są dobre
                if (!numeryStron.Any() || numeryStron.Min() < minimum || numeryStron.Max() > maksimum)
                {
                    throw new ArgumentException();
                }
            }
            catch
            {
                // Any failure leads here. With the fallback the result is every page 1..count;
                // without it the result is null, which OnButtonDrukuj reports as an error.
                if (wszystkieGdyBlednyZakres)
                {
                    numeryStron = Enumerable.Range(1, dokument.Pages.Count).ToList();
                }
                else
                {
                    return null;
                }
            }

            return numeryStron;
        }

        /// <summary>
        /// Przesunięcie elementów strony o podany margines.
        /// </summary>
        /// <param name="strona">Strona</param> 
        /// <param name="rodzajMarginesu">Rodzaj marginesu</param> 
        /// <param name="obliczoneMarginesy">Wartość marginesu w jednostkach urządzenia</param> 
        private void WyrownanieStron(PageContent strona, RodzajMarginesu rodzajMarginesu, double obliczoneMarginesy)
        {
            // Looks among the page root's children for the DesignerCanvas and a Label tagged
            // "usuwalny". If several match, the last of each kind is kept.
            Label label = null;
            DesignerCanvas designerCanvas = null;

            // Pages whose Tag is not PageContentAdditionalInfo cannot be handled, because their
            // orientation is read directly.
            OrientacjaStrony orientacjaStrony = (strona.Tag as PageContentAdditionalInfo).OrientacjaStrony;

            // Strona pozioma drukowana na papierze nie ułożonym poziomo jest obracana
            bool stronaObrocona = orientacjaStrony == OrientacjaStrony.Pozioma
                && printSettings.PageOrientation != System.Printing.PageOrientation.Landscape;

            foreach (UIElement element in strona.GetPageRoot(false).Children)
            {
                if (element is DesignerCanvas)
                {
                    designerCanvas = element as DesignerCanvas;
                }
                else if (element is Label
                         && ((Label)element).Tag.ToString() == "usuwalny")
                {
                    label = element as Label;
                }
            }

            if (rodzajMarginesu == RodzajMarginesu.Lewy)
            {
                // On a page rotated for portrait paper the axes swap: the left margin is applied
                // as a negative top margin.
                if (stronaObrocona)
                {
                    if (designerCanvas != null)
                    {
                        designerCanvas.Margin = new Thickness(
                            designerCanvas.Margin.Left,
                            -obliczoneMarginesy,
                            designerCanvas.Margin.Right,
                            designerCanvas.Margin.Bottom
                        );
                    }

                    if (label != null)
                    {
                        label.Margin = new Thickness(
                            label.Margin.Left,
                            -obliczoneMarginesy,
                            label.Margin.Right,
                            label.Margin.Bottom
                        );
                    }
                }
                else
                {
                    // On an unrotated page the left margin moves both the canvas and the label
                    // from the left. The other sides keep their current values.
                    if (designerCanvas != null)
                    {
                        designerCanvas.Margin = new Thickness(
                            obliczoneMarginesy,
                            designerCanvas.Margin.Top,
                            designerCanvas.Margin.Right,
                            designerCanvas.Margin.Bottom
                        );
                    }

                    if (label != null)
                    {
                        label.Margin = new Thickness(
                            obliczoneMarginesy,
                            label.Margin.Top,
                            label.Margin.Right,
                            label.Margin.Bottom
                        );
                    }
                }
            }
            else if (rodzajMarginesu == RodzajMarginesu.Gorny && designerCanvas != null)
            {
                // The top margin moves only the canvas. On a rotated page it is applied as the
                // left margin, otherwise as the top margin.
                if (stronaObrocona)
                {
                    designerCanvas.Margin = new Thickness(
                        obliczoneMarginesy,
                        designerCanvas.Margin.Top,
                        designerCanvas.Margin.Right,
                        designerCanvas.Margin.Bottom
                    );
                }
                else
                {
                    designerCanvas.Margin = new Thickness(
                        designerCanvas.Margin.Left,
                        obliczoneMarginesy,
                        designerCanvas.Margin.Right,
                        designerCanvas.Margin.Bottom
                    );
                }
            }
        }
        #endregion methods

        #region generating paper with marignes
        /// <summary>
        /// Ustawia rozmiar wszystkich stron dokumentu na podstawie obszaru wydruku drukarki.
        /// </summary>
        private void UstawRozmiarStron()
        {
            // printSettings is recomputed even without a document, so later steps read the current
            // ticket.
            printSettings = PrintSettingsProvider.Get(PrintCapabilities, PrintTicket);

            if (dokument == null)
            {
                return;
            }

            for (int i = 0; i < dokument.Pages.Count; i++)
            {
                PageContent pageContent = dokument.Pages[i];
                FixedPage fixedPage = pageContent.GetPageRoot(false);

                // The page is made as large as the printable area plus the origin offset on both
                // sides. Example: printable width 700 and origin X 20 give a page width of 740.
                fixedPage.Width = printSettings.ImageableAreaSize.Width + 2.0 * printSettings.ImageableAreaOrigin.X;
                fixedPage.Height = printSettings.ImageableAreaSize.Height + 2.0 * printSettings.ImageableAreaOrigin.Y;
                fixedPage.UpdateLayout();
            }

            // The paginator's page size adds the origin only once. The same example gives a width
            // of 720.
            dokument.DocumentPaginator.PageSize = new System.Windows.Size(
                printSettings.ImageableAreaSize.Width + printSettings.ImageableAreaOrigin.X,
                printSettings.ImageableAreaSize.Height + printSettings.ImageableAreaOrigin.Y);

            // The paginator is rebuilt for the new size and the current scaling mode is reapplied.
            UstawPaginator();
            ZastosujSkalowanie();
        }

        /// <summary>
        /// Dodanie na każdej stronie ramki obszaru wydruku.
        /// </summary>
        private void DodajRamkiWydruku()
        {
            if (dokument == null)
            {
                return;
            }

            for (int i = 0; i < dokument.Pages.Count; i++)
            {
                // A new frame is made for each page from the style resource, so mojaRamka ends up
                // pointing at the last page's frame.
                mojaRamka = new Border();
                mojaRamka.Style = (Style)this.FindResource(KluczStyluRamki);

                var pageContent = dokument.Pages[i];
                FixedPage fixedPage = pageContent.GetPageRoot(false);

                mojaRamka.Width = printSettings.ImageableAreaSize.Width;
                mojaRamka.Height = printSettings.ImageableAreaSize.Height;

                //Ramka ma być rysowana za pozostałymi elementami strony
                mojaRamka.Tag = WzoryDrukowDrukowanie.Enums.ElementyNaStronieDruku.tlo;

                // The frame gets the printable area's size and is placed at its origin, tagged as
                // background so it is drawn behind the page content.
                fixedPage.Children.Add(mojaRamka);

                FixedPage.SetTop(mojaRamka, printSettings.ImageableAreaOrigin.Y);
                FixedPage.SetLeft(mojaRamka, printSettings.ImageableAreaOrigin.X);
            }
        }

        /// <summary>
        /// Aktualizacja rozmiaru i położenia ramek obszaru wydruku.
        /// </summary>
        private void AktualizujRamkiWydruku()
        {
            if (dokument == null)
            {
                return;
            }

            for (int i = 0; i < dokument.Pages.Count; i++)
            {
                var pageContent = dokument.Pages[i];
                FixedPage fixedPage = pageContent.GetPageRoot(false);

                // WydrukHelper.GetObramowanie finds the frame on each page, which is then resized
                // and moved to the new printable area after a printer change.
                mojaRamka = WydrukHelper.GetObramowanie(fixedPage);

                mojaRamka.Width = printSettings.ImageableAreaSize.Width;
                mojaRamka.Height = printSettings.ImageableAreaSize.Height;

                FixedPage.SetTop(mojaRamka, printSettings.ImageableAreaOrigin.Y);
                FixedPage.SetLeft(mojaRamka, printSettings.ImageableAreaOrigin.X);
            }
        }

        /// <summary>
        /// Usunięcie ramek obszaru wydruku ze wszystkich stron.
        /// </summary>
        private void UsunRamkiWydruku()
        {
            if (dokument == null)
            {
                return;
            }

            for (int i = 0; i < dokument.Pages.Count; i++)
            {
                var pageContent = dokument.Pages[i];
                FixedPage fixedPage = pageContent.GetPageRoot(false);

                mojaRamka = WydrukHelper.GetObramowanie(fixedPage);
                // Removes the frame found on each page. It runs before printing and on closing.
                fixedPage.Children.Remove(mojaRamka);
            }
        }
        #endregion generating paper with marignes

        #region scaling methods
        /// <summary>
        /// Odświeżenie wartości marginesów aktualnej strony i nałożenie ich na wydruk.
        /// </summary>
        private void OdswiezMarginesy()
        {
            // The spinners show the current page's stored margins, and the same margins are
            // applied to the pages.
            if (dokument != null)
            {
                numericMarginLeft.Value = Convert.ToInt32(MarginLeft);
                numericMarginTop.Value = Convert.ToInt32(MarginTop);

                UstawMargines(RodzajMarginesu.Lewy, Convert.ToInt32(MarginLeft));
                UstawMargines(RodzajMarginesu.Gorny, Convert.ToInt32(MarginTop));
            }
        }

        /// <summary>
        /// Zastosowanie wybranego trybu skalowania.
        /// </summary>
        private void ZastosujSkalowanie()
        {
            // Original mode, and any value not listed, uses a scale of 100.
            switch (trybSkalowania)
            {
                case TrybSkalowania.Procentowy:
                    UstawSkalowanieProcentowe();
                    break;

                case TrybSkalowania.Dopasowanie:
                    DopasujWydruk();
                    break;

                case TrybSkalowania.Oryginalny:
                default:
                    UstawOryginalnyRozmiarWydruku(100);
                    break;
            }
        }

        /// <summary>
        /// Ustawienie wydruku w podanej skali z uwzględnieniem wyrównania.
        /// </summary>
        /// <param name="skala">Skala w procentach</param>
        private void UstawOryginalnyRozmiarWydruku(double skala = 100)
        {
            // Before loading, no alignment or scaling is applied to the document.
            if (czyOknoZaladowane)
            {
                WydrukHelper.UstawOryginalnyRozmiarWydruku(dokument, printSettings, czyAplikacjaKomercyjnaJestAktywna, skala, wyrownanieDrukuPoziome, wyrownanieDrukuPionowe);
            }
        }

        /// <summary>
        /// Ustawienie wydruku w skali wybranej przez użytkownika.
        /// </summary>
        private void UstawSkalowanieProcentowe()
        {
            // Reads the spinner so skalowanie stays in step with the scale applied.
            skalowanie = Convert.ToDouble(numericPercent.Value);
            UstawOryginalnyRozmiarWydruku(skalowanie);
        }

        /// <summary>
        /// Dopasowanie wydruku do obszaru wydruku.
        /// </summary>
        private void DopasujWydruk()
        {
            if (czyOknoZaladowane)
            {
                // Fits the document to the printable area, keeping proportions when the checkbox
                // is checked.
                WydrukHelper.DopasujWydruk(dokument, printSettings, checkBoxZachowajProporcje.IsChecked.Value);
            }
        }
        #endregion scaling methods

        /// <summary>
        /// Usunięcie zacieniowań z dokumentu.
        /// </summary>
        private void UsunZacieniowaniaAkceptowaneKolory()
        {
            // Colours to remove come from the forms found in the generated document. Each hit is
            // replaced with the application's background colour, and the returned list replaces
            // the previous one and is used later to restore shading.
            removingColorsList = WydrukHelper.UsunZacieniowania(dokument, WydrukHelper.GetColorsToRemove(WydrukHelper.GetFormsFromGeneratedDocument(dokument, DostawcaDrukow)), WzoryDrukowUstawienia.Ustawienia.ClientApplicationReplacedBackgroundColor);
        }

        /// <summary>
        /// Pobranie marginesu aktualnej strony z ustawień podglądu.
        /// </summary>
        /// <param name="rodzajMarginesu">Rodzaj marginesu</param>
        /// <returns>Wartość marginesu, 0 jeśli nie jest zdefiniowany</returns>
        private double PobierzMarginesStrony(RodzajMarginesu rodzajMarginesu)
        {
            // Returns 0 when there are no settings, no document, no valid current page, no tag or
            // no stored page settings.
            double margines = 0;

            if (UstawieniaPodgladWydruku == null || dokument == null)
            {
                return margines;
            }

            PageNumberInfo aktualnaStrona = mojePrzyciski.GetCurrentPage();

            if (aktualnaStrona == null
                || aktualnaStrona.PageNumber <= 0
                || dokument.Pages.Count < aktualnaStrona.PageNumber)
            {
                return margines;
            }

            // The current page's document number selects the page, and its form id with the form's
            // own page number selects the settings. Example: document page 3 made from page 1 of
            // form A reads the settings stored for A:1.
            PageContent pageContent = dokument.Pages[aktualnaStrona.PageNumber - 1];
            if (pageContent == null)
            {
                return margines;
            }

            PageContentAdditionalInfo pageInfo = pageContent.Tag as PageContentAdditionalInfo;
            if (pageInfo == null)
            {
                return margines;
            }

            PrintPageSettings ustawieniaStrony = UstawieniaPodgladWydruku.GetPageSettings(pageInfo.IdDruku, pageInfo.PageNumber);
            if (ustawieniaStrony == null)
            {
                return margines;
            }

            if (rodzajMarginesu == RodzajMarginesu.Lewy)
            {
                margines = ustawieniaStrony.MarginLeft;
            }
            else if (rodzajMarginesu == RodzajMarginesu.Gorny)
            {
                margines = ustawieniaStrony.MarginTop;
            }

            return margines;
        }

        #region marginal scaling function
        /// <summary>
        /// Zmiana wartości lewego marginesu.
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void NumericMarginLeft_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The spinner's new value is passed as object. UstawMargines unboxes it as int, and a
            // null value becomes 0.
            UstawMargines(RodzajMarginesu.Lewy, e.NewValue);
        }

        /// <summary>
        /// Zmiana wartości górnego marginesu.
        /// </summary>
        /// <param name="sender">Obiket wywołujący event</param>
        /// <param name="e">Dane zdarzenia</param>
        private void NumericMarginTop_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            UstawMargines(RodzajMarginesu.Gorny, e.NewValue);
        }
        #endregion marginal scaling function

        #region marginal page refreshing
        /// <summary>
        /// Metoda nakłada margines na aktualną stronę, gdy włączone są marginesy dla każdej strony osobno,
        /// w przeciwnym razie na wszystkie strony wydruku. Wartość marginesu zapisywana jest w ustawieniach.
        /// </summary>
        /// <param name="rodzajMarginesu">Rodzaj marginesu</param>
        /// <param name="nowaWartosc">Wartość marginesu w milimetrach</param>
        private void UstawMargines(RodzajMarginesu rodzajMarginesu, object nowaWartosc)
        {
            // Nothing is applied or saved before loading or without settings.
            if (!czyOknoZaladowane || UstawieniaPodgladWydruku == null)
            {
                return;
            }

            // The margin arrives in millimetres and is converted to device-independent units for
            // the layout. The millimetre value is the one saved.
            int wartoscMarginesu = nowaWartosc != null ? (int)nowaWartosc : 0;
            double obliczonePrzez = UnitConverter.MmToDiu(wartoscMarginesu);

            //jeżeli marginesy osobno, zmienia się tylko aktualna strona
            if (checkBoxStronyOsobno.IsChecked == true)
            {
                // With per-page margins, only the current page is moved. Its margin is saved under
                // the form id and the form's own page number.
                PageNumberInfo aktualnaStrona = mojePrzyciski.GetCurrentPage();
                if (aktualnaStrona == null)
                {
                    return;
                }

                // PageNumber is the 1-based document page, matching PobierzMarginesStrony.
                PageContent pageContent = dokument.Pages[aktualnaStrona.PageNumber - 1];
                PageContentAdditionalInfo page = pageContent.Tag as PageContentAdditionalInfo;
                if (page == null)
                {
                    return;
                }

                WyrownanieStron(pageContent, rodzajMarginesu, obliczonePrzez);

                UstawieniaPodgladWydruku.SetupMargin(page.IdDruku, page.PageNumber, rodzajMarginesu, wartoscMarginesu);
            }
            else
            {
                //w przeciwnym razie każda strona
                foreach (PageContent pageContent in dokument.Pages)
                {
                    // Otherwise every page is moved and the value is saved as the common margin.
                    WyrownanieStron(pageContent, rodzajMarginesu, obliczonePrzez);
                }

                UstawieniaPodgladWydruku.SetupMargin(rodzajMarginesu, wartoscMarginesu);
            }
        }
        #endregion marginal page refreshing

        #region dispose
        /// <summary>
        /// Zwolnienie zasobów okna
        /// </summary>
        void IDisposable.Dispose()
        {
            // Dispose(bool) only sets the disposed flag; calls after the first leave it unchanged.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Zwolnienie zasobów okna
        /// </summary>
        /// <param name="disposing">Czy zwalniane są zasoby zarządzane</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }
        #endregion dispose
    }
}
