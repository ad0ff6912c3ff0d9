/*
 * Enumerates window modes, from none through login and user management.
 */
namespace BraneTor.ApplicationLogin.Enums
{
    public enum WindowMode
    {
        NONE,
        LOGIN,
        ADD_USER,
        EDIT_USER,
        EDIT_USER_AS_ADMIN,
        DELETE_USER
    }
}
