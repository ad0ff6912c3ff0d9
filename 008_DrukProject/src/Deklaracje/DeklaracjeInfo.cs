/*
 * Describes one declaration entry: its kind (main or attachment), an optional item GUID and the
 * paths to its files inside an extracted form folder. ItemGuid and RodzajDeklaracji raise a change
 * notification only when the value really changes. SaZmiany is a plain flag that is left out of
 * XML and raises no notification. Each file-path getter adds a fixed file name to
 * GetPathToDirectoryWithFiles, so the rule that picks the folder decides where the assembly,
 * schema, class, key and XML files are looked for.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Xml.Serialization;
using ClassExtensionProject;
using DrukProject.Entities.Deklaracje;
using DrukProject.Enums;
using WzoryDrukowUstawienia;

namespace DrukProject.Deklaracje
{
    /// <summary>
    /// Info o obiektach deklaracji
    /// </summary>
    [Serializable]
    public class DeklaracjeInfo : DeklaracjeInfoBase
    {
        private Guid _itemGuid;
        private bool _saZmiany;
        private RodzajDeklaracji _rodzajDeklaracji;

        [XmlIgnore]
        public override bool EditParentFormParameters
        {
            // Parent form parameters can be edited only for attachment declarations, so this
            // changes whenever RodzajDeklaracji changes.
            get { return RodzajDeklaracji == RodzajDeklaracji.ZALACZNIK; }
        }

        [XmlIgnore]
        public override bool EditDescription
        {
            get { return true; }
        }

        public Guid ItemGuid
        {
            get { return _itemGuid; }
            set
            {
                // Returning early on an equal value stops listeners from getting a notification
                // when nothing changed.
                if (_itemGuid == value)
                    return;
                _itemGuid = value;
                NotifyPropertyChanged("ItemGuid");
            }
        }

        [XmlIgnore]
        public override string NazwaPlikuKlasy
        {
            get { return Ustawienia.NazwaPlikuKlasy; }
        }

        [XmlIgnore]
        public override string NamespaceName
        {
            get { return Ustawienia.DeklaracjaNamespace; }
        }

        /// <summary>
        /// Unlike the other settable properties, this flag is not saved to XML and does not notify,
        /// so it lives only as long as the object does.
        /// </summary>
        [XmlIgnore]
        public bool SaZmiany
        {
            get
            {
                return _saZmiany;
            }
            set
            {
                _saZmiany = value;
            }
        }

        public RodzajDeklaracji RodzajDeklaracji
        {
            get { return _rodzajDeklaracji; }
            set
            {
                if (_rodzajDeklaracji == value)
                    return;

                _rodzajDeklaracji = value;
                NotifyPropertyChanged(MembersOf<DeklaracjeInfo>.GetName(x => x.RodzajDeklaracji));
            }
        }

        [XmlIgnore]
        public override string OnlineServiceName
        {
            get { return Ustawienia.NazwaLinkuDeklaracji; }
        }

        [XmlIgnore]
        public override string OnlineServiceAddress
        {
            get { return Ustawienia.LinkDeklaracje; }
        }

        /// <summary>
        /// Text members start as empty strings rather than null, and the field list starts empty,
        /// so callers can use them without null checks.
        /// </summary>
        public DeklaracjeInfo()
        {
            Formula = string.Empty;
            StrongNameKey = string.Empty;
            DataUtworzenia = string.Empty;
            NazwaKlasyDeklaracji = string.Empty;
            Adres = string.Empty;
            ZapisanePolaDeklaracji = new List<PolaDeklaracji>();
            SaZmiany = false;
            ShowWindowToConnectFieldsWithForm = true;
            GenerateFullNamespaceWhenInitializingObjects = false;
        }

        public override string GetPathToDirectoryWithFiles(string pathToExtractedForm)
        {
            var path = System.IO.Path.Combine(pathToExtractedForm, Ustawienia.KatalogDeklaracje);

            // A non-empty GUID takes priority and the kind is ignored, e.g. "C:\x" with a GUID
            // gives "C:\x\<KatalogDeklaracje>\<guid>".
            if (ItemGuid != Guid.Empty)
                return System.IO.Path.Combine(path, ItemGuid.ToString());

            var rodzaj = RodzajDeklaracji;

            // With no GUID, the kind picks the subfolder, and any value other than GLOWNY or
            // ZALACZNIK throws InvalidEnumArgumentException.
            if (rodzaj == RodzajDeklaracji.GLOWNY)
                path = System.IO.Path.Combine(path, Ustawienia.KatalogDeklaracjeGlowny);
            else if (rodzaj == RodzajDeklaracji.ZALACZNIK)
                path = System.IO.Path.Combine(path, Ustawienia.KatalogDeklaracjeZalacznik);
            else
                throw new InvalidEnumArgumentException(string.Format("Podany typ deklaracji: {0} nie istnieje", RodzajDeklaracji));

            return path;
        }

        public override string GetPathToAssembly(string pathToExtractedForm)
        {
            // This and the other path getters share the folder rule, so with no GUID and an
            // unknown kind they throw the same exception.
            return System.IO.Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm), Ustawienia.NazwaAssemblyDeklaracji);
        }

        public override string GetPathToXdsFile(string pathToExtractedForm)
        {
            return System.IO.Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm), Ustawienia.NazwaPlikuSchematu);
        }

        public override string GetPathToCsFile(string pathToExtractedForm)
        {
            return System.IO.Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm), Ustawienia.NazwaPlikuKlasy);
        }

        public override string GetPathToStrongNameKeyFile(string pathToExtractedForm)
        {
            return System.IO.Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm), Ustawienia.NazwaPlikuStrongNameKeyDeklaracji);
        }

        public override string GetPathToXmlFile(string pathToExtractedForm)
        {
            return System.IO.Path.Combine(GetPathToDirectoryWithFiles(pathToExtractedForm), Ustawienia.NazwaPlikuXmlDeklaracji);
        }
    }
}
