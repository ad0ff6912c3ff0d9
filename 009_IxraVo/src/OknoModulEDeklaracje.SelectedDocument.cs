/*
 * Runs the document-list side of the e-declarations window: it sorts the grid, tracks the selected
 * document, and opens its XML and UPO files in the built-in browsers when their tabs are chosen.
 * On every selection change odswiezZaznaczonyDokument first resets the send text box, the export
 * button and the tooltip, then picks the gateway address by document kind. It then hands over to
 * zmianaTekstuNaPrzyciskuPrzygotujDokumentDoWysylki for e-declarations and JPK, or to
 * ustawPrzyciskiDlaNumeruReferencyjnego for financial statements, and both end with
 * UpdateArchiveButtons. All of these share DokumentZaznaczony/dokumentZaznaczony,
 * wybranyDokumentId, sortowanaKolumna, kierunekSortowania and Bramka.
 */
namespace IxraVo
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;

    using BazaKontrahentowProject.Entities;
    using BazaKontrahentowProject.Enums;
    using DrukProject.Entities.Package.Saving;
    using DrukProject.ElectronicFinancialStatements.Interfaces;
    using DrukProject.ElectronicFinancialStatements.FilesInfo;
    using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
    using ElectronicFinancialStatements.ExportPdf;

    using IxraVo.Klasy;
    using IxraVo.eDeklaracjeWebService;
    using ExceptionExtensionProject;
    using WzoryDrukowUstawienia;

    public partial class OknoModulEDeklaracje : Window, IPackageSaver, IManageFinancialStatementStatus, IGettingUpo, INotifyPropertyChanged, IDisposable, IFormsPdfExporter
    {
        /// <summary>
        /// 0) Pobiera nazwę kolumny na której nastąpiło kliknięcie.
        /// 1) Pobiera aktualny kierunek sortowania kolumny i go odwraca.
        /// 2) Sortuje wg wskazanej kolumny.
        /// 3) Czyści opis sortowania w poprzedniej kolumnie i ustawia go we wskazanej.
        /// 4) Zapamiętuje kolumnę i kierunek sortowania.
        /// </summary>
        void OnSorting(object sender, DataGridSortingEventArgs e)
        {
            // Null when the clicked column has not been sorted yet, which the else branch below
            // treats like Descending, so the first click sorts ascending.
            ListSortDirection? sortDirection;
            ListSortDirection kierunekSortowania;

            //0
            e.Handled = true;
            // Setting Handled stops the DataGrid's built-in sort, so gridViewModel.Sortuj is the
            // only sort applied. Casting Header to String throws if the header is some other kind
            // of object.
            String column = (String)e.Column.Header;

            //1
            sortDirection = e.Column.SortDirection;
            // Flips the direction: Ascending becomes Descending, while Descending or null becomes
            // Ascending.
            if (sortDirection == ListSortDirection.Ascending)
            {
                kierunekSortowania = ListSortDirection.Descending;
            }
            else
            {
                kierunekSortowania = ListSortDirection.Ascending;
            }
            // Sortuj takes a flag rather than the enum: true means ascending.
            bool sortuj = kierunekSortowania == ListSortDirection.Ascending;

            //2
            gridViewModel.Sortuj(column, sortuj);

            //3
            sortowanaKolumna.SortDirection = null;
            // The previous column's glyph is cleared before this one is set, so clicking the same
            // column again clears and then re-sets it. sortowanaKolumna must already hold a column
            // before the first click.
            e.Column.SortDirection = new ListSortDirection?(kierunekSortowania);

            //4
            sortowanaKolumna = e.Column;
            // The local variable hides the field of the same name, so "this." is needed to store
            // the direction.
            this.kierunekSortowania = kierunekSortowania;
        }

        void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any change in the grid selection rebuilds the whole document state from scratch.
            odswiezZaznaczonyDokument();
        }

        /// <summary>
        /// Ustawia dokument zaznaczony w tabeli, adres bramki oraz stan przycisków i zakładek
        /// </summary>
        void odswiezZaznaczonyDokument()
        {
            // Stays empty when nothing is selected or the document kind matches no branch, so
            // Bramka is then cleared.
            String uri = String.Empty;

            // These defaults are set on every refresh, and the branches below overwrite them for
            // the document kind at hand.
            textBoxPrzygodujDokumentDoWysylki.Text = iOxDtPkYin;
            btnEksportujDokument.Visibility = Visibility.Visible;
            btnPrzygodujDokukmentDoWysylki.ToolTip = null;

            if (EDeklaracjeGrid.SelectedItems != null)
            {
                // Only a single selected row replaces DokumentZaznaczony. With zero or several
                // rows selected, the earlier document is kept and the code below still sets up the
                // buttons for it.
                if (EDeklaracjeGrid.SelectedItems.Count == 1)
                {
                    //zmiana dokumentu na wybrany
                    DokumentZaznaczony = EDeklaracjeGrid.SelectedItem as Dokument;

                    //ustaw zmienna do szukania upo
                    wybranyDokumentId = DokumentZaznaczony.Id;
                }
                else
                {
                    UpoXmlTabItem.Visibility = Visibility.Hidden;
                }

                if (DokumentZaznaczony != null)
                {
                    //ustawia adres bramki dla rodzaju dokumentu
                    if (DokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.E_DEKLARACJA)
                    {
                        // The checks run in order and the first match wins: E_DEKLARACJA uses the
                        // GateService URL, JPK uses the proxy API address, and a financial
                        // statement uses the statements service address.
                        uri = new GateService().Url;
                    }
                    else if (DokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.JPK)
                    {
                        uri = AdresProxyJPK.GetApiAdres().AbsoluteUri;
                    }
                    else if (DokumentZaznaczony.DocumentIsFinancialStatement)
                    {
                        uri = Ustawienia.AdresSerwisuSprawozdan.AbsoluteUri;
                    }

                    //ustawia przyciski w zależności od rodzaju dokumentu
                    if (DokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.E_DEKLARACJA
                        || DokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.JPK)
                    {
                        //Zmiana tekstu tekstu na przycisku dodaj do wysyłki
                        zmianaTekstuNaPrzyciskuPrzygotujDokumentDoWysylki();
                    }
                    else if (DokumentZaznaczony.DocumentIsFinancialStatement)
                    {
                        ustawPrzyciskiDlaNumeruReferencyjnego();
                    }

                    // Called for every document kind once a document is set.
                    loadUpoProvider();
                }
            }
            else
            {
                // UPO tab hidden when the grid reports no selection collection at all.
                UpoXmlTabItem.Visibility = Visibility.Hidden;
            }

            // Assigned last, so Bramka always matches the document chosen above.
            Bramka = uri;
        }

        void ustawTooltipDoBtnPrzygotujDoWysylki()
        {
            // The tooltip is attached only here, and odswiezZaznaczonyDokument removes it again on
            // the next refresh.
            ToolTip toolTip = new ToolTip();
            toolTip.Content = this.LZ4D4sIKa2;
            this.btnPrzygodujDokukmentDoWysylki.ToolTip = toolTip;
        }

        /// <summary>
        /// Udostepnia przycisk usuń tylko dla dokumentów bez numeru referencyjnego
        /// </summary>
        void ustawPrzyciskiDlaNumeruReferencyjnego()
        {
            // A statement with no NrReferencyjny can still be deleted. Once a reference number is
            // set, delete is disabled and the text becomes xjwDYnDDrm.
            if (string.IsNullOrEmpty(DokumentZaznaczony.NrReferencyjny))
            {
                textBoxPrzygodujDokumentDoWysylki.Text = OKtDKGNFx7;

                ustawTooltipDoBtnPrzygotujDoWysylki();

                btnUsun.IsEnabled = true;
            }
            else
            {
                textBoxPrzygodujDokumentDoWysylki.Text = xjwDYnDDrm;
                btnUsun.IsEnabled = false;
            }

            // For financial statements the export button, the XML tab and the UPO tab are always
            // hidden, whatever the reference number.
            btnEksportujDokument.Visibility = Visibility.Collapsed;
            UpoXmlTabItem.Visibility = Visibility.Hidden;
            DeklaracjaXmlTabItem.Visibility = Visibility.Hidden;

            UpdateArchiveButtons();
        }

        /// <summary>
        /// Udostepnia lub blokuje przycisk przygotuj dokument do wysyłki w zależności od statusu dokumentu
        /// </summary>
        void zmianaTekstuNaPrzyciskuPrzygotujDokumentDoWysylki()
        {
            // E-declarations and JPK always show the XML preview tab.
            this.DeklaracjaXmlTabItem.Visibility = Visibility.Visible;

            // The text checks run one after another and later matches overwrite earlier ones. For
            // example, a signed document with status 150 that is not a success first gets
            // iOxDtPkYin and ends with AHLDuGUgf7.
            if (dokumentZaznaczony.KodStatusu > 0 && dokumentZaznaczony.KodStatusu < 200)
            {
                textBoxPrzygodujDokumentDoWysylki.Text = iOxDtPkYin;
            }

            //Udostępnia podgląd deklaracji dla wybranego dokumentu, dla którego można ją wyświetlić
            if (DokumentZaznaczony.Podpisano && !dokumentZaznaczony.KodStatusuSukces)
            {
                textBoxPrzygodujDokumentDoWysylki.Text = AHLDuGUgf7;
            }

            // On the success status only the UPO tab is shown. The three buttons keep whatever
            // enabled state they had before.
            if (dokumentZaznaczony.KodStatusu == Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu)
            {
                UpoXmlTabItem.Visibility = Visibility.Visible;
            }
            else
            {
                UpoXmlTabItem.Visibility = Visibility.Hidden;
                // In the other case all three buttons are enabled first, and the checks below may
                // disable some of them again.
                this.btnPrzygodujDokukmentDoWysylki.IsEnabled = true;
                btnUsun.IsEnabled = true;
                btnEksportujDokument.IsEnabled = true;

                if (dokumentZaznaczony.KodStatusu == 102)
                {
                    textBoxPrzygodujDokumentDoWysylki.Text = Ls5DnZp245;
                }

                // This block runs for statuses 300–399 or a received document, but only 301, 302
                // and 303 lock delete and export; for example, 305 leaves them enabled.
                if ((dokumentZaznaczony.KodStatusu > 299 && dokumentZaznaczony.KodStatusu < 400) || dokumentZaznaczony.OdebranoDokument)
                {
                    int stan = dokumentZaznaczony.KodStatusu;

                    if (stan == 301 || stan == 302 || stan == 303)
                    {
                        textBoxPrzygodujDokumentDoWysylki.Text = usSDvr7cdp;
                        btnUsun.IsEnabled = false;
                        btnEksportujDokument.IsEnabled = false;
                    }
                }

                // UzupelnionoUpo is checked before Archiwalny. Only an archived document also
                // disables the prepare-to-send button.
                if (dokumentZaznaczony.UzupelnionoUpo)
                {
                    textBoxPrzygodujDokumentDoWysylki.Text = usSDvr7cdp;
                    btnUsun.IsEnabled = false;
                    btnEksportujDokument.IsEnabled = false;
                }
                else if (dokumentZaznaczony.Archiwalny)
                {
                    textBoxPrzygodujDokumentDoWysylki.Text = usSDvr7cdp;
                    this.btnPrzygodujDokukmentDoWysylki.IsEnabled = false;
                    btnUsun.IsEnabled = false;
                    btnEksportujDokument.IsEnabled = false;
                }
            }

            UpdateArchiveButtons();
        }

        void WybierzStronaPrzegladarki(object sender, SelectionChangedEventArgs e)
        {
            // Pobranie elementu zakładki
            TabItem tabItem = eDeklaracjeTabControl.SelectedItem as TabItem;

            // With no tab selected the help keyword is cleared and nothing else happens.
            if (tabItem == null)
            {
                // nie jest wybrany tabItem
                WpfHelper.WpfHelper.SetHelpKeyword(this, null);
                return;
            }

            if (tabItem.Name == DeklaracjaTabItem.Name)
            {
                // Opening the declaration tab first saves the declaration file. If that fails, the
                // selection is sent back to the document list, which raises this handler again for
                // that tab.
                if (SaveDeclarationFile().Success)
                {
                    UstawTreeView(packageFormsTreeView);
                }
                else
                {
                    eDeklaracjeTabControl.SelectedItem = ListaDokumentowTabItem;
                }
            }
            else if (tabItem.Name == DeklaracjaXmlTabItem.Name)
            {
                ustawDeklaracjeXml();
            }
            else if (tabItem.Name == UpoXmlTabItem.Name)
            {
                ustawUpo();
            }

            // The help keyword follows the tab that is now selected.
            WpfHelper.WpfHelper.SetHelpKeyword(this, WpfHelper.WpfHelper.GetHelpKeyword(tabItem));
        }

        void ustawUpo()
        {
            if (this.dokumentZaznaczony != null)
            {
                try
                {
                    // The path is built from the declarations folder, a subfolder named by the
                    // document Uid, and a file name made of PrefiksUpo, the Uid and a suffix
                    // returned by the string lookup.
                    String xmlUpoFile = Narzedzia.TworzSciezke(ustawieniaEDeklaracje.GetDeclarationsPath(), (String)dokumentZaznaczony.Uid,
                                                                (String)string.Concat(Ustawienia.PrefiksUpo, dokumentZaznaczony.Uid, HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(1432)));

                    // A missing file shows an error message with the path added, instead of
                    // navigating.
                    if (File.Exists(xmlUpoFile))
                    {
                        Uri uri = new Uri(xmlUpoFile);
                        przegladarkaUpoXml.Navigate(uri);
                    }
                    else
                    {
                        WPFMessages.Error.Show(String.Concat(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(2852), xmlUpoFile), this);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from building the path or navigating is shown with its
                    // details, so the tab switch itself does not fail.
                    WPFMessages.Error.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(2880), ExceptionExtension.ErrorInfo(ex), this);
                }
            }
        }

        void ustawDeklaracjeXml()
        {
            if (this.dokumentZaznaczony != null)
            {
                try
                {
                    String xmlDeklaracjaFile = null;

                    // For financial statements the path stays null. File.Exists(null) returns
                    // false, so the missing-file error is shown.
                    if (!DocumentIsFinancialStatement())
                    {
                        xmlDeklaracjaFile = Narzedzia.TworzSciezke(ustawieniaEDeklaracje.GetDeclarationsPath(), (String)dokumentZaznaczony.Uid,
                                                                    (String)string.Concat(Ustawienia.PrefiksXml, dokumentZaznaczony.Uid, HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(1432)));
                    }

                    if (File.Exists(xmlDeklaracjaFile))
                    {
                        Uri uri = new Uri(xmlDeklaracjaFile);
                        przegladarkaDeklaracjaXml.Navigate(uri);
                    }
                    else
                    {
                        WPFMessages.Error.Show(String.Concat(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(2852), xmlDeklaracjaFile), this);
                    }
                }
                catch (Exception ex)
                {
                    WPFMessages.Error.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(2880), ExceptionExtension.ErrorInfo(ex), this);
                }
            }
        }

        void zapiszPlikXmlSprawozdania(FilesManager filesManager)
        {
            // With no files manager there is no statement path to save, so an error is shown and
            // nothing is written.
            if (filesManager == null)
            {
                WPFMessages.Error.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(3048), this);
                return;
            }

            bool zapisano;
            // Saves the statement XML under the API file name. zapisano reports whether a file was
            // actually written.
            StatusOperacji.Status status = SaveSingleFile(filesManager.GetPathToTheFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE),
                                                      ElectronicFinancialStatementApiFileNames.ElectronicFinancialStatementApiXmlFileName, out zapisano);

            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
                return;
            }

            // A successful status with zapisano false ends quietly, with no message.
            if (zapisano)
            {
                WPFMessages.Information.Show(HCIh0Qq1KDH3is9iXO.vyPh0gH6FgDb4NWGEa.pdnSL4pt58(2932), this);
            }
        }
    }
}
