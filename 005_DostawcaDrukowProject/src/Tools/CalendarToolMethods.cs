/*
 * Drives a popup WPF Calendar that edits dates in text boxes on a form canvas. Show attaches the
 * calendar to the canvas when it has no parent, stores the target box's Name in the calendar's
 * Tag, seeds the selection from that box or its group, subscribes the given handler and places the
 * calendar beside the box. SelectedDateChanged later finds the box again through Tag, writes the
 * date, hides the calendar and moves on in tab order. Hide detaches the same handler, so callers
 * must pass one delegate instance to every method.
 */
namespace DostawcaDrukowProject.Tools
{
    using WzoryDrukowMechanizmy;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using DostawcaDrukowProject.Entities;
    using DrukProject.Entities;
    using DrukProject.Enums;
    using DrukProject.Property;

    public abstract class CalendarToolMethods
    {
        /// <summary>
        /// Relies on Show having set calendar.Tag, whose string locates the edited box on the
        /// canvas; when that element is not a TextBox nothing is written and the calendar stays
        /// open.
        /// </summary>
        public static void SelectedDateChanged(
            System.Windows.Controls.Calendar calendar,
            OtwartyDruk otwartyDruk,
            DesignerCanvasProject.DesignerCanvas warstwaKontrolkiDruku,
            EventHandler<SelectionChangedEventArgs> selectedDateChangedHandler)
        {
            string kontrolkaTag = calendar.Tag.ToString();
            UIElement textBox = KontrolkaProgramMechanizmy.ZnajdzUiElementByGuid(warstwaKontrolkiDruku, kontrolkaTag);
            if (textBox is TextBox)
            {
                string groupName = TextBoxExtension.GetGroupName((TextBox)textBox);
                if (!string.IsNullOrEmpty(groupName))
                {
                    // Group names carry a suffix of "_" plus the form identifier, so "Data_"
                    // followed by the identifier becomes "Data", the name the form model uses.
                    groupName = groupName.Replace("_" + otwartyDruk.IdentyfikatorDruku.ToString(), string.Empty);
                }

                // Without a format the box gets the short date. With a format and a group, each
                // group box formats the date with its own format, so boxes with "dd" and "MM" get
                // the day and month parts separately.
                string formatWartosci = FormatWartosciExtension.GetFormatWartosci((Control)textBox);
                if (string.IsNullOrEmpty(formatWartosci))
                {
                    ((TextBox)textBox).Text = calendar.SelectedDate.HasValue ? calendar.SelectedDate.Value.ToShortDateString() : string.Empty;
                }
                else
                    {
                        if (!string.IsNullOrEmpty(groupName))
                        {
                            foreach (DrukProject.Kontrolka k in otwartyDruk.Druk.KontrolkaByGroupName(RodzajKontrolki.TextBox, groupName))
                            {
                                k.Text = string.Format("{0:" + k.FormatWartosci + "}", calendar.SelectedDate);
                            }
                        }
                        else
                        {
                            ((TextBox)textBox).Text = string.Format("{0:" + formatWartosci + "}", calendar.SelectedDate);
                        }
                    }

                // Releases any mouse capture before the calendar is collapsed.
                Mouse.Capture(null);
                Hide(calendar, selectedDateChangedHandler);
                if (otwartyDruk != null)
                {
                    // Passes the stripped group name so tab navigation can treat the group's boxes
                    // together.
                    otwartyDruk.KontrolkaByTabOrder(textBox, KierunekPrzechodzenia.DO_PRZODU, groupName);
                }
            }
        }

        /// <summary>
        /// Acts only while visible, so repeated calls detach the handler once.
        /// </summary>
        public static void Hide(System.Windows.Controls.Calendar calendar, EventHandler<SelectionChangedEventArgs> selectedDateChangedHandler)
        {
            if (calendar.Visibility == Visibility.Visible)
            {
                calendar.Visibility = Visibility.Collapsed;
                calendar.SelectedDatesChanged -= selectedDateChangedHandler;
            }
        }

