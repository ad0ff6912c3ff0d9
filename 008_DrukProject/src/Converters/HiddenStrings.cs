namespace DrukProject.Converters
{
    /// <summary>
    /// Getter of the converter texts that the program keeps hidden. Nothing is decoded here: each
    /// text is a placeholder made from its id ("#" + id).
    /// </summary>
    internal static class HiddenStrings
    {
        internal static string LogujObciety(this string id)
        {
            return "#" + id;
        }
    }
}
