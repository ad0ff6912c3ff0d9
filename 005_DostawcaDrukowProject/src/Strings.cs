// The obfuscator's hidden-string getter that OtwartyDruk.TextInput calls; it decodes nothing: each id gives the placeholder "#" + id.
namespace DostawcaDrukowProject
{
    internal static class Strings
    {
        internal static object vdi2B3GSfO(int id)
        {
            return "#" + id;
        }
    }
}