        public static void Show(
            System.Windows.Controls.Calendar calendar, System.Windows.Controls.Control obiektParent, Guid targetFormId,
            OtwartyDruk otwartyDruk,
            DesignerCanvasProject.DesignerCanvas warstwaKontrolkiDruku,
            double skalaPodstawowaKalendarz, double actualZoom,
            EventHandler<SelectionChangedEventArgs> selectedDateChangedHandler)
        {
            // Shows only when the box has the calendar enabled and belongs to the open form;
            // otherwise the calendar is hidden.
            if (TextBoxExtension.GetPokazKalendarz(obiektParent as TextBox) &&
                otwartyDruk.IdentyfikatorDruku == targetFormId)
            {
                // Detached while SelectedDate is seeded so the programmatic change does not write
                // back into the box; it is attached again after DisplayDate is set.
                calendar.SelectedDatesChanged -= selectedDateChangedHandler;
                if (calendar.Parent == null)
                {
                    warstwaKontrolkiDruku.Children.Add(calendar);
                }
                calendar.Tag = obiektParent.Name;
                calendar.Visibility = Visibility.Visible;
                // Forces a layout pass when the calendar was never measured, because the placement
                // below needs nonzero ActualWidth and ActualHeight.
                if (calendar.ActualWidth <= 0)
                {
                    calendar.UpdateLayout();
                }

                // Today is used as the display date when the box is empty.
                DateTime data = DateTime.Now;

                if ((obiektParent is TextBox) && !string.IsNullOrEmpty(((TextBox)obiektParent).Text))
                {
                    if (!string.IsNullOrEmpty(TextBoxExtension.GetGroupName((TextBox)obiektParent)))
                    {
                        string groupName = TextBoxExtension.GetGroupName((TextBox)obiektParent);
                        if (!string.IsNullOrEmpty(groupName))
                        {
                            groupName = groupName.Replace("_" + targetFormId.ToString(), string.Empty);
                        }
                        List<DrukProject.Kontrolka> listaKontrolek = otwartyDruk.Druk.KontrolkaByGroupName(RodzajKontrolki.TextBox, groupName);
                        // Joins the group boxes' texts with single spaces, so texts t1, t2, t3
                        // become "t1 t2 t3" before DataParsuj parses them as one date.
                        string skladajDate = string.Empty;
                        int licznik = 0;
                        foreach (DrukProject.Kontrolka k in listaKontrolek)
                        {
                            if (licznik > 0)
                            {
                                skladajDate = skladajDate + " ";
                            }
                            skladajDate = skladajDate + k.Text;
                            licznik++;
                        }
                        data = DrukProject.Druk.DataParsuj(skladajDate);
                    }
                        else
                        {
                            data = DrukProject.Druk.DataParsuj(((TextBox)obiektParent).Text);
                        }

                        calendar.SelectedDate = data;
                    }
                else
                {
                    calendar.SelectedDate = null;
                }

                calendar.DisplayDate = data;
                calendar.SelectedDatesChanged += selectedDateChangedHandler;

                // Converts the rendered size into canvas units; a width of 200 with base scale 1
                // and zoom 2 gives 100.
                var width = calendar.ActualWidth * skalaPodstawowaKalendarz / actualZoom;
                var height = calendar.ActualHeight * skalaPodstawowaKalendarz / actualZoom;

                // Aligns the calendar's right edge with the box's right edge and its bottom with
                // the box's top, so it opens above the box.
                var right = warstwaKontrolkiDruku.ActualWidth - Canvas.GetLeft(obiektParent) - obiektParent.Width;
                var bottom = warstwaKontrolkiDruku.ActualHeight - Canvas.GetTop(obiektParent);

                // If the calendar would pass the canvas top, it moves below the box: canvas height
                // 1000, box top 50, box height 20, calendar 150 gives bottom 780, putting its top
                // at 70, the box's lower edge.
                if (bottom + height >= warstwaKontrolkiDruku.ActualHeight)
                {
                    bottom = warstwaKontrolkiDruku.ActualHeight - Canvas.GetTop(obiektParent) - obiektParent.Height - height;
                }

                // If it would pass the left edge, it is pinned one unit inside the left side.
                if (right + width >= warstwaKontrolkiDruku.ActualWidth)
                {
                    right = warstwaKontrolkiDruku.ActualWidth - width - 1;
                }

                Canvas.SetRight(calendar, right);
                Canvas.SetBottom(calendar, bottom);
            }
            else
            {
                Hide(calendar, selectedDateChangedHandler);
            }
        }

        /// <summary>
        /// Reacts only to Tab and Enter, marking them handled; Shift picks DO_TYTLU, otherwise
        /// DO_PRZODU. A null Tag leaves the target null.
        /// </summary>
        public static void PreviewKeyDown(System.Windows.Controls.Calendar calendar, KeyEventArgs e, OtwartyDruk otwartyDruk, DesignerCanvasProject.DesignerCanvas warstwaKontrolkiDruku)
        {
            if (e.Key != Key.Tab)
            {
                if (e.Key != Key.Return)
                {
                    return;
                }
            }

            e.Handled = true;
            UIElement kontrolkaTargetGridDruku = null;
            if (calendar.Tag != null)
            {
                kontrolkaTargetGridDruku = KontrolkaProgramMechanizmy.ZnajdzUiElementByGuid(warstwaKontrolkiDruku, calendar.Tag.ToString());
            }

            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                otwartyDruk.KontrolkaByTabOrder(kontrolkaTargetGridDruku, KierunekPrzechodzenia.DO_TYTLU, string.Empty);
            }
            else
            {
                otwartyDruk.KontrolkaByTabOrder(kontrolkaTargetGridDruku, KierunekPrzechodzenia.DO_PRZODU, string.Empty);
            }
        }

        /// <summary>
        /// Releases capture only when a CalendarItem holds it, leaving other captures untouched.
        /// </summary>
        public static void PreviewMouseUp()
        {
            if (Mouse.Captured is System.Windows.Controls.Primitives.CalendarItem)
            {
                Mouse.Capture(null);
            }
        }
    }
}
