/*
 * Describes one printable page: its number, background image path, orientation and the list of
 * controls placed on it, kept in a form XmlSerializer can save and load. The WPF Canvas and the
 * temporary image path are left out of XML, so after loading they exist only once the caller
 * assigns them in memory. CleanControlsData walks the page's controls and has each one clear its
 * own data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Controls;
using DrukProject.Enums;

namespace DrukProject
{
    [Serializable]
    public class Strona
    {
        #region Fields

        private int _Numer;
        private string _Obrazek;
        private Canvas _CanvasObrazek;
        private OrientacjaStrony _Orientacja;
        private string _ObrazekTmp;
        private List<Kontrolka> _Kontrolki;

        #endregion Fields

        #region Properties

        public int Numer
        {
            get { return _Numer; }
            set { _Numer = value; }
        }

        /// <summary>
        /// The page's slider setting; on a page where it is nonzero, fields not printed are skipped
        /// by tab navigation.
        /// </summary>
        public int SuwakAktywny { get; set; }

        public string Obrazek
        {
            get { return _Obrazek; }
            set { _Obrazek = value; }
        }

        /// <summary>
        /// A WPF Canvas is a live visual element, so it stays out of the saved XML.
        /// </summary>
        [XmlIgnore]
        public Canvas CanvasObrazek
        {
            get { return _CanvasObrazek; }
            set { _CanvasObrazek = value; }
        }

        public OrientacjaStrony Orientacja
        {
            get { return _Orientacja; }
            set { _Orientacja = value; }
        }

        [XmlIgnore]
        public string ObrazekTmp
        {
            get { return _ObrazekTmp; }
            set { _ObrazekTmp = value; }
        }

        public List<Kontrolka> Kontrolki
        {
            get { return _Kontrolki; }
            set { _Kontrolki = value; }
        }

        #endregion Properties

        #region Constructors

        public Strona()
        {
            // A new page starts with an empty list, so controls can be added straight away.
            this.Kontrolki = new List<Kontrolka>();
        }

        #endregion Constructors


        #region Methods

        public void CleanControlsData()
        {
            // Kontrolki has a public setter and may have been set to null, so this guard avoids a
            // null call; an empty list simply does nothing.
            if (this.Kontrolki != null && this.Kontrolki.Any())
                this.Kontrolki.ForEach(x => x.CleanData());
        }

        #endregion Methods

    }
}
