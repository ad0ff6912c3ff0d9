// TalreTra (the maker's vendor-account client; not in the sources): the account page an autologin link opens.
namespace TalreTra.Enums
{
    public enum AutoLoginLinkKind
    {
        ACCOUNT,
        LICENSES
    }
}
