namespace EvratraMechanizmyUstawieniaProgramu
{
    /// <summary>
    /// Getter of the messages that the program keeps hidden. Nothing is decoded here: each message
    /// is a placeholder made from its id ("#" + id).
    /// </summary>
    internal static class RMLanguage
    {
        internal static object GetMessage(int id)
        {
            return "#" + id;
        }
    }
}
