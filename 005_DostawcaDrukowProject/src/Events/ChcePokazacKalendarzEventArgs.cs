using System;
using System.Windows.Controls;

namespace DostawcaDrukowProject.Events
{
	/// <summary>
	/// paramtery chęci pokazania kalendarza
	/// </summary>
	public class ChcePokazacKalendarzEventArgs : ChcePokazacKontrolkeEventArgs
	{
        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="formId">identyfikator formy</param>
        /// <param name="kontrolka">kontrolka</param>
		public ChcePokazacKalendarzEventArgs(Guid formId, Control kontrolka)
			: base(formId, kontrolka)
			{	
			}
	}
}
