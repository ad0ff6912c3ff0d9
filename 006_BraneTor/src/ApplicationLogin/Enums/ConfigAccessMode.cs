/*
 * Distinguishes reading configuration from writing it.
 */
namespace BraneTor.ApplicationLogin.Enums
{
    public enum ConfigAccessMode
    {
        READ,
        WRITE
    }
}
