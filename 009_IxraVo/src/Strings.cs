namespace IxraVo
{
    /// <summary>
    /// The module's resource texts the UPO download reports with (their resource file is not in the sources; texts after
    /// their names).
    /// </summary>
    internal static class Strings
    {
        internal static string eDeklaracje => "e-Deklaracje: nie udało się pobrać UPO.";
    }
}
