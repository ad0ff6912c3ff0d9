/*
 * Previews a declaration XML string in the przegladarkaXml control. On load, it creates a uniquely
 * named folder under Ustawienia.SciezkaTymczasowa, writes the string there as plik.xml, and
 * navigates to that file. On closing, it deletes the folder. The nazwiskoIImie field carries the
 * folder path from the preview step to the closing handler.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows;
using WzoryDrukowPakowanie;
using WzoryDrukowUstawienia;
using WPFMessages;

namespace IxraVo.Okna
{
    /// <summary>
    /// Interaction logic for OknoXmlPreview.xaml
    /// </summary>
    public partial class OknoXmlPreview : Window
    {
        /// <summary>
        /// Holds the preview folder path, not a name; it stays empty if folder creation failed, so
        /// closing deletes nothing.
        /// </summary>
        private string nazwiskoIImie = "";
        private string Deklaracja;

        public OknoXmlPreview(string deklaracja)
        {
            this.Deklaracja = deklaracja;
            InitializeComponent();
        }

        private void UruchomPodglad()
        {
            try
            {
                nazwiskoIImie = SprawdzSciezkeFoldera(Ustawienia.SciezkaTymczasowa);
                if (string.IsNullOrEmpty(nazwiskoIImie))
                {
                    Error.Show("Nie udało się utworzyć folderu na podgląd deklaracji.", this);
                    Close();
                    return;
                }

                string pathXML = Path.Combine(nazwiskoIImie, "plik.xml");
                File.WriteAllText(pathXML, Deklaracja);
                var uri = new Uri(pathXML);

                // The control loads the file through a file URI, so the file must be written
                // before this call.
                przegladarkaXml.Navigate(uri);
            }
            catch (Exception Ex)
            {
                // A failure in writing or navigating shows the message and then closes the window.
                Error.Show("Wystąpił problem na etapie podglądu deklaracji.", Ex.Message, this);
                Close();
            }

        }


        /// <summary>
        /// Tworzy w podanej ścieżce folder o unikalnej nazwie.
        /// Zwraca ścieżkę tego folderu albo pusty ciąg, jeżeli nie udało się go utworzyć.
        /// </summary>
        private string SprawdzSciezkeFoldera(string sciezka)
        {
            // The GUID name keeps separate previews from sharing or deleting each other's folder.
            string sciezkaDokumentow = Path.Combine(sciezka, Guid.NewGuid().ToString());

            try
            {
                Directory.CreateDirectory(sciezkaDokumentow);
            }
            catch
            {
                // An empty string signals failure to UruchomPodglad instead of an exception.
                sciezkaDokumentow = String.Empty;
            }

            return sciezkaDokumentow;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                przegladarkaXml = null;
                // Deletion is recursive and its errors are swallowed, so a locked file does not
                // stop the window from closing.
                if (Directory.Exists(nazwiskoIImie)) 
                    Directory.Delete(nazwiskoIImie, true);
            }
            catch { }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Owner must be set before the window is shown, or this line throws.
            Icon = Owner.Icon;
            UruchomPodglad();
        }
    }
}
