/*
 * Builds authorization data for a declaration XML or signs it with a certificate, then marks the
 * Dokument as signed. On the authorization-data path, GenerujPlikPodpisuDaneAutoryzujace writes a
 * DaneAutoryzujace XML file from the document's first taxpayer and the tax amount. The document's
 * TypPodpisu then chooses how that file joins the declaration: its root element is imported as is,
 * or for JPK it is AES-encrypted and embedded as base64. The certificate path picks a signer by
 * whether the certificate is SHA-1. Both paths refuse a document already flagged Podpisano; only
 * the authorization-data path calls DokumentZarzadzanie.DokumentEdycja.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Xml;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Helpers;
using CSigner;
using DrukProject;
using IxraVo.JPK.Classes;
using ExceptionExtensionProject;
using WPFMessages;
using WzoryDrukowMechanizmy;
using WzoryDrukowUstawienia;

namespace IxraVo.Klasy
{
    public class Podpis
    {
        /// <summary>
        /// Fills a DaneAutoryzujace object from the document's first-taxpayer fields and saves it
        /// to plikXmlPodpisany; the result is true only if that file exists afterwards.
        /// </summary>
        public bool GenerujPlikPodpisuDaneAutoryzujace(Dokument dokument, decimal kwotaPodatku, 
                                                        string plikXmlPodpisany, string dataUrodzenia)
        {
            var d = false;

            var c = new DaneAutoryzujace();

            // The identifier's length alone decides its kind: a length equal to
            // Ustawienia.DlugoscNip is sent as NIP, and any other length, including an empty
            // string, is sent as PESEL. A null identifier throws here.
            if(dokument.IdentyfikatorPodatnika1.Length == Ustawienia.DlugoscNip)
            {
                c.ItemElementName = ItemChoiceType.NIP;
                c.Item = dokument.IdentyfikatorPodatnika1;
            }
            else
            {
                c.ItemElementName = ItemChoiceType.PESEL;
                c.Item = dokument.IdentyfikatorPodatnika1;
            }

            c.ImiePierwsze = dokument.ImiePierwsze1;
            c.Nazwisko = dokument.Nazwisko1;
            c.DataUrodzenia = Druk.DataParsuj(dataUrodzenia);
            c.Kwota = kwotaPodatku;

            c.SaveToFile(plikXmlPodpisany);

            // SaveToFile's outcome is not checked directly; the presence of the file on disk is
            // the only success test.
            if (!File.Exists(plikXmlPodpisany)) return false;

            d = true;

            return d;
        }

        /// <summary>
        /// Tworzenie pliku XML wywołuje i łączy plik deklaracji, plik daneAutroryzujace.xml oraz plik z podpisem cyfrowym
        /// </summary>
        /// <param name="plikDeklaracji"></param>
        /// <param name="plikPodpisu"></param>
        /// <param name="plikDeklaracjiPodpisanej"></param>
        /// <returns></returns>
        public bool TworzPodpisDaneAutoryzujace(string plikDeklaracji, string plikPodpisu, string plikDeklaracjiPodpisanej)
        {
            string komunikat = "";
            bool poprawnyWczytaniePlikPodpisu = File.Exists(plikPodpisu);
            bool poprawnyWczytaniePlikDeklaracji = File.Exists(plikDeklaracji);
            // The single & evaluates both checks, so the message can name both missing files
            // before the error is shown.
            if (!(poprawnyWczytaniePlikPodpisu & poprawnyWczytaniePlikDeklaracji))
            {
                if (!poprawnyWczytaniePlikPodpisu)
                    komunikat += plikPodpisu + "\n" + "Plik nie istnieje";

                if (!poprawnyWczytaniePlikDeklaracji)
                    komunikat += plikDeklaracji + "\n" + "Nie znaleziono pliku deklaracji";

                Narzedzia.PokazBlad(komunikat, string.Empty);
                return false;
            }


            // With XmlResolver set to null, external DTDs and entities referenced by the file are
            // not fetched while it loads.
            var daneAutoryzujaceXmlReader = new XmlTextReader(plikPodpisu) { XmlResolver = null };
            var daneAutoryzujaceXmlDocument = new XmlDocument();
            daneAutoryzujaceXmlDocument.Load(daneAutoryzujaceXmlReader);
            daneAutoryzujaceXmlReader.Close();

            XmlDocument documentDekaracji = new XmlDocument { XmlResolver = null };
            documentDekaracji.Load(plikDeklaracji);

            // The indexer returns the first child element named exactly Deklaracja, normally the
            // root; if it is missing, this is null and AppendChild throws.
            var deklaracjaSectionTarget = documentDekaracji["Deklaracja"];
            var daneAutoryzujaceXmlElementSource = daneAutoryzujaceXmlDocument.DocumentElement;
            // The source element belongs to another XmlDocument, so a deep copy owned by
            // documentDekaracji is needed before it can be appended.
            var xmlElementDaneAutoryzujaceTargetNode = documentDekaracji.ImportNode(daneAutoryzujaceXmlElementSource, true);
            deklaracjaSectionTarget.AppendChild(xmlElementDaneAutoryzujaceTargetNode);

            // Encoding.UTF8 writes a byte-order mark, and an existing output file is overwritten.
            var plikDeklaracjiPodpisanejWriter = new XmlTextWriter(plikDeklaracjiPodpisanej, System.Text.Encoding.UTF8)
                                                 {
                                                     Formatting = Formatting.Indented
                                                 };

            documentDekaracji.WriteTo(plikDeklaracjiPodpisanejWriter);
            plikDeklaracjiPodpisanejWriter.Close();

            return true;
        }

        /// <summary>
        /// Same checks and loading as TworzPodpisDaneAutoryzujace, but the authorization XML is not
        /// inserted as markup. Its raw file bytes are encrypted and carried as text in a
        /// DaneAutoryzacji element.
        /// </summary>
        public bool TworzPodpisDaneAutoryzujaceJpk(string plikDeklaracji, string plikPodpisu, string plikDeklaracjiPodpisanej, Encryption encryption)
        {
            string komunikat = "";
            bool poprawnyWczytaniePlikPodpisu = File.Exists(plikPodpisu);
            bool poprawnyWczytaniePlikDeklaracji = File.Exists(plikDeklaracji);
            if (!(poprawnyWczytaniePlikPodpisu & poprawnyWczytaniePlikDeklaracji))
            {
                if (!poprawnyWczytaniePlikPodpisu)
                    komunikat += plikPodpisu + "\n" + "Plik nie istnieje";

                if (!poprawnyWczytaniePlikDeklaracji)
                    komunikat += plikDeklaracji + "\n" + "Nie znaleziono pliku deklaracji";

                Error.Show(komunikat, Application.Current.MainWindow);
                return false;
            }

            var daneAutoryzujaceXmlReader = new XmlTextReader(plikPodpisu) { XmlResolver = null };
            var daneAutoryzujaceXmlDocument = new XmlDocument();
            daneAutoryzujaceXmlDocument.Load(daneAutoryzujaceXmlReader);
            daneAutoryzujaceXmlReader.Close();

            XmlDocument documentDekaracji = new XmlDocument { XmlResolver = null };
            documentDekaracji.Load(plikDeklaracji);

            // Creating the element in the root's namespace stops it from being written with an
            // empty xmlns, which would take it out of the declaration's namespace.
            XmlNode xmlNodeDaneAutoryzujace = documentDekaracji.CreateNode(XmlNodeType.Element, "DaneAutoryzacji", documentDekaracji.DocumentElement.NamespaceURI);
            // Encrypts the file bytes as read from disk, not the parsed document, and
            // base64-encodes the ciphertext so it can be stored as element text.
            xmlNodeDaneAutoryzujace.InnerText = Convert.ToBase64String(encryption.EncryptAes(File.ReadAllBytes(plikPodpisu)));
            documentDekaracji["Deklaracja"].AppendChild(xmlNodeDaneAutoryzujace);

            XmlTextWriter plikDeklaracjiPodpisanejWriter = new XmlTextWriter(plikDeklaracjiPodpisanej, System.Text.Encoding.UTF8)
            {
                Formatting = Formatting.Indented
            };

            documentDekaracji.WriteTo(plikDeklaracjiPodpisanejWriter);
            plikDeklaracjiPodpisanejWriter.Close();

            return true;
        }

        /// <summary>
        /// Tworzenie podpisu danymi autoryzującymi na podstawie NIP, kwoty zobowiązania, nazwiska i imion
        /// </summary>
        /// <param name="dokument"></param>
        /// <param name="signCode"></param>
        /// <param name="kwotaPodatku"></param>
        /// <param name="plikXml"></param>
        /// <param name="plikXmlDaneAutoryzujace"></param>
        /// <param name="plikXmlPodpisany"></param>
        /// <param name="dataUrodzenia"></param>
        /// <param name="signType"></param>
        /// <returns></returns>
        public bool PodpiszDeklaracjeDanymiAutoryzujacymi(Dokument dokument, string signCode, decimal kwotaPodatku, string plikXml,
                                        string plikXmlDaneAutoryzujace, string plikXmlPodpisany, string dataUrodzenia, SignType signType, Encryption jpkEncryption)
        {
            // An already-signed document is rejected silently, unlike the certificate path, which
            // shows a message.
            if (dokument.Podpisano)
                return false;

            bool utworzonoPlikDaneAutoryzujace = false;

            // The authorization file must exist before either merge method runs, because both read
            // it from plikXmlDaneAutoryzujace.
            if (GenerujPlikPodpisuDaneAutoryzujace(dokument, kwotaPodatku, plikXmlDaneAutoryzujace, dataUrodzenia) == false) 
            { 
                Error.Show("Nie mogę utworzyć pliku z danymi autoryzującymi!", Application.Current.MainWindow);
                return false; 
            }
    

            // The merge is chosen from the type already stored on the document, not from the
            // signType argument. If neither value matches, the flag stays false and the error
            // below is shown.
            if (dokument.TypPodpisu == (int)SignType.PODPIS_DANE_AUTORYZUJACE)
            {
                utworzonoPlikDaneAutoryzujace = TworzPodpisDaneAutoryzujace(plikXml, plikXmlDaneAutoryzujace, plikXmlPodpisany);
            }
            else if (dokument.TypPodpisu == (int)SignType.PODPIS_DANE_AUTORYZUJACE_JPK)
            {
                utworzonoPlikDaneAutoryzujace = TworzPodpisDaneAutoryzujaceJpk(plikXml, plikXmlDaneAutoryzujace, plikXmlPodpisany, jpkEncryption);
            }

            if (utworzonoPlikDaneAutoryzujace == false)
            {
                Error.Show("Nie mogę utworzyć pliku XML! Nie można dopisać podpisu do deklaracji.", Application.Current.MainWindow);
                return false;
            }

            // signType overwrites the stored type only after the merge succeeded, so a failure
            // leaves the document's previous type and flags untouched.
            dokument.TypPodpisu = (int)signType;

            dokument.KodPodpisu = signCode;
            // The status field receives the same sign code as KodPodpisu.
            dokument.StatusPrzetworzenia = signCode;
            dokument.Podpisano = true;
            // Persists the signed flags; this step runs only once the signed declaration file has
            // been written.
            DokumentZarzadzanie.DokumentEdycja(dokument);
            return true;
        }

        /// <summary>
        /// Signs plikXml into plikXmlPodpisany with the certificate's private key and updates the
        /// document's flags in memory only. Exceptions are caught and reported, and false is
        /// returned.
        /// </summary>
        public bool PodpiszDeklaracjaKluczemPrywatnym(Dokument dokument, X509Certificate2 certyfikat,
                                                string plikXml, string plikXmlPodpisany)
        {
            if (dokument.Podpisano)
            {
                Information.Show("Dokument został utworzony w innej wersji programu! Tworzenie podpisu niemożliwe.", Application.Current.MainWindow);
                return false;
            }

            bool logOut = false;
            
            try
            {
                bool valid = false;

                // SHA-1 certificates go to SignerSha1 and all others to CS_Sign; each signer's
                // Valid property is the sole success indicator.
                if (DrukProgramMechanizmy.CertificateIsSha1(certyfikat))
                    valid = new SignerSha1(plikXml, plikXmlPodpisany, certyfikat).Valid;
                else
                    valid = new CS_Sign(plikXml, plikXmlPodpisany, certyfikat).Valid;

                // An invalid signature returns false with no message and leaves the document
                // unchanged.
                if (!valid) return false;

                dokument.Podpisano = true;

                // The sign code embeds the certificate's Subject distinguished name, for example
                // "Właściciel = CN=…, C=PL".
                string txt_kod_podpisu = "Właściciel = " + certyfikat.Subject;

                dokument.KodPodpisu = txt_kod_podpisu;

                dokument.StatusPrzetworzenia = txt_kod_podpisu;
                           
                logOut = true;
            }
            catch (Exception exLoadPom)
            {
                // ErrorInfo formats the exception for the dialog; the method then reports failure
                // through its return value.
                Error.Show("Podpisanie pliku XML", exLoadPom.ErrorInfo(), Application.Current.MainWindow);

                logOut = false;
            }

            return logOut;
        }
    }
}
