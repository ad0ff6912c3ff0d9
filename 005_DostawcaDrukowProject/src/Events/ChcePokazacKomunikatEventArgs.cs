using System;

namespace DostawcaDrukowProject.Events
{
    /// <summary>
    /// parametry chęci pokazania komunikatu
    /// </summary>
    public class ChcePokazacKomunikatEventArgs : EventArgs
    {
        /// <summary>
        /// treść komunikatu
        /// </summary>
        public String Tresc { get; set; }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="tresc">treść komunikatu</param>
        public ChcePokazacKomunikatEventArgs(String tresc)
		{
            // The text is stored as given; the constructor does not check for null or empty text.
            Tresc = tresc;
        }
    }
}
