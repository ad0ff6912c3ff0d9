using BraneTor.Enums;
using System;
using System.Windows;
using WpfCloseableTabItemProject;

namespace BraneTor.Kontrolki.TabPages
{
    /// <summary>
    /// Podstawowa przykładowa, nieużywana (obiekty dziedzicza z niej)
    /// </summary>
    public class BraneTorCloseableTabItem : WpfCloseableTabItem
    {
        /// <summary>
        /// Rodzaj dokumentu na zakłądce
        /// </summary>
        public RodzajZakladki RodzajZakladki { get; set; }
        /// <summary>
        /// Identyfikator zakłądki dokumentu
        /// </summary>
        public Guid IdentyfikatorDruku { get; set; }
        /// <summary>
        /// Czy zakładka jest zakładą główną (oryginał)
        /// </summary>
        public Boolean IsMainTab { get; set; }
    }
}
