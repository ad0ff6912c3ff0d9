namespace DrukProject
{
    public partial class Druk
    {
        /// <summary>
        /// Called once a form has been read from its file. Nothing in the given files says what the
        /// "Struktura SubTypZal" tab holds, so the form is left as read.
        /// </summary>
        internal void DodajZakladkeStrukturaSubTypZal()
        {
        }
    }
}
