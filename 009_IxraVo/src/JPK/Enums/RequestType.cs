/*
 * Labels request kinds; UNKNOWN, being zero, is an unassigned field's default.
 */
namespace IxraVo.JPK.Enums
{
    public enum RequestType
    {
        UNKNOWN = 0,
        INIT_UPLOAD = 1,
        AZURE = 2,
        FINISH_UPLOAD = 3,
        STATUS = 4,
    }
}
