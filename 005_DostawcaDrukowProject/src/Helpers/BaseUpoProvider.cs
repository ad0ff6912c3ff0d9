/*
 * Fills in and serves confirmation data for one downloaded document package, building on the base
 * document provider. Get and UpoIsAvailable compare a requested schema version with one read from
 * the package's configuration XML, and Get then copies the package file to a caller-chosen path.
 * CheckIfUpoUpdateIsAvailableAsync asks the server info provider about a newer package.
 * SetCommonUpoValues takes one element name and value at a time and routes it to IEdeklaracjeUpo
 * properties by reflection. Every check and the copy first require DocumentIsAvailable to be true.
 */
namespace DostawcaDrukowProject.Helpers
{
    using BazaKontrahentowProject;
    using ClassExtensionProject;
    using DostawcaDrukowProject.Calculations.Interfaces;
    using DostawcaDrukowProject.Enums;
    using DostawcaDrukowProject.Interfaces;
    using DrukProject;
    using DrukProject.Helpers;
    using StatusOperacji;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Xml.Serialization;
    using WzoryDrukowPakowanie;
    using WzoryDrukowUstawienia;

    public class BaseUpoProvider : BaseDocumentProvider, IBaseUpoProvider
    {
        public string SourceDocumentName { get; set; }

        /// <summary>
        /// Get calls the version check on this object rather than on its own UpoIsAvailable, so it
        /// must be assigned before Get runs or Get throws NullReferenceException.
        /// </summary>
        public IUpoProvider UpoProvider { get; set; }

        public BaseUpoProvider(IDocumentServerInfoProvider upoServerInfoProvider, Nordazo.InternetConnection.Interfaces.IFileDownloader formsDownloader, DocumentType documentType)
            : base(upoServerInfoProvider, formsDownloader, documentType, new Texts.UpoProvider.Errors(), null)
        {
        }

        #region destruktory
        /// <summary>
        /// Runs DestroyUpo when the garbage collector finalizes the instance, so this cleanup
        /// happens at an unpredictable time on the finalizer thread.
        /// </summary>
        ~BaseUpoProvider()
        {
            this.DestroyUpo();
        }
        #endregion

        #region sprawdzanie, czy UPO dostępne
        /// <summary>
        /// Returns a failed Status with a message unless the document exists, the version matches
        /// and the copy succeeds; only the copy's exceptions are caught, others propagate.
        /// </summary>
        public StatusOperacji.Status Get(string schemaVersion,
            string upoDestinationFilePath,
            UpoType upoType)
        {
            StatusOperacji.Status Status = new StatusOperacji.Status(false);

            if (this.DocumentIsAvailable())
            {
                // sprawdzamy, czy UPO w danej wersji schematu jest dostępne
                bool upoAvailable = UpoProvider.UpoIsAvailable(schemaVersion, upoType);

                if (!upoAvailable)
                {
                    Status.Success = false;
                    Status.Message = DostawcaDrukowProject.Texts.UpoProvider.Errors.Error_NoUpoFileWithGivenSchemaVersion(schemaVersion);
                }
                else
                {
                    try
                    {
                        // A bare file name gives an empty directory, for which Directory.Exists is
                        // false and CreateDirectory throws ArgumentException, so the catch below
                        // reports it as a failed Status.
                        string destinationDirectory = Path.GetDirectoryName(upoDestinationFilePath);

                        if (!Directory.Exists(destinationDirectory))
                        {
                            Directory.CreateDirectory(destinationDirectory);
                        }

                        // Overwrites any file already at the destination because the last argument
                        // is true.
                        File.Copy(Package.PathToPackageFile, 
                            upoDestinationFilePath,
                            true);

                        Status.Success = true;
                        Status.Message = string.Empty;
                    }
                    catch (Exception exp)
                    {
                        Status.Success = false;
                        Status.Message = exp.Message;
                    }
                }
            }
            else
            {
                Status.Success = false;
                Status.Message = this.TextClass.Error_NoFile;
            }

            return Status;
        }

