/*
 * Lets the user choose a local file database or a server database, and returns the result through
 * KonfiguracjaBazyDanych and DialogResult. The server choice goes through WindowConnectionCreator.
 * Only a successful connection replaces the configuration and flags a restart.
 */
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using System.Windows;

namespace BraneTor.Podmioty.Windows
{
    /// <summary>
    /// Interaction logic for WindowChooseConnectionToDatabase.xaml
    /// </summary>
    public partial class WindowChooseConnectionToDatabase : Window
    {
        public KonfiguracjaBazyDanych KonfiguracjaBazyDanych { get; private set; }

        public bool ApplicationNeedsToBeRestarted { get; private set; }

        public WindowChooseConnectionToDatabase(KonfiguracjaBazyDanych konfiguracjaBazyDanych)
        {
            InitializeComponent();
            KonfiguracjaBazyDanych = konfiguracjaBazyDanych;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.tabControlChooseDatabase.SelectedItem == tabItemLocalDatabase)
            {
                // Changes the object passed to the constructor in place, and
                // ApplicationNeedsToBeRestarted stays false.
                KonfiguracjaBazyDanych.DatabaseType = DatabaseTypes.FILE_DB;
                DialogResult = true;
                this.Close();
            }
            else if (this.tabControlChooseDatabase.SelectedItem == tabItemServerDatabase)
            {
                // A clone is passed so that edits in the connection creator leave the current
                // configuration unchanged if the connection fails. In that case this window stays
                // open for another choice.
                WindowConnectionCreator windowConnectionCreator = new WindowConnectionCreator((KonfiguracjaBazyDanych)KonfiguracjaBazyDanych.Clone());
                windowConnectionCreator.Owner = this;
                windowConnectionCreator.ShowDialog();

                if (windowConnectionCreator.SuccessfullConnection)
                {
                    KonfiguracjaBazyDanych = windowConnectionCreator.KonfiguracjaBazyDanychTemp;
                    ApplicationNeedsToBeRestarted = true;
                    DialogResult = true;
                    this.Close();
                }
            }
        }

        private void ButtonCloseApplication_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and reports false to the
            // caller.
            DialogResult = false;
        }
    }
}
