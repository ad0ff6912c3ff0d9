/*
 * Remembers the main window size and state; a new instance starts maximized, with width and height
 * at zero.
 */
namespace KonfiguracjaUzytkownikaProjekt
{
    public class KonfiguracjaOkna
    {
        public bool WindowIsMaximized {get;set;}
        public double WindowWidth {get;set;}
        public double WindowHeight {get;set;}

        public KonfiguracjaOkna()
        {
            WindowIsMaximized = true;
        }
    }
}
