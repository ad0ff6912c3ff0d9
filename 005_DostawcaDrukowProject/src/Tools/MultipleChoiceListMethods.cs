/*
 * Static helpers that show, fill, hide and sync a multiple-choice list box placed over a form's
 * canvas. Showing clears the list and checks the form identifier. It finds the control definition
 * keyed by the parent control's Name, builds the filtered items, marks the stored selections, then
 * scrolls and hands placement to a caller callback. When selections change, the chosen IDs are
 * written back into that definition and focus returns to the form's text box. The StayOpen flag
 * decides whether showing and hiding are allowed at all.
 */
using DesignerCanvasProject;
using BraneTorSharedResources.Controls.MultipleChoiceListBox.Controls;
using BraneTorSharedResources.Controls.MultipleChoiceListBox.Events;
using DrukProject;
using DrukProject.Helpers;
using DrukProject.Kontrolki;
using DostawcaDrukowProject.Entities;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WzoryDrukowMechanizmy;

namespace DostawcaDrukowProject.Tools
{
    public abstract class MultipleChoiceListMethods
    {
        public static void MultipleChoiceListShow(MultipleChoiceListBox multipleChoiceListControl, OtwartyDruk otwartyDruk, DesignerCanvas warstwaKontrolkiDruku, Guid formId, Control obiektParent, Action<Control, Control> controlAddToCanvas)
        {
            if (multipleChoiceListControl.StayOpen == false)
            {
                // Clearing first means a call for another form leaves the list empty as well as
                // hidden.
                multipleChoiceListControl.ItemsCollection = null;

                if (otwartyDruk.IdentyfikatorDruku == formId)
                {
                    // WPF refuses to add an element that already has a parent, so the list is
                    // added to the canvas only on first use.
                    if (multipleChoiceListControl.Parent == null)
                    {
                        warstwaKontrolkiDruku.Children.Add(multipleChoiceListControl);
                    }

                    // The parent's Name holds the definition's GUID key, and unlike the change
                    // handler the result is used here without a null check.
                    var kontrolka = otwartyDruk.Druk.KontrolkaByGuid(obiektParent.Name);

                    multipleChoiceListControl.WindowSizeConfigure(kontrolka.WysokoscOknaListyWielokrotnegoWyboru, kontrolka.SzerokoscOknaListyWielokrotnegoWyboru);
                    multipleChoiceListControl.Visibility = Visibility.Visible;
                    multipleChoiceListControl.IdKontrolka = obiektParent.Name;
                    multipleChoiceListControl.MultipleChoicesListSelectionKind = kontrolka.RodzajListyWielokrotnegoWyboru;

                    var itemsSource = new ObservableCollection<MyItemMultipleChoice>(KontrolkaHelper.GetFilteredListForMyItemMultipleChoice(kontrolka.MultipleChoiceItemsSource, kontrolka.GrupyDoFiltrowania));

                    //Uaktualnia ewentualnie zaznaczone elementy, które odczytano z bazy.
                    MultipleChoiceListSelectItemsFromServer(kontrolka, itemsSource);

                    // The items are assigned only after their IsSelected flags are set, so the
                    // list appears with stored choices already ticked.
                    multipleChoiceListControl.ItemsCollection = itemsSource;

                    // A width of zero means the list has not been measured yet, for example just
                    // after being added. Forcing a layout pass gives the scroll step and the
                    // placement callback real sizes.
                    if (multipleChoiceListControl.ActualWidth <= 0d)
                    {
                        multipleChoiceListControl.UpdateLayout();
                    }

                    MultipleChoiceListScroll(multipleChoiceListControl);
                    // Positioning is left to the caller, which receives the list and the control
                    // it belongs to.
                    controlAddToCanvas(multipleChoiceListControl, obiektParent);
                }
                else
                {
                    MultipleChoiceListHide(multipleChoiceListControl);
                }
            }
        }

