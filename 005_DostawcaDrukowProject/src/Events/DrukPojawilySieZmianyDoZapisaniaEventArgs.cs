using System;

namespace DostawcaDrukowProject.Events
{
	/// <summary>
	/// parametry pojawienia się danych do zapisania
	/// </summary>
	public class DrukPojawilySieZmianyDoZapisaniaEventArgs : EventArgs
	{
        /// <summary>
        /// identyfikator wydruku
        /// </summary>
        public Guid IdentyfikatorDruku { get; set; }
	}
}
