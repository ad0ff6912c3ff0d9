namespace StatusOperacji.Teksty
{
    /// <summary>
    /// Texts about folders. No text of them is in the sources, so each reads as a placeholder made from its name.
    /// </summary>
    public static class Directories
    {
        public static string DirDoesNotExists
        {
            get { return "#" + nameof(DirDoesNotExists); }
        }
    }
}
