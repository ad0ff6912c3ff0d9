/*
 * Keeps a control's selections consistent with its group filter and renders the multiple-choice
 * selection as display text. ConfigureSelectedValueUsingGroups hands the single selected value to
 * KontrolkaHelper and clears it when the helper asks. MultipleChoiceSmartTagChanged rebuilds
 * SelectedMultipleChoicesId so that only ids whose items survive group filtering remain.
 * MultipleChoice_ComputeText turns the current selected ids into the comma-separated Text shown to
 * the user.
 */
namespace DrukProject
{
    using BraneTorSumator.Entities;
    using DrukProject.Entities;
    using DrukProject.Entities.Parametry;
    using DrukProject.Enums;
    using DrukProject.Helpers;
    using DrukProject.Proxy;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using DrukProject.Kontrolki;
    using ExceptionExtensionProject;

    public partial class Kontrolka : KontrolkaBase, INotifyPropertyChanged, IKontrolkaProxy
    {
        public void ConfigureSelectedValueUsingGroups()
        {
            bool clearSelection;
            StatusOperacji.Status status = KontrolkaHelper.ConfigureSelectedValueUsingGroups(this.SelectedValue, ItemsSource, GrupyDoFiltrowania, out clearSelection);
            // On failure the helper's message is shown and SelectedValue is left as it was, so a
            // failed check never wipes the selection.
            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, status.Details, Application.Current.MainWindow);
                return;
            }
            // When clearSelection is false the value is assigned back to itself, so only a true
            // flag changes anything.
            this.SelectedValue = clearSelection ? null : this.SelectedValue;
        }

        private void MultipleChoiceSmartTagChanged()
        {
            try
            {
                // With no selection list there is nothing to filter, and the null list is kept
                // rather than replaced by an empty one.
                if (this.SelectedMultipleChoicesId == null)
                {
                    return;
                }
                List<DrukProject.Kontrolki.MyItemMultipleChoice> filteredListForMyItemMultipleChoice = KontrolkaHelper.GetFilteredListForMyItemMultipleChoice(this.MultipleChoiceItemsSource, this.GrupyDoFiltrowania);
                ObservableCollection<string> selectedValue = new ObservableCollection<string>();
                // Ids are kept in their original selection order, and a duplicated id is added
                // once per occurrence.
                foreach (string current in this.SelectedMultipleChoicesId)
                {
                    // string.Compare here is case-sensitive, so an id differing only in case finds
                    // no item and is dropped.
                    DrukProject.Kontrolki.MyItemMultipleChoice item = this.MultipleChoiceItemsSource.FirstOrDefault<DrukProject.Kontrolki.MyItemMultipleChoice>(new Func<DrukProject.Kontrolki.MyItemMultipleChoice, bool>((DrukProject.Kontrolki.MyItemMultipleChoice x) => (string.Compare(x.Id, current) == 0)));
                    // An id survives only if its item exists in the full source and also appears
                    // in the group-filtered list.
                    if (item != null && filteredListForMyItemMultipleChoice.Contains(item))
                    {
                        selectedValue.Add(item.Id);
                    }
                }
                this.SelectedMultipleChoicesId = selectedValue;
            }
            catch (Exception exception)
            {
                WPFMessages.Error.Show(Messages.InternalError, exception.ErrorInfo(), Application.Current.MainWindow);
            }
        }

        private bool MultipleChoice_ComputeText_ContainsSelectedId(MyItemMultipleChoice x) => 
            this.SelectedMultipleChoicesId.Contains<string>(x.Id);

        private void MultipleChoice_ComputeText()
        {
            // When the list is hidden, Text is left untouched instead of being cleared.
            if (!this.PokazListeWielokrotnegoWyboru)
            {
                return;
            }
            StringBuilder builder = new StringBuilder();
            if (this.SelectedMultipleChoicesId != null
                && this.SelectedMultipleChoicesId.Any<string>()
                && this.MultipleChoiceItemsSource != null
                && this.MultipleChoiceItemsSource.Any<DrukProject.Kontrolki.MyItemMultipleChoice>())
            {
                // Items are taken in ItemsSource order, not selection order, so selecting C then A
                // still shows A before C.
                List<DrukProject.Kontrolki.MyItemMultipleChoice> list = this.MultipleChoiceItemsSource.Where<DrukProject.Kontrolki.MyItemMultipleChoice>(new Func<DrukProject.Kontrolki.MyItemMultipleChoice, bool>(this.MultipleChoice_ComputeText_ContainsSelectedId)).ToList<DrukProject.Kontrolki.MyItemMultipleChoice>();
                if (list.Any<DrukProject.Kontrolki.MyItemMultipleChoice>())
                {
                    int num = (list != null && list.Any<DrukProject.Kontrolki.MyItemMultipleChoice>()) ? list.Count<DrukProject.Kontrolki.MyItemMultipleChoice>() : 0;
                    for (int i = 0; i < num; i++)
                    {
                        DrukProject.Kontrolki.MyItemMultipleChoice item = list.ElementAt<DrukProject.Kontrolki.MyItemMultipleChoice>(i);
                        DrukProject.Enums.SposobWyswietlaniaListyWielokrotnegoWyboru sposob = this.SposobWyswietlaniaListyWielokrotnegoWyboru;
                        // INDEKS_WARTOSC appends the item's ToString form, while WARTOSC appends
                        // only its Wartosc value.
                        if (sposob == DrukProject.Enums.SposobWyswietlaniaListyWielokrotnegoWyboru.INDEKS_WARTOSC)
                        {
                            builder.Append(item.ToString());
                        }
                        else if (sposob == DrukProject.Enums.SposobWyswietlaniaListyWielokrotnegoWyboru.WARTOSC)
                        {
                            builder.Append(item.Wartosc);
                        }
                        // The separator is skipped after the last index, so items A, B and C give
                        // "A, B, C".
                        if (i != num - 1)
                        {
                            builder.Append(", ");
                        }
                    }
                }
            }
            // An empty or null selection leaves the builder empty, which sets Text to an empty
            // string.
            this.Text = builder.ToString();
        }
    }
}
