using System;
using System.Collections.Generic;

namespace BazaKontrahentowProject.Atrybuty
{
    /// <summary>
    /// Określa czy pole można wyeksportować do innego formatu.
    /// Wykorzystywane m.in. w określaniu wierszy do wydruku.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class ExportableAttribute : Attribute
    {
        /// <summary>
        /// Określa, czy pole można eksportować.
        /// </summary>
        public readonly bool CanExport;

        /// <summary>
        /// Określa kolejność eksportu danych.
        /// </summary>
        public readonly int Kolejnosc;

        /// <summary>
        /// Konstruktor obiektu.
        /// </summary>
        /// <param name="canExport"><see cref="CanExport"/></param>
        /// <param name="kolejnosc"><see cref="Kolejnosc"/></param>
        public ExportableAttribute(bool canExport, int kolejnosc)
        {
            CanExport = canExport;
            Kolejnosc = kolejnosc;
        }

        /// <summary>
        /// Pobiera dane o atrybucie typu ExportableAttribute o jakie pytamy dla danej właściwości/pola.
        /// </summary>
        /// <typeparam name="T">Typ generyczny.</typeparam>
        /// <param name="obiekt">Obiekt do odczytania atrybutu.</param>
        /// <returns></returns>
        public static ExportableAttribute Pobierz<T>(T obiekt)
        {
            // Takes attributes directly on PropertyInfo; anything else is treated as an enum-like
            // value whose ToString names a field of its type.
            ExportableAttribute[] wlasciwosciEksportu = null;

            if (obiekt is System.Reflection.PropertyInfo)
            {
                wlasciwosciEksportu = (ExportableAttribute[])(obiekt as System.Reflection.PropertyInfo).GetCustomAttributes(typeof(ExportableAttribute), false);
            }
            else
            {
                // Throws if obiekt is null or ToString does not name a field of its type.
                wlasciwosciEksportu = (ExportableAttribute[])obiekt.GetType().GetField(obiekt.ToString()).GetCustomAttributes(typeof(ExportableAttribute), false);
            }

            // A member without the attribute counts as not exportable with order 0.
            if (wlasciwosciEksportu == null || wlasciwosciEksportu.Length == 0)
            { return new ExportableAttribute(false, 0); }

            return wlasciwosciEksportu[0];
        }

        /// <summary>
        /// Metoda pomocnicza do sortowania wg wartości atrybutu ExportableAttribute
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="listaWartosci"></param>
        /// <returns></returns>
        public static List<T> SortujWgKolejnosci<T>(List<T> listaWartosci)
        {
            // Sorts the list passed in, in place, and returns that same instance.
            listaWartosci.Sort(new ExportableAttributeKolejnoscComparer<T>());
            return listaWartosci;
        }
    }

    /// <summary>
    /// Klasa niezbędna do sortowania listy z atrybutami typu ExportableAttribute.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ExportableAttributeKolejnoscComparer<T> : IComparer<T>
    {
        public int Compare(T x, T y)
        {
            // Lower Kolejnosc sorts first; members without the attribute get 0, so they come
            // before positive orders.
            return ExportableAttribute.Pobierz<T>(x).Kolejnosc - ExportableAttribute.Pobierz<T>(y).Kolejnosc;
        }
    }
}
