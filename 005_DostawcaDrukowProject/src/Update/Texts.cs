namespace DostawcaDrukowProject.Update
{
    /// <summary>
    /// klasa publiczna zawierajaca statyczna liste teskow w aplikacji
    /// </summary>
    public static partial class Texts
    {
        /// <summary>
        /// błąd informujący, ze sprawdzanie informacji o aktualizacji wzorow
        /// zostalo anulowane
        /// </summary>
        public static string ErrorCanceledCheckingPackageUpdateInfo
        {
            get
            {
                // The message text is looked up by the fixed identifier 110 on every read, not
                // cached here.
                return Texts.Get(110);
            }
        }
    }
}
