/*
 * Keeps the chosen default remote storage service as a CloudServices value; the constructor picks
 * GOOGLE_DRIVE, which stays in effect unless a loaded setting replaces it.
 */
using KonfiguracjaUzytkownikaProjekt.Enums;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// Przechowuje konfigurację serwera zdalnego
    /// </summary>
    public class KonfiguracjaSerweraZdalnego
    {
        #region Pola
        /// <summary>
        /// Domyślny serwer zdalny
        /// </summary>
        public CloudServices DomyslnySerwerZdalny
        { get; set; }
        #endregion Pola

        #region Konstruktor
        public KonfiguracjaSerweraZdalnego()
        {
            this.DomyslnySerwerZdalny = CloudServices.GOOGLE_DRIVE;
        }
        #endregion Konstruktor
    }
}
