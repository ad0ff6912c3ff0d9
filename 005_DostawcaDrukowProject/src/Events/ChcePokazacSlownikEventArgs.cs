using System;
using System.Windows.Controls;

namespace DostawcaDrukowProject.Events
{
	/// <summary>
	/// parametry chęci pokazania listy rozwijalnej (słownika)
	/// </summary>
	public class ChcePokazacSlownikEventArgs : ChcePokazacKontrolkeEventArgs
	{
        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="formId">identyfikator formy</param>
        /// <param name="kontrolka">kontrolka tekstowa do wyświetlenia listy rozwijalnej</param>
        public ChcePokazacSlownikEventArgs(Guid formId, Control kontrolka)
			: base(formId, kontrolka)
		{
		}
	}
}
