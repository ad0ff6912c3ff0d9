namespace DrukProject.Teksty
{
    /// <summary>
    /// Getter of the form texts that the program keeps hidden. Nothing is decoded here: each text
    /// is a placeholder made from its id ("#" + id).
    /// </summary>
    public static class DrukTekstyLanguageHelper
    {
        public static string GetGeneralText(int id)
        {
            return "#" + id;
        }

        public static string GetPytanieText(int id)
        {
            return "#" + id;
        }

        public static string GetWalidacjaText(int id)
        {
            return "#" + id;
        }
    }
}
