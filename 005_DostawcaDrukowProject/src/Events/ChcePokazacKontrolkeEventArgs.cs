using System;
using System.Windows.Controls;

namespace DostawcaDrukowProject.Events
{
	/// <summary>
	/// parametry chęci pokazania kontrolki
	/// </summary>
	public class ChcePokazacKontrolkeEventArgs : EventArgs
    {
        /// <summary>
        /// identyfikator formy
        /// </summary>
        public Guid FormId { get; set; }

        /// <summary>
        /// kontrolka tekstowa do wyświetlenia listy rozwijalnej
        /// </summary>
        public Control Kontrolka { get; set; }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="formId">identyfikator formy</param>
        /// <param name="kontrolka">kontrolka tekstowa do wyświetlenia listy rozwijalnej</param>
        public ChcePokazacKontrolkeEventArgs(Guid formId, Control kontrolka)
        {
            // The control is kept by reference, and subclasses for calendar, dictionary and
            // calculator pass both values through unchanged. A null control or Guid.Empty is
            // accepted here as is.
            Kontrolka = kontrolka;
            FormId = formId;
        }
	}
}
