/*
 * Holds one recently opened document entry in a form XmlSerializer can save and load. The path,
 * names, open date, cloud info and main-document list are stored. Properties marked XmlIgnore are
 * computed from those and are not saved: the menu label, the name separator and whether there are
 * multiple main documents.
 */
using BraneTorCloudStorage.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BraneTor.OstatnioOtwarte
{
    public class OstatnioOtwartyDruk
    {
        /// <summary>
        /// Ścieżka do pliku otwartego dokumentu
        /// </summary>
        public string Sciezka { get; set; }
        public PackageCloudInfo PackageCloudInfo { get; set; }
        [XmlIgnore]
        public string SciezkaDoMenu
        {
            // Strips the directory and extension, e.g. "C:\a\b.xml" gives "b"; a null path gives
            // null.
            get { return Path.GetFileNameWithoutExtension(Sciezka); }
        }

        [XmlIgnore]
        public string Separator
        {
            get
            {
                // Returns " - " only when both names are non-empty, so a label joined from them
                // never ends with a stray dash.
                if (String.IsNullOrEmpty(NazwaSkrocona))
                {
                    return String.Empty;
                }
                if (String.IsNullOrEmpty(Nazwa))
                {
                    return String.Empty;
                }
                return " - ";
            }
        }
        public string Nazwa { get; set; }
        public string NazwaSkrocona { get; set; }

        // WIELE DRUKÓW GŁOWNYCH ----------------------
        public DateTime DataOtwarcia { get; set; }
        public List<DrukGlownyWPaczce> DrukiGlowneWPaczce { get; set; }
        [XmlIgnore]
        public bool WieleDrukowGlownychWPaczce
        {
            // Only two or more entries count as multiple; a null list or a single entry gives
            // false.
            get { return (DrukiGlowneWPaczce != null && DrukiGlowneWPaczce.Count > 1); }
        }

        #region Konstruktorzy
        public OstatnioOtwartyDruk()
        {
            // XmlSerializer needs this parameterless constructor. Starting with an empty list lets
            // new entries be added to without a null check.
            this.DrukiGlowneWPaczce = new List<DrukGlownyWPaczce>();
        }
        #endregion
    }
}
