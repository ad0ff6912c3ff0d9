using System;


namespace DrukProject.Entities.Package.Saving
{
    /// <summary>
    /// Zdarzenie informujące o tym, że w pakiecie istnieją zmiany do zapisania.
    /// </summary>
    public class PackageHasChangesToSaveEventArgs : EventArgs
    {
        /// <summary>
        /// Wartość Property <see cref="ThereAreChangesToSave"/>.
        /// </summary>
        bool thereAreChangesToSave;



        /// <summary>
        /// Wskazuje, czy istnieją zmiany do zapisania w pakiecie.
        /// </summary>
        public bool ThereAreChangesToSave
        {
            get
            {
                return thereAreChangesToSave;
            }

            set
            {
                thereAreChangesToSave = value;
            }
        }




        /// <summary>
        /// The flag is fixed at construction but stays settable, so a handler may change it before
        /// the raiser reads it back.
        /// </summary>
        public PackageHasChangesToSaveEventArgs(bool thereAreChangesToSave)
        {
            // Assigning through the property keeps any later logic in the setter applied to the
            // initial value too.
            ThereAreChangesToSave = thereAreChangesToSave;
        }
    }
}