        /// <summary>
        /// Resets every flag, then selects the items whose Id appears in the stored list. With
        /// items A, B, C and stored [B], only B ends up selected. A null or empty stored list
        /// leaves everything cleared.
        /// </summary>
        private static void MultipleChoiceListSelectItemsFromServer(Kontrolka kontrolka, ObservableCollection<MyItemMultipleChoice> itemsSource)
        {
            if (itemsSource != null && itemsSource.Any())
            {
                foreach (var itemSource in itemsSource)
                {
                    itemSource.IsSelected = false;
                }

                if (kontrolka.SelectedMultipleChoicesId != null && kontrolka.SelectedMultipleChoicesId.Any())
                {
                    foreach (var item in itemsSource.SelectMany(itemSource => kontrolka.SelectedMultipleChoicesId.Where(itemSelected => itemSource.Id == itemSelected).Select(itemSelected => itemSource)))
                    {
                        item.IsSelected = true;
                    }
                }
            }
        }

        public static void MultipleChoiceListHide(MultipleChoiceListBox multipleChoiceListControl)
        {
            if (multipleChoiceListControl.Visibility == Visibility.Visible)
            {
                if (multipleChoiceListControl.StayOpen == false)
                {
                    multipleChoiceListControl.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Only acts when the element found by the event's control ID is a TextBox and the open
        /// form has a definition for that ID.
        /// </summary>
        public static void MultipleChoiceControl_SelectedValuesChanged(SetControlMultipleListEventArgs e, OtwartyDruk otwartyDruk, DesignerCanvas warstwaKontrolkiDruku, MultipleChoiceListBox multipleChoiceListControl)
        {
            var controlId = e.ControlId;

            var controlDruku = KontrolkaProgramMechanizmy.ZnajdzUiElementByGuid(warstwaKontrolkiDruku, controlId);

            if (controlDruku is TextBox)
            {
                var control = otwartyDruk.Druk.KontrolkaByGuid(controlId);

                if (control != null)
                {
                    UpdateSelectedMultipleChoicesId(e, control);
                    TrySetMultipleChoiceListControlSelectedValues(controlDruku as TextBox, multipleChoiceListControl);
                }
            }
        }

        private static void TrySetMultipleChoiceListControlSelectedValues(TextBox controlDrukuTextBox, MultipleChoiceListBox multipleChoiceListControl)
        {
            if (controlDrukuTextBox != null && multipleChoiceListControl != null)
            {
                // While StayOpen is true, MultipleChoiceListHide leaves the list visible, so a
                // hide reached during this focus change does not collapse it.
                multipleChoiceListControl.StayOpen = (true);
                controlDrukuTextBox.Focus();
                multipleChoiceListControl.StayOpen = (false);
            }
        }

        /// <summary>
        /// Always replaces the stored IDs with a new collection. A null or empty item list from the
        /// event therefore clears any earlier selection.
        /// </summary>
        private static void UpdateSelectedMultipleChoicesId(SetControlMultipleListEventArgs e, Kontrolka control)
        {
            var selectedMultipleChoicesId = new ObservableCollection<string>();

            if (e.ControlMultipleChoiceList != null && e.ControlMultipleChoiceList.Any())
            {
                e.ControlMultipleChoiceList.Where(x => x.IsSelected).ToList().ForEach(y =>
                    selectedMultipleChoicesId.Add(y.Id)
                );
            }

            control.SelectedMultipleChoicesId = selectedMultipleChoicesId;
        }

        //Zapewnienie widoczności pierwszej kontrolki listy wielokrotnego wyboru.
        private static void MultipleChoiceListScroll(MultipleChoiceListBox multipleChoiceListControl)
        {
            var multipleChoiceListBoxItem = multipleChoiceListControl.GetListBoxItems();

            if (multipleChoiceListBoxItem != null && multipleChoiceListBoxItem.Items.Count > 0)
            {
                // Layout is updated first so item containers exist before the first item is
                // scrolled into view.
                multipleChoiceListBoxItem.UpdateLayout();
                multipleChoiceListBoxItem.ScrollIntoView(multipleChoiceListBoxItem.Items[0]);
            }
        }
    }
}
