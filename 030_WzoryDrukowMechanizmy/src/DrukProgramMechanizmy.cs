namespace WzoryDrukowMechanizmy
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography.Xml;
    using System.Security.Policy;
    using System.Security.Principal;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Xml;
    using System.Xml.Linq;
    using DrukProject;
    using WzoryDrukowUstawienia;
    using Lang = WzoryDrukowMechanizmy.Teksty;

    /// <summary>
    /// Zawiera zestaw metod używanych podczas drukowania w solucji
    /// </summary>
    public abstract class DrukProgramMechanizmy
    {
        /// <summary>
        /// Sprawdza czy aplikacja została uruchomiona jako Administrator
        /// </summary>
        /// <returns>True gdy Aplikacja uruchomiona jako Administrator</returns>
        public static bool IsUserAdministrator()
        {
            try
            {
                // Under UAC this is true only for an elevated process, since a non-elevated token
                // does not carry the Administrators role.
                return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Zwraca informację czy nazwa identyfikuje obecny w systemie obiekt CultureInfo.
        /// </summary>
        /// <param name="nazwa">Nazwa kulutury do weryfikacji</param>
        /// <returns>True jeżeli istneije obiekt identyfikowany nazwą</returns>
        public static bool SprawdzObecnoscCultureInfo(string nazwa)
        {
            try
            {
                // An unknown name throws CultureNotFoundException, and a null name throws as well.
                // Both cases end as false.
                CultureInfo.GetCultureInfo(nazwa);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Metoda usuwa z łańcucha znaków wszystkie znaki, które nie mogą wystąpić w nazwie pliku.
        /// </summary>
        /// <param name="str">Łańcuch znaków do przetworzenia</param>
        /// <param name="zamienNa">znak zastępczy</param>
        /// <returns>Przetworzony łańcuch znaków</returns>
        public static string RemoveSpecialCharacters(string str, string zamienNa = null)
        {
            if (str == null)
                str = string.Empty;

            StringBuilder sb = new StringBuilder();

            // These are the characters Windows forbids in file names. Control characters and
            // reserved names such as CON are not handled.
            List<char> przeszkadzajace = new List<char>() { '<', '>', ':', '"', '/', '\\', '|', '?', '*' };

            string dzialajacyString = str;
            
            for (int znak = 0; znak < dzialajacyString.Length; znak++)
            {
                char aktualny = dzialajacyString[znak];

                if (przeszkadzajace.Contains(aktualny))
                {
                    if (!string.IsNullOrEmpty(zamienNa))
                        sb.Append(zamienNa);  // Uwaga! Może żczyścić plik o zbyt małej liczbie znaków (np. "cos?" => "cos")
                }
                else
                    sb.Append(aktualny);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Metoda zwraca nazwę wersji formularza druku.
        /// Składa się z ID wzoru (serwis), ID wersji wzoru (serwis), wersji formularza i wersji pliku.
        /// </summary>
        /// <param name="form">Obiekt przowadzący aktualny wzór druku (bez wypełnienia), klasa-pochodna klasy Druk, np. druk_K2</param>
        /// <returns>Nazwa wersji formularza (bez wypełnienia) lub null w przypadku nieprzekazania instancji</returns>
        public static string GetFormVersion(Druk form)
        {
            // Example: IdWzorSerwis 12, IdWzorWersjaSerwis 3, Wersja "a" and WersjaPliku 2 give
            // "12_v3a.2". Wersja follows the version ID with no separator.
            return form == null ? null : string.Format("{0}_v{1}{2}.{3}", form.IdWzorSerwis, form.IdWzorWersjaSerwis, form.Wersja, form.WersjaPliku);
        }

        /// <summary>
        /// Metoda porównuje właściwości dwóch przekazanych obiektów
        /// </summary>
        /// <param name="first">Pierwszy obiekt</param>
        /// <param name="second">Drugi obiekt</param>
        /// <param name="excludeProperty">Tablica nazw właściwości do pominięcia przy porównaniu</param>
        /// <returns>True jeżeli obiekty są tożsame (i porównano co najmniej jedną niepustą właściwość), false w przeciwnym razie</returns>
        public static bool CompareObjects(object first, object second, string[] excludeProperty)
        {
            bool toReturn = false;

            if (first == null || second == null)
                return toReturn;

            PropertyInfo[] props1 = first.GetType().GetProperties();
            List<PropertyInfo> listaWlasciwosci1 = props1.Select(p => p).ToList();

            List<PropertyInfo> listaWlasciwosci2 = second.GetType().GetProperties().Select(p => p).ToList();

            using (var listaWlasciwosciEnumerator = listaWlasciwosci1.GetEnumerator())
            {
                while (listaWlasciwosciEnumerator.MoveNext())
                {
                    PropertyInfo pi = listaWlasciwosciEnumerator.Current;

                    // Array.IndexOf throws when excludeProperty is null, so callers must pass an
                    // empty array to exclude nothing.
                    if (Array.IndexOf(excludeProperty, pi.Name) != -1)
                        continue;

                    // Single throws when the second object has no property of that name. Nothing
                    // here catches it, so objects of types with different property names make this
                    // method throw instead of returning false.
                    var pi2 = listaWlasciwosci2.Where(x => pi.Name == x.Name).Single();

                    object value1 = pi.GetValue(first, null);
                    object value2 = pi2.GetValue(second, null);

                    if (value2 == null)
                    {
                        if (value1 == null)
                            continue;
                        else
                            return false;
                    }
                    else
                    {
                        if (value1 == null)
                            return false;
                    }

                    // This uses Equals on the value, so reference-type properties without an
                    // overridden Equals compare by identity.
                    if (!value2.Equals(value1))
                        return false;

                    // True is only returned after at least one pair of non-null values compared
                    // equal. Two objects whose compared properties are all null give false.
                    toReturn = true;
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Uruchamia wskazany program z przekazanymi argumentami i czeka na jego zakończenie
        /// </summary>
        /// <param name="file">Plik programu wraz ze ścieżką</param>
        /// <param name="command">Argumenty przekazywane do programu</param>
        /// <returns>Status operacji</returns>
        public static StatusOperacji.Status ExecuteCommand(string file, string command)
        {
            StatusOperacji.Status toReturn = new StatusOperacji.Status(true);

            try
            {
                ProcessStartInfo startProcessInfo = new ProcessStartInfo();
                startProcessInfo.FileName = file;
                startProcessInfo.Arguments = command;

                // With UseShellExecute false, file must be an executable path, not a document
                // opened by its associated program.
                startProcessInfo.UseShellExecute = false;
                startProcessInfo.CreateNoWindow = false;

                Process runProcess = new Process();
                runProcess.StartInfo = startProcessInfo;
                runProcess.Start();

                // This blocks the calling thread, including the UI thread, until the program
                // exits. The exit code is not checked, so a program that fails but does start
                // still reports success.
                runProcess.WaitForExit();
            }
            catch (Exception ex)
            {
                toReturn.Success = false;
                toReturn.Message = Lang.Bledy.BladWykonaniaOperacjiGenerowaniaDeklaracji;
                toReturn.Message += Environment.NewLine + "[1] Plik: " + file;
                toReturn.Message += Environment.NewLine + "[2] Argumenty: " + command;
                toReturn.Message += Environment.NewLine + ex.Message;
            }

            return toReturn;
        }

        /// <summary>
        /// Metoda zwraca łańcuch znaków owinięty cudzysłowami
        /// </summary>
        /// <param name="str">Zwykły łańcuch znaków do opakowania</param>
        /// <returns>Łańcuch znaków owinięty cudzysłowami</returns>
        public static string AddQuotes(string str)
        {
            // Null is passed through unchanged. Quotes already inside the string are not escaped.
            return str == null ? str : (string.Format("\"{0}\"", str));
        }

        /// <summary>
        /// Metoda, która zwraca strongname (PublicKeyBlob) pliku assembly
        /// </summary>
        /// <param name="assembly">Obiekt pliku assembly</param>
        /// <param name="strongName">Obiekt StrongName</param>
        /// <returns>Status – czy operacja udała się, czy nie</returns>
        public static StatusOperacji.Status GetStrongName(Assembly assembly, out System.Security.Policy.StrongName strongName)
        {
            StatusOperacji.Status toReturn = new StatusOperacji.Status(true);

            strongName = null;

            try
            {
                if (assembly == null)
                    return toReturn;

                AssemblyName fileNameInfo = assembly.GetName();
                byte[] pKey = fileNameInfo.GetPublicKey();

                // An assembly without a strong name counts as success, with strongName left null.
                // Callers must test strongName rather than Success.
                if ((pKey == null) || (pKey.Length == 0))
                    return toReturn;

                System.Security.Permissions.StrongNamePublicKeyBlob keyBlob = new System.Security.Permissions.StrongNamePublicKeyBlob(pKey);
                strongName = new StrongName(keyBlob, fileNameInfo.Name, fileNameInfo.Version);

                return toReturn;
            }
            catch (Exception ex)
            {
                toReturn.Success = false;
                toReturn.Message = Lang.Bledy.BladPobranieStrongName;
                toReturn.Message += Environment.NewLine + ex.Message;
            }

            return toReturn;
        }

        /// <summary>
        /// Zwraca listę nazw plików, jakie znaleźła we wskazanej katalogu i podkatalogach
        /// </summary>
        /// <param name="path">Ścieżka do pliku</param>
        /// <returns>Tablica z listą plików lub null w przypadku wystąpienia wyjątku lub braku katalogu docelowego</returns>
        public static string[] GetFilesList(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    // A single unreadable subdirectory throws, and the catch then turns the whole
                    // listing into null rather than a partial list.
                    string[] files = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories); // ze wszystkimi podkatalogami

                    return files;
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Zwraca listę nazw katalogów, jakie znaleźła we wskazanym katalogu i podkatalogach
        /// </summary>
        /// <param name="path">Ścieżka do pliku</param>
        /// <returns>Tablica z listą katalogów lub null w przypadku wystąpienia wyjątku lub braku katalogu docelowego</returns>
        public static string[] GetDirectoriesList(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    string[] directories = Directory.GetDirectories(path, "*", SearchOption.AllDirectories); // ze wszystkimi podkatalogami

                    return directories;
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Zwraca sumaryczny rozmiar plików przekazanych na wejściu (w bajtach)
        /// </summary>
        /// <param name="files">Tablica ścieżek do plików</param>
        public static long GetFilesSize(string[] files)
        {
            long toReturn = 0;

            try
            {
                // Null input, or any file that has vanished or cannot be read, throws. The catch
                // then returns 0 for the whole set, so 0 cannot be told apart from an empty list.
                foreach (var file in files)
                {
                    FileInfo info = new FileInfo(file);

                    toReturn += info.Length;
                }

                return toReturn;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Zwraca zapisany w tekstowo rozmiar pliku
        /// </summary>
        /// <param name="bytes">Rozmiar pliku w bajtach</param>
        /// <returns>Rozmiar pliku jako ciąg znaków</returns>
        public static string ConvertFileSizeFromBytes(long bytes)
        {
            string toReturn;

            try
            {
                // Zero and negative sizes give an empty string rather than "0 B".
                if (bytes <= 0)
                {
                    toReturn = string.Empty;
                }
                else
                {
                    string[] prefiksyKolejneDziesiec = { "B", "KB", "MB", "GB", "TB" };

                    double result = (double)bytes;

                    int prefiks = 0;

                    // The loop divides the long, not the double, so each step drops the remainder
                    // before the next division. Only the last step's fraction survives: 1536 gives
                    // "1.5 KB", and 1572864 gives "1.5 MB".
                    while (bytes >= 1024 && prefiks < prefiksyKolejneDziesiec.Length)
                    {
                        result = bytes / 1024d;

                        ++prefiks;

                        bytes = bytes / 1024;
                    }

                    // Prefix never passes 4, because dividing 2^63 by 1024 four times leaves only
                    // 8192. So "TB" is the largest unit reached, and larger values show as many
                    // thousands of TB.
                    toReturn = string.Format("{0:0.##} {1}", result, prefiksyKolejneDziesiec[prefiks]);
                }
            }
            catch
            {
                toReturn = string.Empty;
            }

            return toReturn;
        }

        /// <summary>
        /// Porównuje pliki XML, usuwając wcześniej z podpisanego pliku sam podpis
        /// </summary>
        /// <param name="unsigedFilePath">Ścieżka do oryginalnego pliku (bez podpisu)</param>
        /// <param name="signedFilePath">Ścieżka do podpisanego pliku</param>
        /// <param name="areEqual">True jeżeli pliki są równe</param>
        /// <returns>False w przypadku zwrócenia błędu</returns>
        public static StatusOperacji.Status CompareXmlFiles(string unsigedFilePath, string signedFilePath, out bool areEqual)
        {
            areEqual = false;
            // Read errors here are not caught, so a missing file throws instead of returning a
            // failed status.
            return CompareXmlFiles(File.ReadAllBytes(unsigedFilePath), File.ReadAllBytes(signedFilePath), out areEqual);
        }

        /// <summary>
        /// Porównuje dwa bajty z plików XML, usuwając wcześniej z podpisanego pliku (bajty) sam podpis
        /// </summary>
        /// <param name="unsignedFileBytes">Oryginalny plik bez podpisu</param>
        /// <param name="signedFileBytes">Plik z podpisem</param>
        /// <param name="areEqual">true gdy pliki są takie same</param>
        /// <returns>Status operacji</returns>
        public static StatusOperacji.Status CompareXmlFiles(byte[] unsignedFileBytes, byte[] signedFileBytes, out bool areEqual)
        {
            StatusOperacji.Status toReturn;

            areEqual = false;

            byte[] firstFileCanonicalByte = null;
            byte[] secondFileCanonicalByte = null;
            byte[] unsignedFileBytesWorking = null;

            toReturn = new StatusOperacji.Status(true);

            try
            {
                bool signingExists = false;

                // A signed input with no Signature child fails the whole comparison, rather than
                // returning a success with areEqual false.
                toReturn = RemoveSigningFromFile(signedFileBytes, out unsignedFileBytesWorking, out signingExists);

                if (!toReturn.Success)
                    return toReturn;

                if (signingExists)
                {
                    // Both documents go through the same canonicalization and then get the same
                    // declaration. Equal content therefore yields byte-identical output, which the
                    // checksum comparison needs.
                    toReturn = ConvertXMLToCanonicalForm(unsignedFileBytes, out firstFileCanonicalByte);

                    if (!toReturn.Success)
                        return toReturn;

                    toReturn = ConvertXMLToCanonicalForm(unsignedFileBytesWorking, out secondFileCanonicalByte);

                    if (!toReturn.Success)
                        return toReturn;

                    toReturn = CompareFilesChecksum(firstFileCanonicalByte, secondFileCanonicalByte, out areEqual);
                }
                else
                {
                    // Brak elementu sygnatury w pliku XML
                    toReturn.Success = false;
                    toReturn.Message = "Brak elementu podpisu w pliku XML.";
                }

                return toReturn;
            }
            catch (Exception ex)
            {
                toReturn.Success = false;
                toReturn.Message = Lang.Bledy.BladPorownaniaDokumentow;
                toReturn.Details = ex.Message;
            }

            return toReturn;
        }

        /// <summary>
        /// Metoda porównuje dwa pliki przy użyciu kodu md5
        /// </summary>
        /// <param name="firstFile">Pierwszy plik</param>
        /// <param name="secondFile">Drugi plik</param>
        /// <param name="filesAreTheSame">True gdy pliki są takie same</param>
        /// <returns>Status operacji</returns>
        public static StatusOperacji.Status CompareFilesChecksum(byte[] firstFile, byte[] secondFile, out bool filesAreTheSame)
        {
            // This starts as false, but on the success path it is replaced by the status from
            // GetMD5Checksum.
            StatusOperacji.Status toReturn = new StatusOperacji.Status(false);

            filesAreTheSame = false;

            // A null or empty input is reported as a failure, not as an "unequal" result, so
            // callers must check Success before reading filesAreTheSame.
            if (firstFile == null || firstFile.Length == 0 || secondFile == null || secondFile.Length == 0)
            {
                toReturn.Success = false;
                toReturn.Message = WzoryDrukowMechanizmy.Teksty.Bledy.BladBrakPosrednioUzytychDokumentow;
                return toReturn;
            }

            try
            {
                string firstFileChecksum = string.Empty;

                toReturn = GetMD5Checksum(firstFile, out firstFileChecksum);

                if (!toReturn.Success)
                    return toReturn;

                string secondFileChecksum = string.Empty;

                toReturn = GetMD5Checksum(secondFile, out secondFileChecksum);

                if (!toReturn.Success)
                    return toReturn;

                // The hashes are Base64 strings, so an ordinal-style, case-sensitive compare is
                // required. A case-insensitive compare could treat differing hashes as equal.
                filesAreTheSame = string.Compare(firstFileChecksum, secondFileChecksum) == 0;
            }
            catch (Exception ex)
            {
                toReturn.Success = false;
                toReturn.Message = WzoryDrukowMechanizmy.Teksty.Bledy.BladPorownaniaDokumentow;
                toReturn.Details = ex.Message;
            }

            return toReturn;
        }

        /// <summary>
        /// Konwertuje dokument XML do postaci kanonicznej i opatruje deklaracją
        /// </summary>
        /// <param name="fileBytes">Tablica znaków z zawartością dokumentu</param>
        /// <param name="modifiedFileBytes">Skonwertowany plik</param>
        /// <returns>Status operacji konwersji</returns>
        public static StatusOperacji.Status ConvertXMLToCanonicalForm(byte[] fileBytes, out byte[] modifiedFileBytes)
        {
            StatusOperacji.Status toReturn = new StatusOperacji.Status(true);

            modifiedFileBytes = null;

            try
            {
                using (MemoryStream xmlStream = new MemoryStream(fileBytes))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // With a null resolver, external entities and DTDs are not fetched while
                    // loading.
                    xmlDoc.XmlResolver = null;

                    xmlDoc.Load(xmlStream);

                    XmlDsigC14NTransform canonicalizationMethod = new XmlDsigC14NTransform();

                    canonicalizationMethod.LoadInput(xmlDoc);

                    // The canonical stream replaces the loaded document. A new UTF-8 declaration
                    // is then put in front of the root, so that both compared documents carry an
                    // identical declaration.
                    xmlDoc.Load((MemoryStream)canonicalizationMethod.GetOutput());

                    XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);

                    XmlElement root = xmlDoc.DocumentElement;

                    xmlDoc.InsertBefore(xmldecl, root);

                    using (MemoryStream unsignedFileStream = new MemoryStream())
                    {
                        xmlDoc.Save(unsignedFileStream);

                        modifiedFileBytes = unsignedFileStream.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                toReturn.Success = false;
                toReturn.Message = Lang.Bledy.BladKryptograficznejReprezentacjiDokumentu;
                toReturn.Details = ex.Message;
            }

            return toReturn;
        }

        #region Metody prywatne

        /// <summary>
        /// Pobiera sumę kryptograficzną zbioru bajtów
        /// </summary>
        /// <param name="data">Zbiór bajtów wejściowych</param>
        /// <param name="checksum">Suma zapisana w Base64</param>
        /// <returns>Status operacji</returns>
        private static StatusOperacji.Status GetMD5Checksum(byte[] data, out string checksum)
        {
            StatusOperacji.Status toReturn = new StatusOperacji.Status(true);

            checksum = string.Empty;

            try
            {
                MD5 md5 = MD5.Create();

                try
                {
                    byte[] hashBytes = md5.ComputeHash(data);

                    checksum = Convert.ToBase64String(hashBytes); // MD5 hash-checksum of the file's binary content
                }
                finally
                {
                    md5.Dispose();
                }
            }
            catch (Exception ex)
            {
                toReturn.Success = false;
                toReturn.Message = "Błąd podczas pobierania hashu MD5 z dokumentu.";
                toReturn.Details = ex.Message;
            }

            return toReturn;
        }

        /// <summary>
        /// Usuwa z pliku sygnaturę i zwraca
        /// </summary>
        /// <param name="fileBytes">Bity wejściowe</param>
        /// <param name="modifiedFileBytes">Bity zwracan po operacji</param>
        /// <param name="signingRemoved">True gdy sygnatura (i plik) została znaleziony.</param>
        /// <returns>Status operacji</returns>
        public static StatusOperacji.Status RemoveSigningFromFile(byte[] fileBytes, out byte[] modifiedFileBytes, out bool signingRemoved)
        {
            StatusOperacji.Status toReturn = new StatusOperacji.Status(true);

            modifiedFileBytes = null;
            signingRemoved = false;

            try
            {
                using (MemoryStream signedFile = new MemoryStream(fileBytes))
                {
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    readerSettings.DtdProcessing = DtdProcessing.Parse;
                    // Whitespace is dropped here and the output is saved without formatting, so
                    // indentation differences between the two documents do not count as
                    // differences. The unsigned side gets no such treatment before
                    // canonicalization.
                    readerSettings.IgnoreWhitespace = true;
                    readerSettings.XmlResolver = null;

                    XElement xeSignedFile;

                    using (XmlReader reader = XmlReader.Create(signedFile, readerSettings))
                    {
                        xeSignedFile = XElement.Load(reader);
                    }

                    // Calling Remove on the current node while enumerating Nodes() relies on LINQ
                    // to XML tolerating this. A maintainer should expect that consecutive matching
                    // siblings may not all be removed in one pass.
                    foreach (var xnNode in xeSignedFile.Nodes())
                    {
                        // The check matches direct children of the root only, so a signature
                        // nested deeper is never found. A Signature element matches by its local
                        // name, with or without a namespace prefix of its own.
                        if (xnNode is XElement xeNode && xeNode.Name.LocalName == "Signature")
                        {
                            signingRemoved = true;

                            xnNode.Remove();
                        }
                    }

                    if (signingRemoved)
                    {
                        using (MemoryStream unsignedFileStream = new MemoryStream())
                        {
                            // The result is written with XElement.Save, which adds its own XML
                            // declaration. Both sides are canonicalized again afterwards, so this
                            // declaration does not take part in the comparison.
                            xeSignedFile.Save(unsignedFileStream, SaveOptions.DisableFormatting);

                            modifiedFileBytes = unsignedFileStream.ToArray();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                toReturn.Success = false;
                toReturn.Message = "Błąd podczas usuwania podpisu z dokumentu XML.";
                toReturn.Details = ex.Message;
            }

            return toReturn;
        }

        #endregion

        #region WPF

        /// <summary>
        /// Wczytuje dokument do pliku pdf, wybranego w oknie standardowym
        /// </summary>
        /// <param name="fileExtension">Rozszerzenie obsługiwanych plików</param>
        /// <param name="fileDescription">Opis obsługiwanych plików</param>
        /// <param name="pathToFile">Plik wybrany przez użytkownika lub jako pusty – w przypadku zamknięcia okna bez wyboru lub obsługi</param>
        /// <param name="initialDirectory">Ścieżka która ma być domyślnie otwarta dla okna wyszukiwania pliku</param>
        /// <returns>Status operacji</returns>
        public static StatusOperacji.Status OpenFileDialog(string fileExtension, string fileDescription, out string pathToFile, string initialDirectory = null)
        {
            StatusOperacji.Status toReturn = new StatusOperacji.Status(true);

            pathToFile = string.Empty;

            try
            {
                using (System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    // The filter uses the form "description|*ext|*ext". The extension is expected
                    // to include its leading dot, for example ".pdf" gives "*.pdf".
                    openFileDialog.Filter = String.Concat(fileDescription, "|*", fileExtension, "|*", fileExtension);

                    if (!string.IsNullOrEmpty(initialDirectory))
                        openFileDialog.InitialDirectory = initialDirectory;

                    // Cancelling the dialog is not an error: Success stays true and pathToFile
                    // stays empty.
                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        if (!string.IsNullOrEmpty(openFileDialog.FileName))
                            pathToFile = openFileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                toReturn.Success = false;
                toReturn.Message = Lang.Bledy.OpenFileDialogError;
                toReturn.Details = ex.Message;
            }

            return toReturn;
        }

        /// <summary>
        /// Wyświetla okno dialogowe zapisani licencji jako plik PDF (najczęściej na pulpit)
        /// </summary>
        /// <param name="owner">Okno-rodzic tworzące okno</param>
        public static void LicencjaPdfZapiszJako(Window owner)
        {
            try
            {
                string sourceFile = Ustawienia.NazwaLicencjiWspolnej;

                using (System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog())
                {
                    string filePath = null;

                    sfd.FileName = sourceFile;

                    sfd.Filter = String.Concat(Ustawienia.PlikPdfRozszerzenieOpis, "|*", Ustawienia.PlikPdfRozszerzenie, "|*", Ustawienia.PlikPdfRozszerzenie);

                    if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        if (!string.IsNullOrEmpty(sfd.FileName))
                            filePath = sfd.FileName;

                    if (!string.IsNullOrEmpty(filePath))
                    {
                        // The licence is read from a folder next to the entry assembly's file, not
                        // from the current directory. GetEntryAssembly is null when the code is
                        // hosted by unmanaged code, and that case ends in the catch below.
                        string programDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

                        string sourceStantanrdPath = Path.Combine(programDir, Ustawienia.LicencjaKatalog, sourceFile + Ustawienia.PlikPdfRozszerzenie);

                        // An existing file at the chosen path is overwritten, because the dialog
                        // has already asked the user.
                        File.Copy(sourceStantanrdPath, filePath, true);

                        WPFMessages.Information.Show(Lang.Inne.LicencjaZostalaZapisana, owner);
                    }
                }
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(Lang.Bledy.BladZapisuLicencji, ex.Message, owner);
            }
        }

        /// <summary>
        /// Usuwa strzałkę rozwijania przycisków poza obszarem
        /// </summary>
        /// <param name="toolBar">Kontrola typu ToolBar</param>
        public static void ToolBarRemoveArrow(ToolBar toolBar)
        {
            try
            {
                // ApplyTemplate makes the named template parts available even before the toolbar
                // has been loaded.
                toolBar.ApplyTemplate();

                if (toolBar.Template.FindName("OverflowPanel", toolBar) is FrameworkElement overflowGrid)
                {
                    overflowGrid.Visibility = Visibility.Collapsed;

                    // The main panel's margin is reset only when the overflow panel was found and
                    // collapsed.
                    if (toolBar.Template.FindName("ToolBarPanel", toolBar) is FrameworkElement mainPanelBorder)
                        mainPanelBorder.Margin = new Thickness(0);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Automatycznie zarządza widocznością przycisku pojawiającego się po prawej stronie paska narzędzi (dla nieprzypiętych przycisków)
        /// Dzięki temu napis „Przepełnienie” wyświetla się tylko, gdy występuje takowe przepełnienie.
        /// </summary>
        /// <param name="toolBar">Kontrola typu ToolBar</param>
        public static void ToolBarAutoDisplayOverflowArrow(ToolBar toolBar)
        {
            void UstawBinding()
            {
                // FindName with an empty name and a binding with an empty path leave
                // overflowButton null in practice for the standard template. In that case the
                // method returns without changing anything.
                ButtonBase overflowButton = toolBar.Template.FindName("", toolBar) as ButtonBase;

                if (overflowButton == null)
                    return;

                Binding binding = new Binding("");
                binding.RelativeSource = RelativeSource.Self;
                binding.Converter = new BooleanToVisibilityConverter();

                overflowButton.SetBinding(UIElement.VisibilityProperty, binding);
            }

            void OnToolBarLoaded(object sender, RoutedEventArgs e)
            {
                UstawBinding();

                // The handler unsubscribes itself, so the binding is set at most once per toolbar,
                // even if Loaded fires again.
                toolBar.Loaded -= OnToolBarLoaded;
            }

            // Template parts exist only once the template is applied, so before Loaded the work is
            // deferred to the Loaded event.
            if (toolBar.IsLoaded)
                UstawBinding();
            else
                toolBar.Loaded += OnToolBarLoaded;
        }

        #endregion

        /// <summary>
        /// Zwraca obiekt typu T, na podstawie danych jakie znajdują się w łańcuchrze zapisanym jako format JSON - jeżeli się da, gdy nie się nie uda zwraca null. Wymaga using Newtonsoft.Json;
        /// </summary>
        /// <typeparam name="T">Typ obiektu wyjściowego</typeparam>
        /// <param name="json">Łańcuch znaków zapisany w formacie JSON</param>
        /// <returns>Obiekt typu T lub null</returns>
        public static T ParseJson<T>(string json)
        {
            T toReturn = default(T);

            try
            {
                // A JSON "null" literal, or a null or empty input, gives default(T) just as a
                // parse error does. For value types that default is not null.
                toReturn = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
            }
            catch
            {
                return toReturn;
            }

            return toReturn;
        }

        /// <summary>
        /// Wykrywa, czy certyfikat wykorzystuje algorytm skrótu SHA1.
        /// </summary>
        /// <param name="certificate">Certyfikat do weryfikacji</param>
        /// <returns>True, jeżeli certyfikat wykorzystuje algorytm skrótu SHA1</returns>
        public static bool CertificateIsSha1(X509Certificate2 certificate)
        {
            bool result = false;

            try
            {
                const string sha1ToTest = "SHA1";

                if (certificate != null)
                    if (certificate.SignatureAlgorithm != null)
                        if (!string.IsNullOrWhiteSpace(certificate.SignatureAlgorithm.FriendlyName))
                            result = certificate.SignatureAlgorithm.FriendlyName.StartsWith(sha1ToTest, StringComparison.OrdinalIgnoreCase);
            }
            catch
            { }

            return result;
        }

        /// <summary>
        /// Metoda do wyświetlania informacji o dacie zakończenia licencji na zdefiniowane przez logikę biznesową zasady
        /// </summary>
        /// <param name="daysToLicenseExpireDate">Liczba dni, jakie pozostały do zakończenia licencji</param>
        /// <returns>Tekst kompozytowy z akapitem zapisanym z powinną kolorystyką</returns>
        public static Run EndOfLicenseFormated(int daysToLicenseExpireDate)
        {
            Run toReturn = new Run(Lang.Inne.LicencjaKonczyPrzedZaloguj + " ");

            BrushConverter bc = new BrushConverter();

            if (daysToLicenseExpireDate == 1)
            {
                toReturn.Text += Lang.Inne.Separator2;
            }
            else
            {
                // Every count other than 1 is shown one day smaller: 10 is shown as 9 days and
                // stays black, while 9 is shown as 8 and turns red. The colour test below uses the
                // decremented value.
                daysToLicenseExpireDate--;

                toReturn.Text += String.Format("{0} {1}{2}", Lang.Inne.LicencjaKonczyPrzedZalogujCzasWarunek, daysToLicenseExpireDate, LiczbaDniOdmiana(daysToLicenseExpireDate));
            }

            // Because the decrement has already happened, red applies to a displayed value of 8 or
            // less. The value 1 skips the decrement and is always red.
            toReturn.Foreground = daysToLicenseExpireDate > 8 ? (Brush)bc.ConvertFromString("Black") : (Brush)bc.ConvertFromString("Red");

            return toReturn;
        }

        /// <summary>
        /// Metoda zwraca odpowiednią odmianę wyrazu „dzień” w zależności od liczby dni.
        /// </summary>
        /// <param name="liczbaDni">Liczba dni od obecnej daty do końca licencji</param>
        /// <returns>Dopasowany tekst z uwzględnieniem liczby podawanej jako argument</returns>
        public static string LiczbaDniOdmiana(int liczbaDni)
        {
            string toReturn;

            // Negative counts fall into the singular form here, and so does 1.
            if (liczbaDni == 0 || liczbaDni > 1)
            {
                toReturn = Lang.Inne.Dni;
            }
            else
            {
                toReturn = Lang.Inne.Dzien;
            }

            return toReturn;
        }

        /// <summary>
        /// Pozyskanie tekstu z kolekcji inlines
        /// </summary>
        /// <param name="inlines">Kolekcja elementów tekstowych</param>
        /// <returns>Połączony tekst wszystkich elementów</returns>
        public static string GetTextFromInlines(InlineCollection inlines)
        {
            StringBuilder stb = new StringBuilder();

            foreach (Inline run1 in inlines)
            {
                // TextRange over each inline gives only its text, so formatting is dropped and
                // LineBreak elements may yield line-break characters.
                string s = new TextRange(run1.ContentStart, run1.ContentEnd).Text;
                stb.Append(s);
            }

            return stb.ToString();
        }

        /// <summary>
        /// Kopiuje kolekcję Inlines
        /// </summary>
        /// <param name="source">źródło</param>
        /// <param name="destination">cel</param>
        /// <returns>Status operacji</returns>
        public static StatusOperacji.Status CopyInlinesCollection(TextBlock source, TextBlock destination)
        {
            StatusOperacji.Status toReturn = new StatusOperacji.Status(true);

            try
            {
                // The destination is cleared first, so a failure partway through leaves it partly
                // filled. The failure status carries no message.
                destination.Inlines.Clear();

                System.Collections.IList inlineCol1 = source.Inlines;

                for (int i = 0; i < inlineCol1.Count; i++)
                {
                    // Each inline is copied through XAML serialization, so the destination
                    // receives independent copies rather than the same element instances, which
                    // could have only one parent.
                    string str1 = System.Windows.Markup.XamlWriter.Save(inlineCol1[i]);

                    using (var stream1 = new MemoryStream(Encoding.UTF8.GetBytes(str1)))
                    {
                        destination.Inlines.Add(System.Windows.Markup.XamlReader.Load(stream1) as Inline);
                    }
                }
            }
            catch
            {
                toReturn.Success = false;
            }

            return toReturn;
        }
    }
}
