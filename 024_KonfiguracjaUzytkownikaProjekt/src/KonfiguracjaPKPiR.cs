/*
 * Pairs a PKPiR filter with a JPK PKPiR filter; the constructor creates both, so a fresh
 * configuration, or a loaded one lacking them, has no null filter.
 */
using KonfiguracjaUzytkownikaProjekt.Entities;

namespace KonfiguracjaUzytkownikaProjekt
{
     /// <summary>
    /// Konfiguracja Podatkowej Księgi Przychodów i Rozchodów
    /// </summary>
    public class KonfiguracjaPKPiR
    {
        public PKPiRFiltr PKPiRFiltr 
        {
            get;
            set;
        }

        public JPK_PKPiRFiltr JPK_PKPiRFiltr 
        {
            get;
            set;
        }

        public KonfiguracjaPKPiR()
        {
            PKPiRFiltr = new PKPiRFiltr();
            JPK_PKPiRFiltr = new JPK_PKPiRFiltr();
        }
    }
}
