using System;
using System.Reflection;

namespace KrajEdeklaracjeAttributeProject
{
    /// <summary>
    /// Nazwa kraju przypisana wartości wyliczenia krajów (tak, jak pokazują ją druki e-deklaracji).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class KrajEdeklaracjeAttribute : Attribute
    {
        public KrajEdeklaracjeAttribute(string nazwaKraju)
        {
            NazwaKraju = nazwaKraju;
        }

        public string NazwaKraju { get; private set; }

        /// <summary>
        /// Zwraca nazwę kraju z atrybutu wartości; gdy wartość go nie ma - nazwę samej wartości, dla null - pusty tekst.
        /// </summary>
        public static string PobierzNazwaKraju<T>(object wartosc)
        {
            if (wartosc == null)
                return string.Empty;
            FieldInfo pole = wartosc.GetType().GetField(wartosc.ToString(), BindingFlags.Public | BindingFlags.Static);
            var atrybut = pole == null ? null : (KrajEdeklaracjeAttribute)GetCustomAttribute(pole, typeof(KrajEdeklaracjeAttribute));
            return atrybut != null ? atrybut.NazwaKraju : wartosc.ToString();
        }
    }
}
