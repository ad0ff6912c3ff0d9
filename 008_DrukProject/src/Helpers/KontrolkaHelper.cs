using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DrukProject.Enums;
using DrukProject.Kontrolki;
using ExceptionExtensionProject;
using StatusOperacji;

namespace DrukProject.Helpers
{
    public static class KontrolkaHelper
    {
        /// <summary>
        /// A new dictionary is built on every access, so callers may modify the result without
        /// affecting others.
        /// </summary>
        public static Dictionary<TypWartosci, string> TypWartosciToTypDanych
        {
            get
            {
                return new Dictionary<TypWartosci, string>()
                    {
                        { TypWartosci.BOOL, "System.Boolean" },
                        { TypWartosci.CZAS, "System.DateTime" },
                        { TypWartosci.DATACZAS, "System.DateTime" },
                        { TypWartosci.DECIMAL, "System.Decimal" },
                        { TypWartosci.INT, "System.Int32" },
                        { TypWartosci.STRING, "System.String" },
                        { TypWartosci.VOID, "System.Void" }
                    };
            }
        }

        /// <summary>
        /// Zwraca listę obiektów MyItemStringDecimal, które nie należą grup znajdujących się w zmiennej filterGroups.
        /// </summary>
        /// <param name="sourceList">Lista źródłowa obiektów MyItemStringDecimal</param>
        /// <param name="filterGroups">Lista z nazwami grup w obiektów MyItemStringDecimal</param>
        public static List<MyItemStringDecimal> GetFilteredListForMyItemStringDecimal(List<MyItemStringDecimal> sourceList, ObservableCollection<string> filterGroups)
        {
            // With no filter the same source list instance is returned, not a copy, so changes to
            // the result affect the source.
            if (filterGroups == null || filterGroups.Any() == false)
            {
                return sourceList;
            }

            List<MyItemStringDecimal> filteredList = new List<MyItemStringDecimal>();

            // Items whose Grupa is listed in filterGroups are dropped; a null sourceList throws
            // here.
            foreach (MyItemStringDecimal listEntry in sourceList)
            {
                if (filterGroups.Contains(listEntry.Grupa) == false)
                {
                    filteredList.Add(listEntry);
                }
            }

            return filteredList;
        }

        /// <summary>
        /// Zwraca listę obiektów MyItemMultipleChoice, które nie należą grup znajdujących się w zmiennej filterGroups.
        /// </summary>
        /// <param name="sourceList">Lista źródłowa obiektów MyItemMultipleChoice</param>
        /// <param name="filterGroups">Lista z nazwami grup w obiektów MyItemMultipleChoice</param>
        public static List<MyItemMultipleChoice> GetFilteredListForMyItemMultipleChoice(List<MyItemMultipleChoice> sourceList, ObservableCollection<string> filterGroups)
        {
            // As above, an empty or null filter returns the original list instance.
            if (filterGroups == null || filterGroups.Any() == false)
            {
                return sourceList;
            }

            // The copy is made first so items can be removed from it while iterating the unchanged
            // source.
            List<MyItemMultipleChoice> filteredList = new List<MyItemMultipleChoice>(sourceList);

            foreach (string filterGroupElement in filterGroups)
            {
                for (int i = sourceList.Count - 1; i >= 0; i--)
                {
                    if (sourceList[i].Grupa == filterGroupElement)
                    {
                        // Remove deletes the first equal element in the copy, so with duplicates
                        // each matching source entry removes one occurrence.
                        filteredList.Remove(sourceList[i]);
                    }
                }
            }

            return filteredList;
        }

        /// <summary>
        /// Konfiguruje właściwość SelectedValue kontrolki wykorzystującej listę obiektów MyItemStringDecimal, aby
        /// brane były po uwagę grupy obiektów MyItemStringDecimal.
        /// </summary>
        /// <param name="selectedValue">Nowa wartość SelectedValue kontrolki.</param>
        /// <param name="itemsSource">Lista obiektów MyItemStringDecimal kontrolki.</param>
        /// <param name="filterGroups">Filtr grup obiektów MyItemStringDecimal.</param>
        /// <param name="resetSelectedValue">Mówi nam czy wartość SelectedValue powinna zostać zresetowania.</param>
        public static Status ConfigureSelectedValueUsingGroups(object selectedValue, List<MyItemStringDecimal> itemsSource, ObservableCollection<string> filterGroups, out bool resetSelectedValue)
        {
            resetSelectedValue = false;

            // Success is reported even when the value is reset; only an exception turns it into a
            // failure.
            Status retValue = new Status(true);

            try
            {
                // A null value or item list leaves resetSelectedValue false, so the current
                // selection is kept.
                if (selectedValue == null || itemsSource == null)
                {
                    return new Status(true);
                }
                
                // Zakładamy na początku iż selectedValue nie istnieje w filtrze, jedyny sposób
                // aby "wskazać" że selectedValue istnieje w filtrze, to wyszukanie w zawartości
                // z selectedValue.
                List<MyItemStringDecimal> itemsSourceFiltered = KontrolkaHelper.GetFilteredListForMyItemStringDecimal(
                    itemsSource,
                    filterGroups);

                bool filterOn = false;

                // Once a match is found the rest of the loop is skipped; the flag only records
                // whether selectedValue is among the items still allowed.
                foreach (MyItemStringDecimal localItem in itemsSourceFiltered)
                {
                    // The cast requires selectedValue to be a boxed decimal; any other type throws
                    // and is reported through the catch.
                    if (filterOn || localItem.Wartosc != (decimal)selectedValue)
                    {
                        continue;
                    }

                    filterOn = true;
                }

                // The selection must be reset when its item is filtered out or absent, e.g. value
                // 5 whose item is in a filtered group.
                resetSelectedValue = !filterOn;

            }
            catch (Exception ex)
            {
                retValue.Success = false;
                retValue.Message = "Nie można poprawnie skonfigurować właściwości selectedValue.";
                // ErrorInfo is an extension from ExceptionExtensionProject that turns the
                // exception into the details text.
                retValue.Details = ex.ErrorInfo();
            }

            return retValue;
        }
    }
}
