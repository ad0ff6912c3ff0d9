using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace KolejnoscAttributeProject
{
    /// <summary>
    /// The display order of an enum value (or member), independent of its stored number.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class KolejnoscAttribute : Attribute
    {
        public int Kolejnosc { get; private set; }

        public KolejnoscAttribute(int kolejnosc)
        {
            Kolejnosc = kolejnosc;
        }

        /// <summary>
        /// The order of an enum value; a value without the attribute gets 0.
        /// </summary>
        public static int Pobierz(object wartosc)
        {
            if (wartosc == null)
            {
                return 0;
            }

            var pole = wartosc.GetType().GetField(wartosc.ToString());
            var atrybut = pole == null ? null : pole.GetCustomAttribute<KolejnoscAttribute>();
            return atrybut == null ? 0 : atrybut.Kolejnosc;
        }
    }

    public static class KolejnoscExtensions
    {
        /// <summary>
        /// Sorts the list in place by the values' [Kolejnosc] (stable: equal orders keep their places) and returns it.
        /// </summary>
        public static List<T> SortujWgKolejnosci<T>(this List<T> listaWartosci)
        {
            var posortowane = listaWartosci.OrderBy(x => KolejnoscAttribute.Pobierz(x)).ToList();
            listaWartosci.Clear();
            listaWartosci.AddRange(posortowane);
            return listaWartosci;
        }
    }
}
