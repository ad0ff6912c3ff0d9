/*
 * Cloud service choices; NONE is 0, the default of an unset field.
 */
using System.ComponentModel;

namespace KonfiguracjaUzytkownikaProjekt.Enums
{
    public enum CloudServices
    {
        [Description("")]
        NONE = 0,

        [Description("Google Drive")]
        GOOGLE_DRIVE = 1,

    }
}
