/*
 * Selects the target server; an unassigned value is UNKNOWN, not TEST.
 */
namespace IxraVo.JPK.Enums
{
    public enum ServerType
    {
        UNKNOWN = 0,
        TEST = 1,
        PRODUCTION = 2,
    }
}
