using System;
using System.Linq.Expressions;

namespace ClassExtensionProject
{
    /// <summary>
    /// Member names read from lambdas, also as an extension on an instance.
    /// </summary>
    public static class ClassExtensions
    {
        public static string GetName<T, TProperty>(this T obiekt, Expression<Func<T, TProperty>> wyrazenie)
        {
            return NazwaSkladowej(wyrazenie.Body);
        }

        /// <summary>
        /// The name of the member read by a lambda without parameters, e.g. this.GetPropertyName(() => Tekst).
        /// </summary>
        public static string GetPropertyName<T, TProperty>(this T obiekt, Expression<Func<TProperty>> wyrazenie)
        {
            return NazwaSkladowej(wyrazenie.Body);
        }

        public static bool IsNullOrEmpty(this string tekst)
        {
            return string.IsNullOrEmpty(tekst);
        }

        /// <summary>
        /// The text of an object; an empty string for null.
        /// </summary>
        public static string SafeToString(this object obiekt)
        {
            return obiekt == null ? string.Empty : obiekt.ToString();
        }

        /// <summary>
        /// The name of an enum value with its underscores turned into spaces.
        /// </summary>
        public static string EnumToStringPodziwSpacje(this Enum wartosc)
        {
            return wartosc.ToString().Replace('_', ' ');
        }

        /// <summary>
        /// The text followed by a space, e.g. the separator before a following part of a line.
        /// </summary>
        public static string ToSpacje(this string tekst)
        {
            return tekst + " ";
        }

        internal static string NazwaSkladowej(Expression wyrazenie)
        {
            // A value-type member read through an object lambda arrives wrapped in a conversion.
            var konwersja = wyrazenie as UnaryExpression;
            if (konwersja != null && konwersja.NodeType == ExpressionType.Convert)
            {
                wyrazenie = konwersja.Operand;
            }

            var skladowa = wyrazenie as MemberExpression;
            if (skladowa != null)
            {
                return skladowa.Member.Name;
            }

            var metoda = wyrazenie as MethodCallExpression;
            if (metoda != null)
            {
                return metoda.Method.Name;
            }

            throw new ArgumentException("Wyrażenie nie wskazuje składowej: " + wyrazenie);
        }
    }
}
