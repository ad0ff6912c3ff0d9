/*
 * Marks a form dependency as get-value (0) or set-value (1).
 */
namespace DostawcaDrukowProject.FormsDependency.Enums
{
    public enum DependencyKind
    {
        GET_VALUE,

        SET_VALUE,
    }
}
