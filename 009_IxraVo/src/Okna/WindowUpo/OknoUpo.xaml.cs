using System;
using System.IO;
using System.Windows;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Helpers;
using DostawcaDrukowProject.Interfaces;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using DrukProject.Entities.Package;
using IxraVo.Klasy;
using IxraVo.Okna.WindowUpo.Enums;
using KonfiguracjaUzytkownikaProjekt;
using WzoryDrukowUstawienia;

namespace IxraVo.Okna.WindowUpo
{
    /// <summary>
    /// The e-declarations module's UPO window (not in the parts, written from its caller, OknoModulEDeklaracje.ExportAndSigning): the
    /// document's UPO and its comments, which the EDIT_COMMENTS mode lets the user change and save.
    /// </summary>
    public partial class OknoUpo : Window, IDisposable
    {
        private readonly Dokument _dokument;

        public OknoUpo(UstawieniaEDeklaracje ustawieniaEDeklaracje, Dokument dokument, Package package, bool documentIsFinancialStatement,
            IUpoProvider upoProvider, WindowUpoMode mode)
        {
            InitializeComponent();
            _dokument = dokument;
            textBoxUwagi.Text = dokument.Uwagi;
            textBoxUwagi.IsReadOnly = mode != WindowUpoMode.EDIT_COMMENTS;
            buttonZapisz.Visibility = mode == WindowUpoMode.EDIT_COMMENTS ? Visibility.Visible : Visibility.Collapsed;

            // A statement's UPO is kept by the package's files manager, a declaration's beside its XML.
            string upoPath = documentIsFinancialStatement
                ? (dokument.RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_KRS ? (FilesManager)package.KrsFilesManager : package.KasFilesManager)
                    .GetPathToTheFinancialStatementFile(FileKind.UPO_XML_FILE)
                : Narzedzia.TworzSciezke(ustawieniaEDeklaracje.GetDeclarationsPath(), dokument.Uid, string.Concat(Ustawienia.PrefiksUpo, dokument.Uid, Ustawienia.XmlExtension));
            if (File.Exists(upoPath))
            {
                webBrowserUpo.Navigate(new Uri(upoPath));
            }
        }

        private void buttonZapisz_Click(object sender, RoutedEventArgs e)
        {
            _dokument.Uwagi = textBoxUwagi.Text;
            if (DokumentZarzadzanie.DokumentEdycja(_dokument))
            {
                Close();
                return;
            }
            WPFMessages.Error.Show("Nie udało się zapisać uwag.", this);
        }

        public void Dispose()
        {
        }
    }
}
