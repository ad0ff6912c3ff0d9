using System;
using System.Windows.Controls;

namespace DostawcaDrukowProject.Events
{
	/// <summary>
	/// parametry chęci pokazania sumatora
	/// </summary>
	public class ChcePokazacSumatorEventArgs : ChcePokazacKontrolkeEventArgs
	{
        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="formId">identyfikator formy</param>
        /// <param name="kontrolka">kontrolka tekstowa do wyświetlenia listy rozwijalnej</param>
        public ChcePokazacSumatorEventArgs(Guid formId, Control kontrolka)
			: base(formId, kontrolka)
		{			
		}
	}
}
