namespace GUSApiManager.Enums
{
    /// <summary>
    /// The number a subject is looked up by in the register.
    /// </summary>
    public enum SearchByEnum
    {
        Nip = 0,
        Regon = 1,
        Krs = 2
    }
}
