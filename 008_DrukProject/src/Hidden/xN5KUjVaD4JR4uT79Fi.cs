namespace vMJAEHVrG3IHZow8UYh
{
    /// <summary>
    /// Getter of the strings that the program keeps hidden (property names, formats, message
    /// parts). Nothing is decoded here: each string is a placeholder made from its id ("#" + id).
    /// </summary>
    internal static class xN5KUjVaD4JR4uT79Fi
    {
        internal static string NZqnvtYrQg(int id)
        {
            return "#" + id;
        }
    }
}
