/*
 * Static helpers for conversions, file work, downloads and error dialogs in a WPF program. Most
 * file methods catch their own exceptions and report the outcome as a bool, a null path or a
 * Status, so callers branch on the return value rather than on exceptions. Errors they do report
 * go through PokazBlad, which shows them over the application's main window. The only shared state
 * is read, not written: paths and links from Ustawienia and the FileLocker singleton, whose open
 * streams the copy helper reuses. The connection-error dialog builds its whole content in code and
 * handles its own hyperlink clicks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Xml;

using FileLockerProject;

using WPFMessages;
using WPFMessages.Entities;

using ExceptionExtensionProject;

using StatusOperacji;

using WzoryDrukowUstawienia;

using Panel = System.Windows.Controls.Panel;
using StackPanel = System.Windows.Controls.StackPanel;
using TextBlock = System.Windows.Controls.TextBlock;
using MessageBox = System.Windows.MessageBox;
using TextWrapping = System.Windows.TextWrapping;
using TextAlignment = System.Windows.TextAlignment;

using WzoryDrukowMechanizmy.Teksty;

namespace IxraVo.Klasy
{
    /// <summary>
    /// Klasa wykorzystywana do wykonywania ogólnych operacji
    /// </summary>
    public class Narzedzia
    {
        #region Metody

        #region public static byte[] GetBytes(string str)

        /// <summary>
        /// Zmienia obiekt string na byte[]
        /// </summary>
        /// <param name="str">Zmienna string</param>
        /// <returns>Obiekt byte[]</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] GetBytes(string str)
        {
            // Each char is a UTF-16 code unit of two bytes, so "AB" gives a 4-byte array; the raw
            // in-memory chars are copied with no encoding step and no byte order mark.
            var bytes = new byte[str.Length * sizeof(char)];
            Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);

            return bytes;
        }

        #endregion

        #region public static decimal StringToDecimal(string tekst)

        /// <summary>
        /// Próbuje konwertować wartość typu string na typ decimal
        /// </summary>
        /// <param name="tekst">Tekst</param>
        /// <returns>Skonwertowana wartość lub -1, jeżeli konwersja się nie powiodła</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static decimal StringToDecimal(string tekst)
        {
            decimal temp;

            // TryParse uses the current culture, so the decimal separator follows the user's
            // settings; null, empty or unparsable text ends in the -1 branch.
            if (decimal.TryParse(tekst, out temp))
                return temp;

            else
                return -1;
        }

        #endregion

        #region public static void ZapiszLog(string identyfikatorPodatkowy, string nrReferencyjny)

        /// <summary>
        /// Dodaje do pliku logu wiersz z informacjami
        /// </summary>
        /// <param name="identyfikatorPodatkowy">Identyfikator podatkowy</param>
        /// <param name="nrReferencyjny">Numer referencyjny</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ZapiszLog(string identyfikatorPodatkowy, string nrReferencyjny)
        {
            // Sprawdz, czy plik istnieje
            // jezeli nie to go utworz
            if (File.Exists(Ustawienia.SciezkPlikLog) == false)
                File.Create(Ustawienia.SciezkPlikLog).Dispose();

            // Each entry is one line: timestamp, tax identifier and reference number, each
            // followed by a semicolon, so lines end with a trailing ";". A failed append is
            // silently ignored and nothing is reported to the caller.
            try
            {
                File.AppendAllText(Ustawienia.SciezkPlikLog,
                                    DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + ";" +
                                    identyfikatorPodatkowy + ";" +
                                    nrReferencyjny + ";" +
                                    Environment.NewLine);
            }
            catch
            {

            }
        }

        #endregion

        #region public static Stream GenerateStreamFromString(string s)

        /// <summary>
        /// Generuje strumień z określonego stringa
        /// </summary>
        /// <param name="s">String</param>
        /// <returns>Wygenerowany strumień</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Stream GenerateStreamFromString(string s)
        {
            // The caller owns the returned stream and must dispose it.
            var stream = new MemoryStream();
            // The writer uses the default UTF-8 encoding and is deliberately not disposed, because
            // disposing it would also close the MemoryStream being returned.
            var writer = new StreamWriter(stream);
            writer.Write(s);
            // Flush pushes the writer's buffered characters into the MemoryStream; without it the
            // stream could still be empty.
            writer.Flush();
            // Rewinding lets the caller read from the first byte instead of from the end of what
            // was written.
            stream.Position = 0;

            return stream;
        }

        #endregion

        #region public static Boolean ZapiszPlikXml(string zawartosc, string sciezka)

        /// <summary>
        /// Zapis pliku xml w zadanej lokalizacji
        /// </summary>
        /// <param name="zawartosc">Zawartosc pliku</param>
        /// <param name="sciezka">Sciezka do pliku</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ZapiszPlikXml(string zawartosc, string sciezka)
        {
            bool status = false;

            try
            {
                var xml = new XmlDocument();
                // Parsing first means malformed content throws here and nothing is written to
                // disk; the error is shown and false is returned.
                xml.LoadXml(zawartosc);
                // Save creates or overwrites the target file.
                xml.Save(sciezka);

                // Success is judged by the file being present after saving, not just by the
                // absence of an exception.
                status = File.Exists(sciezka);
            }
            catch(Exception e)
            {
                PokazBlad("8550", e.ErrorInfo());
            }

            return status;
        }

        #endregion

        #region public static Boolean KopiujPlik(string plikZrodlo, string plikPrzeznaczenie)

        /// <summary>
        /// Kopiuje plik z katalogu źródłowego do katalogu docelowego
        /// </summary>
        /// <param name="plikZrodlo">Katalog źródłowy</param>
        /// <param name="plikPrzeznaczenie">Katalog docelowy</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool KopiujPlik(string plikZrodlo, string plikPrzeznaczenie)
        {
            bool wynik = false;

            try
            {
                // The target's folder is derived from the full target path, so the whole folder
                // chain is created when missing.
                var katalog = Path.GetDirectoryName(plikPrzeznaczenie);

                // Utwórz katalog jeżeli nie istnieje
                if (Directory.Exists(katalog) == false)
                    Directory.CreateDirectory(katalog);

                // Nadpisz plik w miejscu docelowym, jeżeli istnieje
                File.Copy(plikZrodlo, plikPrzeznaczenie, true);

                // True only when the copy left a file at the destination; any exception keeps this
                // false.
                wynik = File.Exists(plikPrzeznaczenie);
            }
            catch (Exception e)
            {
                // The error text is "8551" with the source path appended directly, with no
                // separator.
                PokazBlad("8551" + plikZrodlo, e.ErrorInfo());
            }

            return wynik;
        }

        #endregion

        #region public static Boolean KopiujPlikJakoStream(string plikZrodlo, string plikPrzeznaczenie)

        /// <summary>
        /// Kopiuje plik jako stream z katalogu źródłowego do katalogu docelowego
        /// </summary>
        /// <param name="plikZrodlo">Katalog źródłowy</param>
        /// <param name="plikPrzeznaczenie">Katalog docelowy</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool KopiujPlikJakoStream(string plikZrodlo, string plikPrzeznaczenie)
        {
            bool wynik = false;
            // Declared outside the using block so it can hold either the FileLocker stream or a
            // locally opened one.
            FileStream sourceFile = null;

            //Kopiowanie załącznika do katalogu tymczasowego
            try
            {
                var katalog = Path.GetDirectoryName(plikPrzeznaczenie);

                // Utwórz katalog jeżeli nie istnieje
                if (Directory.Exists(katalog) == false)
                    Directory.CreateDirectory(katalog);

                // File.Create creates or truncates the target before the source is opened, so a
                // previous copy is replaced.
                using (var zapis = File.Create(plikPrzeznaczenie))
                {
                    // Records whether this method opened the source itself, which decides who
                    // closes it afterwards.
                    var otwartyLokalnie = false;

                    // When FileLocker already holds the file open, its stream is reused instead of
                    // opening the file again.
                    sourceFile = FileLocker.Instancja.GetFileStream(plikZrodlo);

                    // Plik nie jest blokowany - otwórz go do odczytu
                    if (sourceFile == null)
                    {
                        // The source is opened read-only only when FileLocker returned no stream.
                        sourceFile = File.OpenRead(plikZrodlo);
                        otwartyLokalnie = true;
                    }

                    if (sourceFile != null)
                    {
                        // CopyTo reads from the stream's current position; FileLocker hands its
                        // stream back at position 0, so the whole file is copied.
                        sourceFile.CopyTo(zapis);

                        // Only a stream opened here is closed; a stream obtained from FileLocker
                        // is left open for FileLocker.
                        if (otwartyLokalnie)
                            sourceFile.Close();
                    }
                }

                // As with KopiujPlik, success is the presence of the target file after copying.
                wynik = File.Exists(plikPrzeznaczenie);
            }
            catch (Exception e)
            {
                // Errors are reported with "8552" plus the source path and leave the result false.
                PokazBlad("8552" + plikZrodlo, e.ErrorInfo());
            }

            return wynik;
        }

        #endregion

        #region public static String TworzSciezke(string katalog, string podkatalog, string plik)

        /// <summary>
        /// Tworzy ścieżkę na podstawie wskazanego katalogu bazowego i podkatalogu
        /// </summary>
        /// <param name="katalog">Katalog bazowy</param>
        /// <param name="podkatalog">Podkatalog</param>
        /// <param name="plik">Plik</param>
        /// <returns>Utworzona ścieżka</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string TworzSciezke(string katalog, string podkatalog, string plik)
        {
            // Stays null when the folder is missing and cannot be created, so callers must check
            // for null.
            string sciezka = null;

            // Combined outside the try block, so invalid arguments throw to the caller instead of
            // being shown as an error. Example: ("C:\Dane", "Wydruki", "a.xml") gives folder
            // C:\Dane\Wydruki.
            var kat = Path.Combine(katalog, podkatalog);

            try
            {
                // Creates the folder only when missing; a creation failure is shown as error
                // "8553" and the method continues.
                if (!Directory.Exists(kat))
                    Directory.CreateDirectory(kat);
            }
            catch (Exception e)
            {
                PokazBlad("8553", e.ErrorInfo());
            }

            // Rechecked after the attempt so the file path is returned only when the folder really
            // exists; in the example the result is C:\Dane\Wydruki\a.xml.
            if (Directory.Exists(kat))
                sciezka = Path.Combine(kat, plik);

            return sciezka;
        }

        #endregion

        #region public static StatusOperacji.Status PobierzPlik(string url, string file)

        /// <summary>
        /// Uruchamia metodę pobierającą plik z sieci
        /// </summary>
        /// <param name="url">Adres plik</param>
        /// <param name="file">Plik</param>
        /// <returns>Status</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Status PobierzPlik(string url, string file)
        {
            // Returned as a new Status whose Success is set explicitly on both paths; no error
            // details are stored in it.
            Status status = new Status();

            // The destination folder is prepared outside the try block, so a bad file path or a
            // failure to create the folder throws to the caller.
            var destDir = new FileInfo(file).Directory.FullName;

            if (!Directory.Exists(destDir))
                Directory.CreateDirectory(destDir);

            //Próbuję pobrać plik
            try
            {
                // DownloadFile blocks until the download finishes and overwrites an existing file;
                // the client is disposed right after.
                using (var webClient = new WebClient())
                    webClient.DownloadFile(url, file);

                //Jeżeli pobieranie udało się przypisuję finalnemu statusowi metody wartość Success
                status.Success = true;
            }
            catch (Exception)
            {
                //Jeżeli pobieranie nie udało się status metody oznaczany jest jako nieudany
                status.Success = false;
            }

            return status;
        }

        #endregion

        /// <summary>
        /// Shows an error over the main window. The file and signing helpers route their messages through here, so
        /// their own work runs where WPF is not loaded too.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PokazBlad(string komunikat, string szczegoly)
        {
            // The main window is the dialog owner, so Application.Current must exist when this
            // runs.
            WPFMessages.Error.Show(komunikat, szczegoly, Application.Current.MainWindow);
        }

        #region public static void ShowEDeclarationsConnectionError(Window owner, string details)

        /// <summary>
        /// Wyświetla informacje zdawkową o nie udanym połączeniu z wyświetleniem także szczegółów
        /// </summary>
        /// <param name="owner">Właściciel</param>
        /// <param name="details">Informacja techniczne o błędzie</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ShowEDeclarationsConnectionError(Window owner, string details)
        {
            // Any exception while building or showing the dialog falls through to the simpler
            // error message at the end of the method.
            try
            {
                // First block: a bold heading run, an empty line and a second line of text.
                var textBlock1 = new TextBlock();
                textBlock1.TextWrapping = TextWrapping.Wrap;
                textBlock1.TextAlignment = TextAlignment.Left;
                var naglowek = new Run("16894");
                naglowek.SetValue(TextElement.FontWeightProperty, FontWeights.Bold);
                textBlock1.Inlines.Add(naglowek);
                textBlock1.Inlines.Add(new LineBreak());
                textBlock1.Inlines.Add(new LineBreak());
                textBlock1.Inlines.Add(new Run("16972"));
                textBlock1.Inlines.Add(new LineBreak());
                // Middle section: two red text blocks stacked vertically, the second indented by
                // 10 units and holding the help link.
                var stackPanel1 = new StackPanel();
                var textBlock2 = new TextBlock();
                textBlock2.TextWrapping = TextWrapping.Wrap;
                textBlock2.TextAlignment = TextAlignment.Left;
                textBlock2.Foreground = System.Windows.Media.Brushes.Red;
                textBlock2.Inlines.Add(new Run("17078"));
                var textBlock3 = new TextBlock();
                textBlock3.TextWrapping = TextWrapping.Wrap;
                textBlock3.TextAlignment = TextAlignment.Left;
                textBlock3.Foreground = System.Windows.Media.Brushes.Red;
                textBlock3.Margin = new Thickness(10, 0, 0, 0);
                textBlock3.Inlines.Add(new Run("17226"));
                // An invalid link in Ustawienia makes the Uri constructor throw, which sends
                // control to the fallback message.
                var hyperlink = new Hyperlink(new Run("17290"))
                    {NavigateUri = new Uri(Ustawienia.LinkPomocTechnicznaDrukiTLS12)};

                // A Hyperlink inside a plain TextBlock does not navigate on its own outside a
                // navigation host, so the click is handled here.
                hyperlink.RequestNavigate += OtworzOdnosnik;
                textBlock3.Inlines.Add(hyperlink);
                stackPanel1.Children.Add(textBlock2);
                stackPanel1.Children.Add(textBlock3);
                // Last block of the main content: three lines of text, with an empty line before
                // the third.
                var textBlock4 = new TextBlock();
                textBlock4.Inlines.Add(new Run("17346"));
                textBlock4.Inlines.Add(new LineBreak());
                textBlock4.Inlines.Add(new Run("17492"));
                textBlock4.Inlines.Add(new LineBreak());
                textBlock4.Inlines.Add(new LineBreak());
                textBlock4.Inlines.Add(new Run("17578"));
                // The heading, the red section and the closing text are stacked in this order as
                // the dialog's main content.
                var stackPanel2 = new StackPanel();
                stackPanel2.Children.Add(textBlock1);
                stackPanel2.Children.Add(stackPanel1);
                stackPanel2.Children.Add(textBlock4);
                TextBlock textBlock5 = null;
                // The details area is created only for non-empty details, so no empty section
                // appears in the dialog.
                if (!string.IsNullOrEmpty(details))
                {
                    textBlock5 = new TextBlock();
                    textBlock5.TextWrapping = TextWrapping.Wrap;
                    textBlock5.TextAlignment = TextAlignment.Left;
                    textBlock5.Inlines.Add(new Run(details));
                }
                // An OK-only dialog owned by the given window, with a fixed title string and the
                // built panel as its content.
                var messageParameters = new MessageParameters();
                messageParameters.OwnerWindow = owner;
                messageParameters.WindowType = WPFMessages.Enums.WindowType.Ok;
                messageParameters.Title = "17778";
                messageParameters.MessageContent = stackPanel2;
                if (textBlock5 != null)
                    messageParameters.MessageDetails = textBlock5;
                // Clears any cursor override such as a wait cursor, so the normal pointer shows
                // while the dialog is open.
                Mouse.OverrideCursor = null;
                var messageWindow = new WPFMessages.Windows.MessageWindow(messageParameters);
                // ShowDialog blocks the caller until the user closes the window.
                messageWindow.ShowDialog();
            }
            catch
            {
                // The fallback uses a fixed connection-error text with the same owner window.
                WPFMessages.Error.Show(WzoryDrukowMechanizmy.Teksty.InternetConnection.BladPolaczenieInternetowe, owner);
            }
        }

        /// <summary>
        /// Handles clicks on the help link by opening its address in a separate process.
        /// </summary>
        private static void OtworzOdnosnik(object sender, RequestNavigateEventArgs e)
        {
            var hyperlink = sender as Hyperlink;
            if (hyperlink != null)
            {
                // The address is read from the clicked link itself, so the handler works for any
                // hyperlink it is attached to.
                var temp = hyperlink.NavigateUri.ToString();
                // Passing the URL string to Process.Start has the shell open it with the system's
                // default handler.
                if (!string.IsNullOrEmpty(temp))
                    Process.Start(temp);
            }

            // Marked handled so WPF does no further processing of the navigation request.
            e.Handled = true;
        }

        #endregion

        #endregion
    }
}
