/*
 * Describes one field the user can pick for display, with its position, data kind, target property
 * name and whether it is ticked.
 */
using System.Xml.Serialization;
using BazaKontrahentowProject.Enums;

namespace DrukProject
{
    public class PoleDoWyswietlenia
    {
        public int Kolejnosc { get; set; }
        public RodzajDanychKontrahenta RodzajDanych { get; set; }
        public string NazwaWlasciwosci { get; set; }
        /// <summary>
        /// Opis is neither written nor read by XmlSerializer, so entries loaded from XML have no
        /// description until it is set again.
        /// </summary>
        [XmlIgnore]
        public string Opis { get; set; }
        public bool Zaznaczone { get; set; }
    }
}
