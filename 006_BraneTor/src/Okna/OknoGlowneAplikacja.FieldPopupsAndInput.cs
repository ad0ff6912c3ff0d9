/*
 * Drives the popups that edit fields on the print-form layer warstwaKontrolkiDruku (a calendar, a
 * dictionary and a multiple-choice list), the page toolbar layout, the tab strip size and page
 * navigation from a combo. Popup work is handed to CalendarToolMethods and
 * MultipleChoiceListMethods, which get the current document AktualnyDruk, the layer and, for the
 * list, SetButtonCoordinates as a placement callback. Each popup remembers its owning field by a
 * Guid held in Tag or IdKontrolka, and ZnajdzUiElementByGuid turns that back into the element.
 * Closing on outside clicks and moving focus on Tab or Return both start from that owning field,
 * and focus moves go through KontrolkaByTabOrder.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.Tools;
using DrukProject;
using DrukProject.Entities;
using DrukProject.Enums;
using DrukProject.Kontrolki;
using BraneTorSharedResources.Controls.Slownik.Events;
using BraneTorSharedResources.Controls.MultipleChoiceListBox.Events;
using System.Runtime.CompilerServices;

namespace BraneTor.Okna
{
    /// <summary>
    /// Interaction logic for OknoGlowneAplikacja.xaml
    /// </summary>
    public partial class OknoGlowneAplikacja
    {

        /// <summary>
        /// Places a popup next to a field using Canvas Right and Bottom offsets, so it is measured
        /// from the layer's right and bottom edges. Normally the popup's bottom sits one unit above
        /// the field's top and its right edge lines up with the field's right edge.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetButtonCoordinates(Control button, Control kontrolka)
        {

            var zoom = double.Parse(BraneTorSharedResources.Properties.Settings.Default.Zoom.ToString());
            // The popup's size is scaled by the saved zoom setting divided by the slider value,
            // e.g. ActualWidth 200, zoom 1 and slider 2 give 100.
            var buttonLeft = (button.ActualWidth * zoom) / zoomSlider.Value;
            var buttonTop = (button.ActualHeight * zoom) / zoomSlider.Value;

            var helpLeft = this.warstwaKontrolkiDruku.ActualWidth - Canvas.GetLeft(kontrolka) - kontrolka.Width;
            var helpTop = warstwaKontrolkiDruku.ActualHeight - Canvas.GetTop(kontrolka) + 1;
            // If the popup would reach past the layer's top, it is placed below the field instead.
            // Example: layer height 500, field top 40, field height 20, popup height 100 gives
            // helpTop 461, and 561 >= 500, so helpTop becomes 339. The popup's top edge is then at
            // 61, one unit under the field's bottom at 60.
            if (helpTop + buttonTop >= warstwaKontrolkiDruku.ActualHeight)
            {
                helpTop = warstwaKontrolkiDruku.ActualHeight - Canvas.GetTop(kontrolka) - kontrolka.Height - buttonTop - 1;
            }

            // If the popup would reach past the layer's left edge, its left edge is pinned to x =
            // 1.
            if (helpLeft + buttonLeft >= warstwaKontrolkiDruku.ActualWidth)
            {
                helpLeft = warstwaKontrolkiDruku.ActualWidth - buttonLeft - 1;
            }

            Canvas.SetRight(button, helpLeft);
            Canvas.SetBottom(button, helpTop);
            // Focus goes to the popup once it has been placed.
            UstawFokus(button);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void MultipleChoiceListShow(Guid kontrolaId, System.Windows.Controls.Control kontrolka)
        {
            // SetButtonCoordinates is passed in so the helper can position the list with the same
            // placement rules.
            MultipleChoiceListMethods.MultipleChoiceListShow(MultipleChoiceListControl, this.AktualnyDruk, warstwaKontrolkiDruku, kontrolaId, kontrolka, SetButtonCoordinates);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MultipleChoiceControl_SelectedValuesChanged(object sender, SetControlMultipleListEventArgs e)
        {
            MultipleChoiceListMethods.MultipleChoiceControl_SelectedValuesChanged(e, this.AktualnyDruk, warstwaKontrolkiDruku, MultipleChoiceListControl);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DataShow(Guid kontrolaId, Control kontrolka)
        {
            // The calendar gets the same zoom and slider values that SetButtonCoordinates uses,
            // plus the date-change handler below.
            CalendarToolMethods.Show(this.Kalendarz, kontrolka, kontrolaId, this.AktualnyDruk, warstwaKontrolkiDruku, double.Parse(BraneTorSharedResources.Properties.Settings.Default.Zoom.ToString()), zoomSlider.Value, Kalendarz_SelectedDatesChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DataHide()
        {
			CalendarToolMethods.Hide(this.Kalendarz, Kalendarz_SelectedDatesChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Kalendarz_SelectedDatesChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
			CalendarToolMethods.SelectedDateChanged(this.Kalendarz, this.AktualnyDruk, warstwaKontrolkiDruku, Kalendarz_SelectedDatesChanged);
        }

        /// <summary>
        /// Writes a dictionary choice into its field. The call stops quietly unless the Guid
        /// resolves to a TextBox and the document has an entity with that Guid. The code is stored
        /// on the entity, and the value is shown as the tooltip.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Slownik_SetControlDictionary(object sender, SetControlDictionaryEventArgs e)
        {
            var id = e.ControlId;

            var uiElement = WzoryDrukowMechanizmy.KontrolkaProgramMechanizmy.ZnajdzUiElementByGuid(warstwaKontrolkiDruku, id);
            Kontrolka entitie = null;

            if (!(uiElement is System.Windows.Controls.TextBox))
            {
                return;
            }

            var textBox = (System.Windows.Controls.TextBox)uiElement;

            entitie = this.AktualnyDruk.Druk.KontrolkaByGuid(id);

            if (entitie == null)
            {
                return;
            }

            ((KontrolkaBase)entitie).KodSlownika = e.KodSlownika;
            textBox.ToolTip = e.WartoscSlownika.ToString();

            // The display mode decides whether the box shows the code or the value. Any other mode
            // leaves the text as it was.
            switch (entitie.SposobWyswietlaniaSlownika)
            {
                case SposobyWyswietlaniaSlownika.KOD:
                    textBox.Text = e.KodSlownika;
                    break;
                case SposobyWyswietlaniaSlownika.WARTOSC:
                    // The direct cast throws if WartoscSlownika is not a string.
                    textBox.Text = (string)e.WartoscSlownika;
                    break;
            }

            // Keyboard focus is cleared and the dictionary closed before focus moves forward from
            // the edited field to the next one in tab order.
            Keyboard.Focus(null);
            ZamknijSlownik();

            if (this.AktualnyDruk != null)
            {
                this.AktualnyDruk.KontrolkaByTabOrder(uiElement, KierunekPrzechodzenia.DO_PRZODU, string.Empty);
            }

        }

        /// <summary>
        /// Closes any open popup when a click lands outside it, except when the click is on the
        /// field that owns it, so that clicking that field again keeps the popup open. A popup
        /// whose owner cannot be found is always closed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OknoGlowneAplikacja_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

            UIElement contro = null;

            if (this.Kalendarz.Visibility == System.Windows.Visibility.Visible && this.Kalendarz.IsMouseOver == false)
            {
                if (this.Kalendarz.Tag != null)
                {
                    contro = WzoryDrukowMechanizmy.KontrolkaProgramMechanizmy.ZnajdzUiElementByGuid(warstwaKontrolkiDruku, this.Kalendarz.Tag.ToString());
                }

                if (contro == null || contro.IsMouseOver == false)
                {
                    DataHide();
                }
            }

            if (Slownik.Visibility == System.Windows.Visibility.Visible && Slownik.IsMouseOver == false)
            {
                // The reset keeps a field found for the calendar from being taken as the
                // dictionary's owner.
                contro = null;

                if (Slownik.IdKontrolka != null)
                {
                    contro = WzoryDrukowMechanizmy.KontrolkaProgramMechanizmy.ZnajdzUiElementByGuid(warstwaKontrolkiDruku, Slownik.IdKontrolka);
                }

                if (contro == null || contro.IsMouseOver == false)
                {
                    ZamknijSlownik();
                }
            }

            if (MultipleChoiceListControl.Visibility == System.Windows.Visibility.Visible && MultipleChoiceListControl.IsMouseOver == false)
            {
                UIElement mo = null;

                if (MultipleChoiceListControl.IdKontrolka != null)
                {
                    mo = WzoryDrukowMechanizmy.KontrolkaProgramMechanizmy.ZnajdzUiElementByGuid(warstwaKontrolkiDruku, MultipleChoiceListControl.IdKontrolka);
                }

                if (mo == null || mo.IsMouseOver == false)
                {
                    DostawcaDrukowProject.Tools.MultipleChoiceListMethods.MultipleChoiceListHide(MultipleChoiceListControl);
                }
            }

            // After the popups are handled, a click inside the layer but not on the active field
            // moves focus to scrollViewer. This takes focus away from that field.
            if (this.warstwaKontrolkiDruku.IsMouseOver == false)
            {
                return;
            }

            if (this.AktualnyDruk.AktywnaKontrolka == null)
            {
                return;
            }

            if (this.AktualnyDruk.AktywnaKontrolka.IsMouseOver)
            {
                return;
            }

            UstawFokus(scrollViewer);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Kalendarz_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            CalendarToolMethods.PreviewKeyDown(this.Kalendarz, e, this.AktualnyDruk, warstwaKontrolkiDruku);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Kalendarz_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            CalendarToolMethods.PreviewMouseUp();
        }

        /// <summary>
        /// Przesunięcie fokusa
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Slownik_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key != Key.Tab) && (e.Key != Key.Return))

            {
                return;
            }

            e.Handled = true;

            UIElement contro = null;

            if (Slownik.IdKontrolka != null)
            {
                contro = WzoryDrukowMechanizmy.KontrolkaProgramMechanizmy.ZnajdzUiElementByGuid(warstwaKontrolkiDruku, Slownik.IdKontrolka);
            }

            PrzesunFokus(contro);

        }


        /// <summary>
        /// Przesunięcie fokusa szuka kontrolki o kodzie z combo  
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MultipleChoiceListControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Tab) || (e.Key == Key.Return))
            {
                e.Handled = true;

                UIElement contro = null;

                if (MultipleChoiceListControl.IdKontrolka != null)
                {
                    contro = WzoryDrukowMechanizmy.KontrolkaProgramMechanizmy.ZnajdzUiElementByGuid(warstwaKontrolkiDruku, MultipleChoiceListControl.IdKontrolka);
                }

                PrzesunFokus(contro);
                return;
            }

            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                DostawcaDrukowProject.Tools.MultipleChoiceListMethods.MultipleChoiceListHide(MultipleChoiceListControl);
                return;
            }

        }

        /// <summary>
        /// With Shift held, the direction is KierunekPrzechodzenia.DO_TYTLU, otherwise DO_PRZODU.
        /// Both calls pass an empty string as the third argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrzesunFokus(UIElement contro)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                this.AktualnyDruk.KontrolkaByTabOrder(contro, KierunekPrzechodzenia.DO_TYTLU, string.Empty);
            }
            else
            {
                this.AktualnyDruk.KontrolkaByTabOrder(contro, KierunekPrzechodzenia.DO_PRZODU, string.Empty);
            }
        }

        #region Customized Code for this window

        /// <summary>
        /// Zmiana rozmiaru okna TabControl (z pkontrolkami) na zmianę szerokości głównego okna    
        /// </summary>
        /// <param name="sender">Controll that generate this event</param>
        /// <param name="e">Arguements of this event</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void zakladki_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Nothing is done while the tab control, its selection or dockContent is missing, e.g.
            // during start-up.
            if (zakladki == null)
            {
                return;
            }

            if (this.zakladki.SelectedItem == null)
            {
                return;
            }

            if (dockContent == null)
            {
                return;
            }

            // The direct cast throws if the selected item is not a BraneTorCloseableTabItem.
            var tabItem = (BraneTor.Kontrolki.TabPages.BraneTorCloseableTabItem)this.zakladki.SelectedItem;

            // Only tabs that are not DRUK tabs are resized to the height of dockContent. DRUK tabs
            // keep their height, and every tab is then scrolled into view.
            if (tabItem.RodzajZakladki != Enums.RodzajZakladki.DRUK)
            {
                this.zakladki.Height = this.dockContent.ActualHeight;
            }

            this.zakladki.ScrollToItem(tabItem, true);
        }


        /// <summary>
        /// obsługa zmiany szerokości okna druku
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OknoGlowneAplikacja_LayoutUpdated()
        {
            if (this.toolBarMenuDocument == null || this.buttonStronaOstatnia == null)
            {
                return;
            }

            try
            {
                // The first button's own offset in the toolbar is measured only while the cached
                // value is zero. If that offset is itself 0, it is measured again on every pass.
                if (_przesuniecieStronaPierwsza == 0)
                {

                    var pointPierwsza = this.buttonStronaPierwsza.TranslatePoint(new Point(0, 0), this.toolBarMenuDocument);

                    _przesuniecieStronaPierwsza = pointPierwsza.X;
                }

                Point point = buttonStronaOstatnia.TranslatePoint(new Point(0, 0), this.toolBarMenuDocument);
                var nextPointX = point.X + buttonStronaOstatnia.ActualWidth;

                point = buttonStronaPierwsza.TranslatePoint(new Point(0, 0), this.toolBarMenuDocument);
                double calafieldWith = nextPointX - point.X;

                Thickness th = new Thickness(0);
                // Left margin = half the toolbar width minus the cached offset minus half the
                // group width, never below 0. For example, toolbar 800, offset 100 and group 200
                // give 400 - 100 - 100 = 200.
                th.Left = (this.toolBarMenuDocument.ActualWidth / 2) - _przesuniecieStronaPierwsza - (calafieldWith / 2);

                if (th.Left < 0)
                {
                    th.Left = 0;
                }

                this.buttonStronaPierwsza.Margin = th;
                // Layout is forced here so that the next TranslatePoint sees the last button in
                // its new place.
                this.buttonStronaPierwsza.UpdateLayout();

                this.toolBarMenuDocument.UpdateLayout();

                point = buttonStronaOstatnia.TranslatePoint(new Point(0, 0), this.toolBarMenuDocument);

                // bbb is the free space to the right of the last button. przesuniecie simplifies
                // to bbb plus the slider width, so the right margin comes to 15 - bbb, capped at
                // 0. With bbb = 100, the margin is -85.
                var bbb = this.toolBarMenuDocument.ActualWidth - (point.X + this.buttonStronaOstatnia.ActualWidth);
                var przesuniecie = this.toolBarMenuDocument.ActualWidth - (this.toolBarMenuDocument.ActualWidth - bbb - this.ButtonSlider.ActualWidth);

                th = new Thickness(0);
                th.Right = -przesuniecie + this.ButtonSlider.ActualWidth + 15;

                if (th.Right > 0)
                {
                    th.Right = 0;
                }

                this.ButtonSlider.Margin = th;
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void zakladki_Selected(object sender, RoutedEventArgs e)
        {
            ZmianaKolorutloPodZakladkami();
        }

        #region Page functionality

        /// <summary>
        /// Obsługa zmiany strony przez combo
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void comboBoxStrona_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboNumerStrony.SelectedItem == null)
            {
                return;
            }

            if (this.AktualnyDruk == null)
            {
                return;
            }

            // The item's Wartosc is cast to an int page number. The false flag matches the Return
            // path below.
            MyItemStringDecimal mis = (MyItemStringDecimal)this.comboNumerStrony.SelectedItem;
            PrzejdzDoStrony((int)mis.Wartosc, false);

        }

        /// <summary>
        /// tylko Return działą
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void comboBoxStrona_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            int strona;

            // Only a whole number from 1 to the page count is accepted. Anything else, such as
            // "abc", "0" or 7 of 5 pages, calls ZaaktualizujNumerStrony instead.
            if (!int.TryParse(this.comboNumerStrony.Text, out strona))
            {
                ZaaktualizujNumerStrony();
                return;
            }

            if (this.AktualnyDruk.Druk.LiczbaStron < strona)
            {
                ZaaktualizujNumerStrony();
                return;
            }

            if (strona <= 0)
            {
                ZaaktualizujNumerStrony();
                return;
            }

            // Only a page number that passed every check above gets here.
            PrzejdzDoStrony(strona, false);
        }

        #endregion
        #endregion
    }
}