        /// <summary>
        /// Returns true when the version stored in the package's configuration file matches
        /// schemaVersion, either exactly or after dots are turned into hyphens.
        /// </summary>
        public bool UpoIsAvailable(string schemaVersion, UpoType upoType)
        {
            bool success = false;

            if (this.DocumentIsAvailable())
            {
                string xmlFile = Path.Combine(Package.PathToExtractedPackage,
                    Ustawienia.PackageFormsSubdirectory,
                    PackageForm.SubdirectoryWithFiles,
                    Ustawienia.PlikKonfiguracyjny);

                // For any UpoType other than the two handled below, the name stays null and is
                // passed to the reader as is.
                string propertyName = null;

                if (upoType == UpoType.UPO)
                {
                    // wersja schematu UPO deklaracji
                    propertyName = string.Format("{0}.{1}",
                        typeof(Druk).Name,
                        MembersOf<Druk>.GetName(property => property.UpoSchemaVersion));
                }
                else if (upoType == UpoType.UPO_FINANCIAL_STATEMENT)
                {
                    // wersja schematu UPO sprawozdania finansowego
                    propertyName = string.Format("{0}.{1}",
                        typeof(Druk).Name,
                        MembersOf<Druk>.GetName(property => property.UpoFinancialStatementSchemaVersion));
                }

                string xmlUpoSchemaVersion = SimplePropertyXmlReader.GetPropertyValue(xmlFile,
                    propertyName);

                // string.Compare is culture-sensitive and case-sensitive here, so "1.0" and "1.00"
                // do not match.
                if (string.Compare(schemaVersion, xmlUpoSchemaVersion) == 0)
                {
                    success = true;
                }
                else
                {
                    try
                    {
                        // wersja schematu w pliku deklaracji musi być zgodna z wersją schematu w pliku instrukcji UPO, 
                        // dlatego należy ujednolicić ciągi znaków
                        if (string.Compare(schemaVersion.Replace('.', '-'), xmlUpoSchemaVersion) == 0)
                        {
                            success = true;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            return success;
        }
        #endregion

        #region sprawdzanie, czy jest dostępna nowa wersja UPO
        /// <summary>
        /// Returns false without contacting the server when no document is present.
        /// </summary>
        public async Task<bool> CheckIfUpoUpdateIsAvailableAsync()
        {
            bool result = false;

            if (this.DocumentIsAvailable())
            {
                result = await this.DocumentServerInfoProvider.CheckIfUpoUpdateIsAvailableAsync(Package);
            }

            return result;
        }
        #endregion

        #region ustawianie wartości w UPO
        /// <summary>
        /// Does nothing unless elementName equals targetElementName, so callers can offer every
        /// element to every target. The matching public property of the same name receives the
        /// value converted to its type, for example "7" becomes 7 for an int property. A failed
        /// conversion throws and is not caught.
        /// </summary>
        public void SetUpoValue(string elementName, string targetElementName,
            object value, IEdeklaracjeUpo upo)
        {
            if (elementName == targetElementName)
            {
                if (upo.GetType() != null)
                {
                    PropertyInfo pi = upo.GetType().GetProperty(targetElementName);

                    if (pi != null)
                    {
                        object convertedValue = Convert.ChangeType(value, pi.PropertyType);
                        pi.SetValue(upo, convertedValue, null);
                    }
                }
            }
        }

        /// <summary>
        /// Handles one incoming element per call. Each step compares elementName with a different
        /// name, so at most one of them acts on a given call.
        /// </summary>
        public void SetCommonUpoValues(string elementName, string value,
            NHibernateSessionManager sessionManager, IEdeklaracjeUpo potwierdzenieOdbioru)
        {
            this.SetUpoValue(elementName, "NipPlatnikaAdresata", value, potwierdzenieOdbioru);
            this.SetUpoValue(elementName, "Kraj", value, potwierdzenieOdbioru);
            this.SetUpoValue(elementName, "Wojewodztwo", value, potwierdzenieOdbioru);

            if (elementName == "DataWplywu")
            {
                // Keeps both the raw text and the parsed date. Convert.ToDateTime uses the current
                // culture and throws FormatException on unparseable text.
                potwierdzenieOdbioru.DataWplynieciaTekst = (string)value;
                potwierdzenieOdbioru.DataWplyniecia = Convert.ToDateTime((string)value);
            }

            this.SetUpoValue(elementName, "Powiat", value, potwierdzenieOdbioru);

            if (elementName == "KodUS")
            {
                // The code is stored even when the name lookup below is skipped or finds nothing.
                potwierdzenieOdbioru.KodUrzedu = value;

                if (value != null && sessionManager != null)
                {
                    // The session is opened only for this lookup and disposed when the using block
                    // ends.
                    using(NHibernate.ISession session = sessionManager.GetSession())
                    {
                        string nazwaUrzedu = string.Empty;
                        BazaKontrahentowProject.Entities.DictionaryValue urzadSkarbowy = BazaKontrahentowProject.Entities.DictionaryValue.GetDictionaryValue(session, 
                            value, 4);

                        if (urzadSkarbowy != null)
                        {
                            nazwaUrzedu = urzadSkarbowy.Value;

                            // If no dictionary entry or name is found, NazwaUrzeduSkarbowego keeps
                            // whatever value it already had.
                            if (nazwaUrzedu != null)
                            {
                                potwierdzenieOdbioru.NazwaUrzeduSkarbowego = nazwaUrzedu;
                            }
                        }
                    }
                }
            }

            this.SetUpoValue(elementName, "Gmina", value, potwierdzenieOdbioru);
            this.SetUpoValue(elementName, "Miejscowosc", value, potwierdzenieOdbioru);
            this.SetUpoValue(elementName, "KodPocztowy", value, potwierdzenieOdbioru);
            this.SetUpoValue(elementName, "Poczta", value, potwierdzenieOdbioru);
            this.SetUpoValue(elementName, "IdentyfikatorPodatkowy", value, potwierdzenieOdbioru);
            this.SetUpoValue(elementName, "KodJednostki", value, potwierdzenieOdbioru);
            this.SetUpoValue(elementName, "OrganNadrzedny", value, potwierdzenieOdbioru);
            this.SetUpoValue(elementName, "NrEwidencyjny", value, potwierdzenieOdbioru);
            this.SetUpoValue(elementName, "UzyskaneDeklaracje", value, potwierdzenieOdbioru);
        }
        #endregion
    }
}
