namespace IxraVo.Helpers
{
    /// <summary>
    /// Window titles of the module.
    /// </summary>
    public abstract class Titles
    {
        public static string EDeklaracjeProceduraWeryfikacjaXml => "Procedura weryfikacji pliku XML";
    }
}
