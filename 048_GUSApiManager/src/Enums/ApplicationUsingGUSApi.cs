namespace GUSApiManager.Enums
{
    /// <summary>
    /// The program that asks the gateway; the gateway checks its licence key against it.
    /// </summary>
    public enum ApplicationUsingGUSApi
    {
        BraneTor = 0
    }
}
