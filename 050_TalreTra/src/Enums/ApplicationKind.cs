// TalreTra (the maker's vendor-account client; not in the sources): the program whose account is signed in to.
namespace TalreTra.Enums
{
    public enum ApplicationKind
    {
        DRUKI
    }
}
