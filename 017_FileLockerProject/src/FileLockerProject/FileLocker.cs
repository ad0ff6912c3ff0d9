using StatusOperacji;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FileLockerProject
{
    /// <summary>
    /// Klasa zawierajaca zbior plikow zablokowanych do uzycia na wylacznosc
    /// </summary>
    public sealed class FileLocker
    {
        /// <summary>
        /// Instancja Singletona
        /// </summary>
        private static volatile FileLocker instancja;
        /// <summary>
        /// Uchwyt synchronizacji
        /// </summary>
        private static object syncRoot = new Object();
        
        /// <summary>
        /// Pobranie lub zaladowanie instancji
        /// </summary>
        public static FileLocker Instancja
        {
            get
            {
                // The first check skips the lock once the instance exists; the second, inside the
                // lock, stops two threads that both saw null from creating two instances.
                if (instancja == null)
                {
                    lock (syncRoot)
                    {
                        if (instancja == null)
                            instancja = new FileLocker();
                    }
                }

                return instancja;
            }
        }

        /// <summary>
        /// lista zablokowanych plikow
        /// </summary>
        private static List<FileStream> lockList;

        /// <summary>
        /// Tworzy nowa instancje FileLockera oraz nowa liste zablokowanych plikow
        /// </summary>
        public FileLocker()
        {
            // lockList is static, so every constructor call replaces the shared list and drops
            // track of streams opened before it; only the Instancja getter keeps one list alive.
            lockList = new List<FileStream>();
        }

        /// <summary>
        /// Kopiuje strumien inputStream do strumienia outputStream. Zwraca czy operacja sie powiodla
        /// </summary>
        /// <param name="input">Strumien wejsciowy</param>
        /// <param name="output">Strumien wyjsciowy</param>
        /// <returns>Status operacji</returns>
        public Status CopyStream(Stream input, Stream output)
        {
            Status status = new Status(true);
            // A null input returns success without touching output; a null output with non-null
            // input throws inside try and ends as a failed status.
            if (input != null)
            {
                try
                {
                    // Copies in 4096-byte blocks; a 10000-byte input takes three reads of 4096,
                    // 4096 and 1808 bytes before Read returns 0.
                    byte[] buffer = new byte[4 * 1024];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                    }
                    // Only output is rewound, so the caller can read the copy from its start;
                    // input is left at its end.
                    output.Position = 0;

                    // Length is compared after the copy, so both streams must support Length or
                    // the catch below turns the failure into a status.
                    if (input.Length != output.Length)
                    {
                        status.Success = false;
                        status.Message = Teksty.Bledy.BladRoznaWielkoscStrumieni;
                    }
                }
                catch (Exception ex)
                {
                    status.Success = false;
                    status.Message = string.Format(Teksty.Bledy.BladKopiowanieStrumieni, ex.ToString());
                }
            }
                

            return status;
        }

        /// <summary>
        /// Zablokuj do uzywania wskazany stream. Uzyskany stream powinien:
        ///     Zostac wywolany metoda UnlockFile tuz przed otrzymaniem wyjatku 
        ///     Zostac wywolany destruktorem 
        ///     Pozostawaæ zablokowany przez maksymalnie niez¿ eden plik
        /// </summary>
        /// <param name="fs">filestream pliku wybranego do zablokowania</param>
        public void LockFileStream(FileStream fs)
        {
            // jesli przekazany FileStream nie bedzie null i ten plik nie jest juz zablokowany przez FileLocker dodaj go
            if (fs != null && !lockList.Contains(fs))
            {
                // Contains compares references, so two separate streams on the same path can both
                // be added.
                lockList.Add(fs);
            }
        }

        /// <summary>
        /// Blokuj do uzywania wskazany plik. Uzyskany stream powinien:
        ///     Zostac wywolany metoda UnlockFile tuz przed otrzymaniem wyjatku
        ///     Zostac wywolany destruktorem 
        ///     Pozostawaæ zablokowany przez maksymalnie niez¿ eden plik
        /// </summary>
        /// <param name="adres">sciezka do pliku wybranego do zablokowania</param>
        /// <param name="fileMode">ustawienie blokady uzyskiwanego FileStream</param>
        /// <param name="fileAccess">ustawienie dostępu uzyskiwanego FileStream</param>
        /// <returns>zablokowany FileStream lub null</returns>
        public FileStream LockFileStream(string adres, FileMode fileMode, FileAccess fileAccess)
        {
            FileStream fs = null;

            // Blank or whitespace-only paths return null without opening anything; a failed open
            // throws out of this method and nothing is added to the list.
            if (adres != null && !string.IsNullOrEmpty(adres.Trim()))
            {
                // Without a FileShare argument the framework default for the given access applies,
                // which for write access denies other writers.
                fs = new FileStream(adres, fileMode, fileAccess);
                LockFileStream(fs);
            }

            return fs;
        }
        

        /// <summary>
        /// Blokuj do uzywania wskazany plik. Uzyskany stream powinien:
        ///     Zostac wywolany metoda UnlockFile tuz przed otrzymaniem wyjatku
        ///     Zostac wywolany destruktorem 
        ///     Pozostawaæ zablokowany przez maksymalnie niez¿ eden plik
        /// </summary>
        /// <param name="adres">sciezka do pliku wybranego do zablokowania</param>
        /// <param name="fileMode">ustawienie blokady uzyskiwanego FileStream</param>
        /// <param name="fileAccess">ustawienie dostępu uzyskiwanego FileStream</param>
        /// <param name="fileShare">ustawienie udostępniania uzyskiwanego FileStream</param>
        /// <returns>zablokowany FileStream lub null</returns>
        public FileStream LockFileStream(string adres, FileMode fileMode, FileAccess fileAccess, FileShare fileShare)
        {
            FileStream fs = null;

            if (adres != null && !string.IsNullOrEmpty(adres.Trim()))
            {
                fs = new FileStream(adres, fileMode, fileAccess, fileShare);
                LockFileStream(fs);
            }

            return fs;
        }

        /// <summary>
        /// zablokuj wszystkie fileStreamy plikow znajdujacych sie w folderze i podfolderach folderu
        /// </summary>
        /// <param name="directoryPath">adres folderu, plikow w ktorych chcesz zablokowac (wraz z podfolderami)</param>
        /// <param name="fileMode">Sposob blokady plikow</param>
        /// <param name="fileAccess">Sposob dostepu do plikow</param>
        public void LockFilesInDirectory(string directoryPath, FileMode fileMode, FileAccess fileAccess)
        {
            Queue<string> dirs = new Queue<string>();
 
            dirs.Enqueue(directoryPath);
            while (dirs.Count > 0)
            {
                directoryPath = dirs.Dequeue();
                // pobranie podfolderow
                try
                {
                    // A folder whose subfolders cannot be listed is still searched for files;
                    // errors are swallowed so the walk continues with the remaining queue.
                    foreach (string str in Directory.GetDirectories(directoryPath))
                    {
                        dirs.Enqueue(str);
                    }
                }
                catch (Exception)
                {
                }

                // Pobranie plikow z danego folderu
                string[] files = null;
                try
                {
                    files = Directory.GetFiles(directoryPath);
                }
                catch (Exception)
                {
                }

                // Zablokowanie znalezionych plikow
                if (files != null)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        // An exception from opening one file is not caught here, so it stops the
                        // whole walk and leaves already opened files in the list.
                        LockFileStream(files[i], fileMode, fileAccess); 
                    }
                }
            }
        }

        /// <summary>
        /// pobiera zablokowany FileStream pliku o wskazanej sciezce. 
        /// </summary>
        /// <param name="adres">sciezka szukanego pliku</param>
        /// <returns>zablokowany FileStream lub null, jesli plik nie jest zablokowany</returns>
        public FileStream GetFileStream(string adres)
        {
            // Matches either the absolute form of the path or the exact string given, since
            // FileStream.Name may hold either; GetFullPath throws on a null or malformed path.
            FileStream fs = lockList.Where(x => x.Name == Path.GetFullPath(adres) || x.Name == adres).FirstOrDefault();

            if (fs != null)
                fs.Position = 0;

            return fs;
        }

        /// <summary>
        /// Odblokuj do uzywania wskazany plik/stream tuz przed odczytaniem go, zapisaniem badz usunieciem
        /// </summary>
        /// <param name="fs">filestream pliku wybranego do odblokowania</param>
        public bool UnlockFileStream(FileStream fs)
        {
            bool stat = false;
            // Jesli przekazano plik
            if (fs != null)
            {
                // Jesli jest zablokowany przez filelockera odblokuj go
                if (lockList.Contains(fs))
                {
                    // Up to 10 attempts one second apart, so a stream that keeps failing to close
                    // can block the caller for about 10 seconds and then returns false with the
                    // stream still listed.
                    for (int i = 0; i < 10; i++)
                    {
                        try
                        {
                            fs.Close();
                            lockList.Remove(fs);
                            stat = true;
                        }
                        catch
                        {
                            System.Threading.Thread.Sleep(1000);
                            continue;
                        }
                        break;
                    }
                    
                }
                else
                {
                    // A stream not held by this locker counts as already unlocked, so the call
                    // reports success without closing it.
                    stat = true;
                }
                
            }
            else
            {
                stat = true;
            }

            return stat;
        }

        /// <summary>
        /// Odblokuj do uzywania wskazany plik/stream tuz przed odczytaniem go, zapisaniem badz usunieciem
        /// </summary>
        /// <param name="adres">sciezka pliku wybranego do odblokowania</param>
        public bool UnlockFileStream(string adres)
        {
            bool status = true;
            if(adres != null && !string.IsNullOrEmpty(adres.Trim()))
                status = this.UnlockFileStream(lockList.Where(x => x.Name == adres || Path.GetFullPath(adres) == x.Name).FirstOrDefault());

            return status;
        }

        /// <summary>
        /// Odblokuj wszystkie pliki znajdujace sie w podanym folderze i podfolderach
        /// </summary>
        /// <param name="sciezka"></param>
        public void UnlockLockedFiles(string sciezka)
        {
            if (sciezka != null && !string.IsNullOrEmpty(sciezka.Trim()))
            {
                DirectoryInfo di = new DirectoryInfo(sciezka);
                // A missing folder is skipped silently; only files currently on disk are checked,
                // so held streams for deleted files stay locked.
                if (Directory.Exists(sciezka))
                {
                    FileInfo[] files = di.GetFiles();
                    
                    foreach (FileInfo file in files)
                    {
                        this.UnlockFileStream(file.FullName);
                    }

                    DirectoryInfo[] dirs = di.GetDirectories();
                    foreach (DirectoryInfo dir in dirs)
                    {
                        UnlockLockedFiles(dir.FullName);
                    }
                }
            }
        }

        /// <summary>
        /// Odblokuj wszystkie pliki zablokowane przez FileLocker
        /// </summary>
        public void UnlockLockedFiles()
        {
            int count = lockList.Count();
            if (count > 0)
            {
                // Walks from the end because each successful unlock removes an entry, which would
                // shift later indexes in a forward loop.
                for (int i = count - 1; i >= 0; i--)
                {
                    this.UnlockFileStream(lockList[i]);
                }
            }
        }
    }
}
