using System;
using System.Linq.Expressions;

namespace ClassExtensionProject
{
    /// <summary>
    /// Gives the name of a member of T from a lambda that reads it, so that property names are not written as strings.
    /// </summary>
    public static class MembersOf<T>
    {
        public static string GetName<TProperty>(Expression<Func<T, TProperty>> wyrazenie)
        {
            return ClassExtensions.NazwaSkladowej(wyrazenie.Body);
        }

        public static string GetName<TProperty>(Expression<Func<TProperty>> wyrazenie)
        {
            return ClassExtensions.NazwaSkladowej(wyrazenie.Body);
        }
    }
}
