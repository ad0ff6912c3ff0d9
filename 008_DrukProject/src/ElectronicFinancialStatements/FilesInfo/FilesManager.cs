namespace DrukProject.ElectronicFinancialStatements.FilesInfo
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml.Serialization;

    using ExceptionExtensionProject;

    using WzoryDrukowPakowanie;

    using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
    using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
    using DrukProject.ElectronicFinancialStatements.FilesInfo.FilesRelations;
    using DrukProject.ElectronicFinancialStatements.Formulas;
    using DrukProject.ElectronicFinancialStatements.SignaturesInformation;
    using DrukProject.Entities.Package;
    using DrukProject.ExternalAttachments.Entities;
    using DrukProject.Tools;
    using DrukProject.Tools.Entities;
    using ElectronicFinancialStatementsTexts = Texts.ElectronicFinancialStatements;

    #endregion

    /// <summary>
    /// Klasa z metodami pomagającymi w pobieraniu informacji na temat plików wchodzących w skład elektronicznego sprawozdania finansowego
    /// </summary>
    public abstract class FilesManager : INotifyPropertyChanged
    {
        /// <summary>
        /// The collections start empty. They are set through their properties, so their change
        /// handlers are attached from the start.
        /// </summary>
        protected FilesManager()
        {
            AdditionalDocuments = new ObservableCollection<Document>();
            FinancialStatementFiles = new ObservableCollection<FinancialStatementFile>();
            AvailableAdditionalFilesFormats = new List<AvailableFormat>();
            FinancialStatementSignaturesAdditionalInfo = new ObservableCollection<SigningPerson>();
        }

        #region Public Properties

        /// <summary>
        /// Zdarzenie, na które mogą reagować subskrybenci wszelkich zmian w obrębie pracy z plikami ESF.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Zarządca powiązań miedzy plikami ESF, które są obsługiwane przez ESF.2
        /// </summary>
        [XmlIgnore]
        public FileRelationsManager FilesRelationsManager { get; set; }

        /// <summary>
        /// Informacje o załącznikach dodawanych przez użytkownika - metody składociągu
        /// </summary>
        public ObservableCollection<Document> AdditionalDocuments
        {
            get
            {
                return mAdditionalDocuments;
            }

            set
            {
                // The handler is detached from the old collection so a replaced collection no
                // longer forwards its changes here.
                if (mAdditionalDocuments != null)
                {
                    mAdditionalDocuments.CollectionChanged -= OnAdditionalDocumentsCollectionChanged;
                }

                mAdditionalDocuments = value;

                OnPropertyChanged(this, "AdditionalDocuments");

                if (mAdditionalDocuments != null)
                {
                    // Detaching before attaching keeps exactly one subscription when the same
                    // instance is assigned again. Items already in the assigned collection are not
                    // hooked; only items added later get their PropertyChanged forwarded.
                    mAdditionalDocuments.CollectionChanged -= OnAdditionalDocumentsCollectionChanged;
                    mAdditionalDocuments.CollectionChanged += OnAdditionalDocumentsCollectionChanged;
                }
            }
        }

        /// <summary>
        /// Pliki wchodzące w skład elektronicznego sprawozdania finansowego
        /// </summary>
        public ObservableCollection<FinancialStatementFile> FinancialStatementFiles
        {
            get
            {
                return mFinancialStatementFiles;
            }

            set
            {
                if (mFinancialStatementFiles != null)
                {
                    mFinancialStatementFiles.CollectionChanged -= OnFinancialStatementFilesCollectionChanged;
                }

                mFinancialStatementFiles = value;

                OnPropertyChanged(this, "FinancialStatementFiles");

                if (mFinancialStatementFiles != null)
                {
                    // Detach-then-attach leaves a single subscription if the same collection is
                    // set twice; existing items are hooked only when they are later added.
                    mFinancialStatementFiles.CollectionChanged -= OnFinancialStatementFilesCollectionChanged;
                    mFinancialStatementFiles.CollectionChanged += OnFinancialStatementFilesCollectionChanged;
                }
            }
        }

        /// <summary>
        /// Dostępne formaty załączników.
        /// </summary>
        [XmlIgnore]
        public List<AvailableFormat> AvailableAdditionalFilesFormats
        {
            get { return mAvailableAdditionalFilesFormats; }

            protected set
            {
                mAvailableAdditionalFilesFormats = value;
            }
        }

        /// <summary>
        /// Informacje o powiązaniach osób z pakietem ESF - podpisy elektroniczne, obsługa zdarzeń.
        /// </summary>
        public ObservableCollection<SigningPerson> FinancialStatementSignaturesAdditionalInfo
        {
            get
            {
                return mFinancialStatementSignaturesAdditionalInfo;
            }

            set
            {
                mFinancialStatementSignaturesAdditionalInfo = value;
                OnPropertyChanged(this, "FinancialStatementSignaturesAdditionalInfo");

                // Unlike the other collections, the handler is neither removed from the previous
                // collection nor guarded against a second attach, so setting the same instance
                // twice doubles every notification.
                if (mFinancialStatementSignaturesAdditionalInfo != null)
                {
                    mFinancialStatementSignaturesAdditionalInfo.CollectionChanged +=
                        OnFinancialStatementSigningPersonCollectionChanged;
                }
            }
        }

        /// <summary>
        /// Data zatwierdzenia elektronicznego sprawozdania finansowego.
        /// </summary>
        public DateTime? FinancialStatementApprovalDate
        {
            get
            {
                return mFinancialStatementApprovalDate;
            }

            set
            {
                // Notification is raised only on an actual change; Nullable comparison treats two
                // nulls as equal.
                if (mFinancialStatementApprovalDate != value)
                {
                    mFinancialStatementApprovalDate = value;
                    OnPropertyChanged(this, "FinancialStatementApprovalDate");
                }
            }
        }

        /// <summary>
        /// Adres e-mail do odbioru potwierdzeń wysłanego sprawozdania elektronicznego
        /// </summary>
        public string SubjectEmailAddress
        {
            get
            {
                return mSubjectEmailAddress;
            }

            set
            {
                // Ordinal, case-sensitive comparison; a change in letter case alone still counts
                // as a change and raises notification.
                if (string.Compare(mSubjectEmailAddress, value) != 0)
                {
                    mSubjectEmailAddress = value;

                    OnPropertyChanged(this, "SubjectEmailAddress");
                }
            }
        }

        #endregion

        #region Public Methonds

        /// <summary>
        /// Metoda inicjalizacji klasy.
        /// </summary>
        /// <param name="pathToExtractedPackage"></param>
        public void Init(string pathToExtractedPackage)
        {
            // Whitespace-only paths are rejected as well as null and empty.
            if (string.IsNullOrWhiteSpace(pathToExtractedPackage))
            {
                throw new ArgumentOutOfRangeException(
                    "pathToExtractedPackage",
                    ElectronicFinancialStatementsTexts.PathNotSupplied);
            }

            /* Pozyskaj folder indywidualny dla pakietu ESF*/
            mPathToFilesFolder = Path.Combine(pathToExtractedPackage, SubdirectoryFolderPath);

            // Without this the path getters would return a folder that may not exist; all other
            // paths are built from mPathToFilesFolder, so Init must run first.
            if (!Directory.Exists(mPathToFilesFolder))
            {
                /* Utwórz nowy folder indywidualny ESF, jeżeli folder nie istnieje */
                Directory.CreateDirectory(mPathToFilesFolder);
            }
        }

        /// <summary>
        /// Zbuduj ścieżkę do pliku załącznika ESF.
        /// </summary>
        /// <param name="additionalDocument">Dostarczone informacje o pliku załącznika</param>
        /// <returns></returns>
        public string GetPathToTheAdditionalDocument(Document additionalDocument)
        {
            if ((additionalDocument == null) || (additionalDocument.File == null))
            {
                return string.Empty;
            }

            return additionalDocument.File.GeneratePathToTheFile(GetPathToTheAdditionalDocumentsDirectory());
        }

        /// <summary>
        /// Pobierz ścieżkę katalogu załączników ESF
        /// </summary>
        /// <returns></returns>
        public string GetPathToTheAdditionalDocumentsDirectory()
        {
            return Document.GetPathToTheFilesFolder(mPathToFilesFolder);
        }

        /// <summary>
        /// Pobierz ścieżkę katalogu indywidualnego elektronicznego sprawozdania finansowego.
        /// </summary>
        /// <returns></returns>
        public string GetPathToTheFinancialStatementFilesDirectory()
        {
            return mPathToFilesFolder;
        }

        /// <summary>
        /// Pobierz ścieżkę do pliku o danej specyfikacji - metoda poboczna.
        /// </summary>
        /// <param name="fileKind">Jaki plik ma być zwrócony</param>
        /// <returns></returns>
        public string GetPathToTheFinancialStatementFile(
            FileKind fileKind)
        {
            return GetPathToTheFinancialStatementFile(
                GetFinancialStatementFile(fileKind));
        }

        /// <summary>
        /// Pobierz ścieżkę do pliku elektronicznego sprawozdania finansowego - metoda główna.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public string GetPathToTheFinancialStatementFile(
            FinancialStatementFile file)
        {
            if ((file == null) || (file.File == null))
            {
                return string.Empty;
            }

            return file.File.GeneratePathToTheFile(
                GetPathToTheFinancialStatementFilesDirectory());
        }

        /// <summary>
        /// Pobierz parametry pliku elektronicznego sprawozdania finansowego.
        /// </summary>
        /// <param name="fileKind"></param>
        /// <returns></returns>
        public FinancialStatementFile GetFinancialStatementFile(
            FileKind fileKind)
        {
            // Returns the first entry of the kind, or null; each kind is expected to appear at
            // most once because the save methods reuse an existing entry instead of adding
            // another.
            return
                FinancialStatementFiles.FirstOrDefault(
                    x => x.FileKind == fileKind);
        }

        /// <summary>
        /// Zastąp istniejące plik XML wewnątrz pakietu ESF nową zawartością.
        /// </summary>
        /// <param name="existingFile"></param>
        /// <param name="newFilePath"></param>
        /// <returns></returns>
        public StatusOperacji.Status ReplaceGeneralFinancialStatementXmlFile(
            FinancialStatementFile existingFile,
            string newFilePath)
        {
            // The stored file name of the entry is reused so the replacement keeps the name
            // already indexed in the package; existingFile must have a non-null File.
            return SaveFile(
                existingFile.FileKind,
                existingFile.File.StoredFileName,
                newFilePath,
                false);
        }

        /// <summary>
        /// Zapisz nowy plik sprawozdania finansowego (XML) wewnątrz pakietu ESF
        /// </summary>
        /// <param name="xmlContentInfo"></param>
        /// <returns></returns>
        public StatusOperacji.Status SaveNewFinancialStatementAsXmlFile(FinancialStatementXmlContentInfo xmlContentInfo)
        {
            return SaveFile(
                FileKind.FINANCIAL_STATEMENT_XML_FILE,
                WzoryDrukowUstawienia.ElectronicFinancialStatementApiFileNames.ElectronicFinancialStatementApiXmlFileName,
                xmlContentInfo,
                true);
        }

        /// <summary>
        /// Zapisz wskazany plik w katalogu indywidualnym ESF
        /// </summary>
        /// <param name="fileKind">Rodzaj pliku do zapisania w danym miejscu</param>
        /// <param name="fileName">Nazwa pliku ESF - powinna być zgodna z modelem składania wyznaczonym w schemacie</param>
        /// <param name="sourceFilePath">Ścieżka do pliku, który ma być umieszczony w pakiecie ESF</param>
        /// <returns></returns>
        protected StatusOperacji.Status SaveFile(
            FileKind fileKind, string fileName, string sourceFilePath, bool recalculateUnsignedFileHashes)
        {
            StatusOperacji.Status estatus = new StatusOperacji.Status(true);

            bool newFile = false, existingFile = false;

            // Missing source is reported as a failed status rather than an exception, and nothing
            // in the collection changes.
            if (string.IsNullOrWhiteSpace(sourceFilePath) || !System.IO.File.Exists(sourceFilePath))
            {
                estatus.Success = false;
                estatus.Message = ElectronicFinancialStatementsTexts.FinancialStatemetntRelatedFileDoesntExists;

                return estatus;
            }

            FinancialStatementFile fl = GetFinancialStatementFile(fileKind);

            PackageFile pfl;

            /* Nowy plik FL */
            if (fl == null)
            {
                newFile = true;

                fl = new FinancialStatementFile
                {
                    FileKind = fileKind
                };
            }

            pfl = fl.File;

            if (pfl == null)
            {
                /* Brak zaindeksowanych danych o pliku - utwórz nowy obiekt pliku pakietu ESF */
                existingFile = true;

                pfl = new PackageFile(fileName, GetPathToTheFinancialStatementFilesDirectory(), true, false);
            }

            /* Zamień plik w pakiecie ESF */
            estatus = pfl.CopyNewFile(sourceFilePath, GetPathToTheFinancialStatementFilesDirectory());

            /* Jeżeli kopiowanie pliku przebiegło pomyślnie */
            if (!estatus.Success)
            {
                return estatus;
            }

            // dodanie aktualnego pliku do listy skojarzonych obiektów,
            // tylko, gdy pomyślnie został zakończony proces dodania/podmiany pliku
            if (newFile)
            {
                FinancialStatementFiles.Add(fl);
            }

            // The fresh PackageFile is attached only after a successful copy, so a failed copy
            // leaves an entry without a file as it was and the next call will again treat it as
            // having no file.
            if (existingFile)
            {
                fl.File = pfl;
            }

            // Hashes are recomputed for a new entry, for an entry that had no package file yet, or
            // when the caller asks for it. Replacing the file of an existing entry with the flag
            // false keeps its previous FileHashInfo, so the stored hash then describes the old
            // content.
            if ((newFile) || (existingFile) || recalculateUnsignedFileHashes)
            {
                fl.FileHashInfo =
                    new FileHashInfo(
                        GetPathToTheFinancialStatementFile(fl));
            }

            return estatus;
        }

        /// <summary>
        /// Zapisz wskazany plik w katalogu indywidualnym ESF
        /// </summary>
        /// <param name="fileKind">Rodzaj pliku do zapisania w danym miejscu</param>
        /// <param name="fileName">Nazwa pliku ESF - powinna być zgodna z modelem składania wyznaczonym w schemacie</param>
        /// <param name="xmlContentInfo">Treść pliku do zapisania w danym miejscu</param>
        /// <returns></returns>
        protected StatusOperacji.Status SaveFile(
            FileKind fileKind, string fileName, FinancialStatementXmlContentInfo xmlContentInfo, bool recalculateUnsignedFileHashes)
        {
            StatusOperacji.Status estatus = new StatusOperacji.Status(true);

            bool newFile = false, existingFile = false;

            // Empty or whitespace XML is rejected before any entry is created or touched.
            if (xmlContentInfo == null || string.IsNullOrWhiteSpace(xmlContentInfo.StatementObjectAsXml))
            {
                estatus.Success = false;
                estatus.Message = ElectronicFinancialStatementsTexts.EmptyXmlContentToSave;

                return estatus;
            }

            FinancialStatementFile fl = GetFinancialStatementFile(fileKind);

            PackageFile pfl;

            /* Nowy plik FL */
            if (fl == null)
            {
                newFile = true;

                fl = new FinancialStatementFile();
                fl.FileKind = fileKind;
            }

            // This must come before reading fl.File, because building FinancialStatementXmlInfo is
            // expected to create the package file object; only when it does not is one created
            // below.
            fl.FinancialStatementXmlInfo = new FinancialStatementXmlInfo(xmlContentInfo);

            pfl = fl.File; /* FinancialStatementXmlInfo utworzy obiekt pliku */

            if (pfl == null)
            {
                /* tworzymy go samodzielnie */
                existingFile = true;

                pfl = new PackageFile(fileName, GetPathToTheFinancialStatementFilesDirectory(), true, false);
            }

            /* Utwórz plik w pakiecie ESF */
            estatus = pfl.CreateFileFromStringContent(xmlContentInfo.StatementObjectAsXml, GetPathToTheFinancialStatementFilesDirectory());

            /* Jeżeli zapis pliku przebiegł pomyślnie */
            if (!estatus.Success)
            {
                return estatus;
            }

            // dodanie aktualnego pliku do listy skojarzonych obiektów,
            // tylko, gdy pomyślnie został zakończony proces dodania/podmiany pliku
            if (newFile) 
            { 
                FinancialStatementFiles.Add(fl);
            }

            if (existingFile)
            {
                fl.File = pfl;
            }

            // Same rule as the path-based overload: a plain replacement of an existing file keeps
            // its earlier hash unless recalculateUnsignedFileHashes is true.
            if ((newFile) || (existingFile) || recalculateUnsignedFileHashes)
            {
                fl.FileHashInfo =
                    new FileHashInfo(
                        GetPathToTheFinancialStatementFile(fl));
            }

            return estatus;
        }

        /// <summary>
        /// Usuń wszsytkie znaczniki plików ESF.
        /// </summary>
        public void ClearInformationAboutFilesToSaveAndRemove()
        {
            if (AdditionalDocuments != null)
            {
                // Only the changed flags are reset; files and hashes stay as they are. Call this
                // after the package has been written so the next save lists only new changes.
                foreach (Document f in AdditionalDocuments.Where(i => (i.File != null && i.File.FileHasChanged)))
                {
                    f.File.FileHasChanged = false;
                }
            }

            if (FinancialStatementFiles != null)
            {
                foreach (var f in FinancialStatementFiles.Where(i => (i.File != null && i.File.FileHasChanged)))
                {
                    f.File.FileHasChanged = false;
                }
            }
        }

        /// <summary>
        /// Dane z listy plików, które należy zaktualizować w pakiecie przy zapisie zmian.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetFilesToSaveInPackage()
        {
            List<string> pathsToFilesToSaveInPackage =
                new List<string>();

            if (AdditionalDocuments != null)
            {
                // do archiwum pakietu - pliki, które zostały zmienione
                foreach (Document fl in AdditionalDocuments.Where(i => i.File != null && i.File.FileHasChanged))
                {
                    // Attachments resolve under the attachments directory, statement files under
                    // the statement folder; both land in one list.
                    pathsToFilesToSaveInPackage.Add(fl.File.GeneratePathToTheFile(GetPathToTheAdditionalDocumentsDirectory()));
                }
            }

            if (FinancialStatementFiles != null)
            {
                // do archiwum pakietu - pliki, które zostały zmienione
                foreach (FinancialStatementFile fl in FinancialStatementFiles.Where(i => i.File != null && i.File.FileHasChanged))
                {
                    pathsToFilesToSaveInPackage.Add(GetPathToTheFinancialStatementFile(fl));
                }
            }

            return pathsToFilesToSaveInPackage;
        }

        /// <summary>
        /// Dane z listy plików, które należy usunąć z pakietu - pliki fizycznie obecne w pakiecie, które już NIE SĄ powiązane z sprawozdaniem finansowym.
        /// </summary>
        /// <param name="packageFilePath"></param>
        /// <param name="pathToExtractedPackage"></param>
        /// <returns></returns>
        public IEnumerable<string> GetFilesToRemoveFromPackage(
            string packageFilePath, string pathToExtractedPackage)
        {
            List<string> pathsToFilesToRemoveFromPackage =
                new List<string>();

            // Paths are listed from the package archive itself, relative to it, and limited to
            // this statement's subdirectory, so files outside that folder are never offered for
            // removal.
            IEnumerable<string> files =
                    new Pakowanie(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa).GetDirectoryFiles(
                        packageFilePath, SubdirectoryFolderPath);

            if (files != null)
            {
                foreach (string relativePath in files)
                {
                    /* Załancz ścieżkę względną do ścieżki tymczasowej do rozpakowanej zawartości pakietu */
                    string absolutePath = Path.GetFullPath(Path.Combine(pathToExtractedPackage, relativePath));

                    // A file stays only if an indexed statement file or attachment resolves to the
                    // same path; entries with no package file never protect anything.
                    if ((!IsSignedXmlFromPackage(absolutePath))
                        && (!IsAdditionalDocumentFromPackage(absolutePath)))
                    {
                        /* Jeżeli plik nie jest plikiem danych finansowych ESF ani załącznikiem, to jest kandydatem do usunięcia */
                        pathsToFilesToRemoveFromPackage.Add(absolutePath);
                    }
                }
            }

            return pathsToFilesToRemoveFromPackage;
        }

        /// <summary>
        /// Usuń wskazaną informację o pliku wewnątrz pakietu ESF.
        /// </summary>
        /// <param name="fsFileToRemove"></param>
        /// <returns></returns>
        public StatusOperacji.Status RemoveGeneralFinancialStatementFile(FinancialStatementFile fsFileToRemove)
        {
            StatusOperacji.Status estatus = new StatusOperacji.Status(true, ElectronicFinancialStatementsTexts.XmlFileHasBeenRemoved);

            string filePath = GetPathToTheFinancialStatementFile(fsFileToRemove);

            try
            {
                // FilesRelationsManager is dereferenced without a null check, so it must be set
                // before any file is removed.
                if (FilesRelationsManager.IsDefined(fsFileToRemove.FileKind))
                {
                    // usuwanie plików powiązanych z tym plikiem
                    StatusOperacji.Status status = RemoveAllPlikiSlgRelations(fsFileToRemove);

                    if (!status.Success)
                    {
                        return status;
                    }
                }

                if (!string.IsNullOrWhiteSpace(filePath))
                 {
                     if (System.IO.File.Exists(filePath))
                     {
                         // The file is unlocked before deletion because a lock held through
                         // FileLocker would make File.Delete fail.
                         FileLockerProject.FileLocker.Instancja.UnlockFileStream(filePath);
                         System.IO.File.Delete(filePath);
                     }
                 }

                FinancialStatementFiles.Remove(fsFileToRemove);
                // Also reached when the path is empty or the file is missing on disk: the entry is
                // then only dropped from the collection and the status still reports success.
                estatus.Success = true;
            }
            catch (Exception e)
            {
                // On failure the file is locked again for shared reading if it still exists,
                // restoring the state from before the unlock.
                if (!string.IsNullOrWhiteSpace(filePath) && System.IO.File.Exists(filePath))
                {
                    FileLockerProject.FileLocker.Instancja.LockFileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }

                estatus.Message = e.ErrorInfo();
                estatus.Success = false;
            }

            return estatus;
        }

        /// <summary>
        /// Metoda weryfikuje nazwę pliku pod wzgędem 
        /// Formatu i wymogów narzuconych schematami.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public FileNamesValidatorStatus CheckAdditionalDocumentFile(string filePath)
        {
            FileNamesValidatorStatus estatus;

            StatusOperacji.Status status;
            FileInfo fileInfo = null;
            StringBuilder sb;

            estatus = new FileNamesValidatorStatus(new StatusOperacji.Status(true), false);

            sb = new StringBuilder();

            // An empty or whitespace path skips validation and yields a successful status with
            // FileNameAlreadyExist false.
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                fileInfo = new FileInfo(filePath);

                estatus = CheckAdditionalDocumentFileNameFormat(fileInfo, true);

                if (!estatus.Status.Success)
                {
                    sb.Append(estatus.Status.Message);
                }
            }

            if (!string.IsNullOrWhiteSpace(sb.ToString()))
            {
                status = new StatusOperacji.Status(false);

                status.Message = sb.ToString();
                // The failure is rebuilt from the collected message, keeping the
                // FileNameAlreadyExist flag from the validator.
                estatus = new FileNamesValidatorStatus(status, estatus.FileNameAlreadyExist);
            }

            return estatus;
        }

        /// <summary>
        /// Sprawdź czy pliki odpowiadają wymogom wysyłki do kas API
        /// </summary>
        /// <param name="fileInfo">Informacje o pliku do sprawdzenia</param>
        /// <returns></returns>
        public StatusOperacji.Status CheckEncryptedZipFileSize(FileInfo fileInfo)
        {
            StatusOperacji.Status estatus = new StatusOperacji.Status(true);

            // The limit is compared in bits on both sides, so only the MB-to-bytes scaling
            // matters: with a 10 MB limit the bound is 10 * 1024 * 1024 * 8 = 83886080 bits, and a
            // 10485761-byte file (83886088 bits) fails. Multiplying the file length by decimal
            // keeps the left side from overflowing long; the right side is computed in the type of
            // KasApiMaxFileSizeInMB.
            if (((fileInfo.Length * (decimal)8) > ((WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.KasApiMaxFileSizeInMB * 1024 * 1024 * 8))))
            {
                estatus.Success = false;
                estatus.Message = ElectronicFinancialStatementsTexts.KasApiFileSizeIsToBig(WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.KasApiMaxFileSizeInMB);
            }

            return estatus;
        }

        /// <summary>
        /// Sprawdź poprawoność nazwy pliku załącznika ESF - wymogi schematu i formatu nazwy.
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public FileNamesValidatorStatus CheckAdditionalDocumentFileNameFormat(FileInfo fileInfo, bool showQUestionWithProposedName)
        {
            return ElectronicFinancialStatementFileNameValidator.ValidateAdditionalFileName(fileInfo, AvailableAdditionalFilesFormats, WzoryDrukowUstawienia.Ustawienia.AllAvailableAttachmentsFileNamePatterns, this, showQUestionWithProposedName);
        }

        /// <summary>
        /// Sprawdź czy nie istnieje już załącznik o podanej nazwie
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public StatusOperacji.Status CheckAdditionalDocumentUniquenessOfFileName(FileInfo fileInfo)
        {
            StatusOperacji.Status estatus = new StatusOperacji.Status(true);

            // Comparison ignores case, so a name differing only in letter case counts as a
            // duplicate. Every document must have a non-null File here.
            if (AdditionalDocuments.Any(p => string.Compare(p.File.SourceFileName, fileInfo.Name, true) == 0))
            {
                estatus.Success = false;
                estatus.Message = ElectronicFinancialStatementsTexts.AdditionalDocumentFileNameAlreadyExists(fileInfo.Name);
            }

            return estatus;
        }

        /// <summary>
        /// Sprawdź czy nazwa załącznika nie jest nazwą zastrzeżoną
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public StatusOperacji.Status CheckAdditionalDocumentFileNameIfItsNotForbidden(FileInfo fileInfo)
        {
            StatusOperacji.Status estatus = new StatusOperacji.Status(true);

            int i = 0;

            // Every public property of FileNameExceptions is read statically and cast to string,
            // so that type may expose only static string properties; another property type makes
            // the cast throw.
            PropertyInfo[] propertyInfo = typeof(DrukProject.Paths.FileNameExceptions).GetProperties();

            /* Wyluskaj wartości stałych, sprawdź czy nie ma tam nazwy załącznika */
            for (; i < propertyInfo.Length; i++)
            {
                if (
                    (string.Compare(
                        (string)propertyInfo[i].GetValue(null, null),
                        fileInfo.Name,
                        true) == 0))
                {
                    estatus.Success = false;
                    estatus.Message =
                        ElectronicFinancialStatementsTexts.AdditionalDocumentFileNameIsForbidden(fileInfo.Name);

                    break;
                }
            }

            return estatus;
        }

        /// <summary>
        /// Zaktualizuj informację o podpisanym pliku - po jego modyfikacji
        /// </summary>
        /// <param name="financialStatementFile"></param>
        public void UpdateInformationAboutSignedXmlFile(FinancialStatementFile financialStatementFile)
        {
            // Marks the file for saving into the package and stores the hash of the signed content
            // separately from FileHashInfo, which describes the unsigned file.
            financialStatementFile.File.FileHasChanged = true;

            financialStatementFile.SignedFileHashInfo =
                new FileHashInfo(this.GetPathToTheFinancialStatementFile(financialStatementFile));
        }

        #endregion 

        #region Private Methods

        /// <summary>
        /// Sprawdź czy wskazany plik jest jednym z plików elektronicznego sprawozdania finansowego.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool IsSignedXmlFromPackage(string filePath)
        {
            bool result = false;

            if ((FinancialStatementFiles != null) && FinancialStatementFiles.Any())
            {
                result = FinancialStatementFiles
                    .Where(i => i.File != null)
                    .Select(i => GetPathToTheFinancialStatementFile(i))
                    .Any(p => string.Compare(p, filePath, true) == 0);
            }

            return result;
        }

        /// <summary>
        /// Sprawdź czy wskazany plik jest jednym z załączników ESF.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool IsAdditionalDocumentFromPackage(string filePath)
        {
            bool result = false;

            if ((AdditionalDocuments != null) && AdditionalDocuments.Any())
            {
                result = AdditionalDocuments
                    .Where(i => i.File != null)
                    .Select(i => GetPathToTheAdditionalDocument(i))
                    .Any(p => string.Compare(p, filePath, true) == 0);
            }

            return result;
        }

        /// <summary>
        /// Usuń pliki ESF powiązane ze wskazanym plikiem.
        /// </summary>
        /// <param name="fsFile"></param>
        /// <returns></returns>
        private StatusOperacji.Status RemoveAllPlikiSlgRelations(FinancialStatementFile fsFile)
        {
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            IEnumerable<FileKind> relatedFileKinds = FilesRelationsManager.GetRelatedFiles(fsFile.FileKind);

            if ((relatedFileKinds != null) && relatedFileKinds.Any())
            {
                foreach (FileKind relatedFileKind in relatedFileKinds)
                {
                    FinancialStatementFile relatedFile = GetFinancialStatementFile(relatedFileKind);

                    if (relatedFile != null)
                    {
                        // Recursion: each related file removes its own relations in turn. Two
                        // kinds that list each other as related would keep calling back while both
                        // entries are still in the collection, because an entry is removed from
                        // the collection only after its relations.
                        status = RemoveGeneralFinancialStatementFile(relatedFile);

                        if (!status.Success)
                        {
                            // Stops at the first failure; files already removed in this loop stay
                            // removed.
                            break;
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Obłsuż zmianę kolekcji załączników.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void OnAdditionalDocumentsCollectionChanged(object sender, NotifyCollectionChangedEventArgs arg)
        {
            OnPropertyChanged(this, "AdditionalDocuments");

            if (arg.NewItems != null)
            {
                foreach (Document item in arg.NewItems)
                {
                    // Detach before attach so an item moved or re-added is hooked only once.
                    item.PropertyChanged -= OnDocumentPropertyChanged;
                    item.PropertyChanged += OnDocumentPropertyChanged;
                }
            }

            if (arg.OldItems != null)
            {
                foreach (Document item in arg.OldItems)
                {
                    item.PropertyChanged -= OnDocumentPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Obłsuż zmianę w polu infomacji o załączniku.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void OnDocumentPropertyChanged(object sender, PropertyChangedEventArgs arg)
        {
            // The owner property is raised first, then the item's own property with the item as
            // sender, so subscribers see both the list change and which field changed.
            OnPropertyChanged(this, "AdditionalDocuments");
            OnPropertyChanged(sender, arg.PropertyName);
        }

        /// <summary>
        /// Obłsuż zmianę pliku w polu pliku elektronicznego sprawozdania finansowego
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void OnFinancialStatementFilesCollectionChanged(object sender, NotifyCollectionChangedEventArgs arg)
        {
            OnPropertyChanged(this, "FinancialStatementFiles");

            if (arg.NewItems != null)
            {
                foreach (FinancialStatementFile item in arg.NewItems)
                {
                    item.PropertyChanged -= OnFinancialStatemetnFilePropertyChanged;
                    item.PropertyChanged += OnFinancialStatemetnFilePropertyChanged;
                }
            }

            if (arg.OldItems != null)
            {
                foreach (FinancialStatementFile item in arg.OldItems)
                {
                    item.PropertyChanged -= OnFinancialStatemetnFilePropertyChanged;
                }
            }
        }

        /// <summary>
        /// Obłsuż zmianę we właściwościach plików elektronicznego sprawozdania finansowego.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void OnFinancialStatemetnFilePropertyChanged(object sender, PropertyChangedEventArgs arg)
        {
            OnPropertyChanged(this, "FinancialStatementFiles");
            OnPropertyChanged(sender, arg.PropertyName);
        }

        /// <summary>
        /// Obłsuż zmianę kolekcji informacji o osobach podpisujących sprawozdanie finansowe.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void OnFinancialStatementSigningPersonCollectionChanged(object sender, NotifyCollectionChangedEventArgs arg)
        {
            OnPropertyChanged(this, "FinancialStatementSignaturesAdditionalInfo");

            if (arg.NewItems != null)
            {
                foreach (SigningPerson item in arg.NewItems)
                {
                    item.PropertyChanged -= FinancialStatementSigningPersonPropertyChanged;
                    item.PropertyChanged += FinancialStatementSigningPersonPropertyChanged;
                }
            }

            if (arg.OldItems != null)
            {
                foreach (SigningPerson item in arg.OldItems)
                {
                    item.PropertyChanged -= FinancialStatementSigningPersonPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Zmiana we własciwościach informacji o podpisanoych plikach sprawozdania finansowego.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void FinancialStatementSigningPersonPropertyChanged(object sender, PropertyChangedEventArgs arg)
        {
            OnPropertyChanged(this, "FinancialStatementSignaturesAdditionalInfo");
            OnPropertyChanged(sender, arg.PropertyName);
        }

        /// <summary>
        /// Metoda obłsugi zdarzenia zmiany jakiejkolwek właściwości w obrębie tematu pracy pakietu elektronicznego
        /// sprawozdania finansowego.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="name"></param>
        private void OnPropertyChanged(object sender, string name)
        {
            // The delegate is copied to a local so a subscriber removed on another thread between
            // the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler == null)
            {
                return;
            }

            handler.Invoke(sender, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region Private Fields

        #region Pola Właściwości

        /// <summary>
        /// Indywidualna ścieżka do plików danego pakietu ESF.
        /// </summary>
        private string mPathToFilesFolder;

        /// <summary>
        /// Informacje o załącznikach dodawanych przez użytkownika - metody składociągu
        /// </summary>
        private ObservableCollection<Document> mAdditionalDocuments;

        /// <summary>
        /// Pliki wchodzące w skład elektronicznego sprawozdania finansowego
        /// </summary>
        private ObservableCollection<FinancialStatementFile> mFinancialStatementFiles;

        /// <summary>
        /// Dostępne formaty załączników.
        /// </summary>
        private List<AvailableFormat> mAvailableAdditionalFilesFormats;

        /// <summary>
        /// Informacje o powiązaniach osób z pakietem ESF - podpisy elektroniczne, obsługa zdarzeń.
        /// </summary>
        private ObservableCollection<SigningPerson> mFinancialStatementSignaturesAdditionalInfo;

        /// <summary>
        /// Data zatwierdzenia elektronicznego sprawozdania finansowego.
        /// </summary>
        private DateTime? mFinancialStatementApprovalDate;

        /// <summary>
        /// Adres e-mail do odbioru potwierdzeń wysłanego sprawozdania elektronicznego
        /// </summary>
        private string mSubjectEmailAddress;

        #endregion

        #endregion

        /// <summary>
        /// Pobierz ścieżkę podkatalogu dla indywidualnych plików danego sprawozdania ESF
        /// </summary>
        [XmlIgnore]
        public abstract string SubdirectoryFolderPath { get; }

        /// <summary>
        /// Zapisz nowy plik sprawozdania finansowego (XML) oraz metryki wewnątrz pakietu ESF
        /// </summary>
        /// <param name="xmlContentInfo"></param>
        /// <returns></returns>
        public abstract StatusOperacji.Status SaveNewFinancialStatementFileMetricAsXmlFile(FinancialStatementXmlContentInfo xmlContentInfo);

        /// <summary>
        /// Zapisz plik ZIP, który dotyczy danego obiektu (sprawozdania finansowego)
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <returns></returns>
        public abstract StatusOperacji.Status SaveZipFileWithStatementAndMetric(string zipFilePath);

        /// <summary>
        /// Zapisz zaszyfrowany plik ZIP, który dotyczy danego obiektu (sprawozdania finansowego)
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <returns></returns>
        public abstract StatusOperacji.Status SaveEcryptedZipFileWithStatementAndMetric(string zipFilePath);

        /// <summary>
        /// Utwórz i Zapisz plik xml żądania INIT dla potrzeb kas API
        /// </summary>
        /// <param name="xmlContentInfo"></param>
        /// <returns></returns>
        public abstract StatusOperacji.Status SaveInitRequestAsXmlFile(FinancialStatementXmlContentInfo xmlContentInfo);

        /// <summary>
        /// Utwórz i Zapisz plik xml żądania FINISH dla potrzeb kas API
        /// </summary>
        /// <param name="xmlContentInfo"></param>
        /// <returns></returns>
        public abstract StatusOperacji.Status SaveFinishRequestAsXmlFile(FinancialStatementXmlContentInfo xmlContentInfo);

        /// <summary>
        /// Zapisz plik XML w formacie upo
        /// </summary>
        /// <param name="xmlContent"></param>
        /// <returns></returns>
        public abstract StatusOperacji.Status SaveUpoXmlFile(string xmlContent);
    }
}
