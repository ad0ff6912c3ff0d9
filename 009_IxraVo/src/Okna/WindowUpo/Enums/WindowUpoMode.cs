/*
 * Selects the UPO window's mode; zero, the default, means NORMAL, not comment editing.
 */
namespace IxraVo.Okna.WindowUpo.Enums
{
    public enum WindowUpoMode
    {
        NORMAL = 0,
        EDIT_COMMENTS = 1,
    }
}
