/*
 * Handles clicks, double-clicks and mouse-wheel input for a WPF view whose DataContext is expected
 * to be a ValidationViewModel. List items and buttons carry a KontrolkaWalidacja in their Tag.
 * Menu item clicks, button clicks and double-clicks all go through OnButtonClick, which raises
 * MoveToControlEvent with the item's IdDrukOtwarty and IdKontrolka. Resign and restore buttons
 * pass the tagged item to the view model's IgnoreControl or RestoreControl; when ignoring is not
 * allowed, a message is shown instead. Wheel input from inner elements is re-raised on one of two
 * scroll viewers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using BraneTor.ContextValidation.Events;
using DrukProject.Entities;
using BraneTor.ContextValidation.Texts;

namespace BraneTor.ContextValidation.Controls
{
    /// <summary>
    /// Interaction logic for ValidationView.xaml
    /// </summary>
    public partial class ValidationView : UserControl
    {
        public event EventHandler<MoveToControlEventArgs> MoveToControlEvent;

        public ValidationViewModel ValidationViewModel
        {
            // Returns null when the DataContext is not a ValidationViewModel, so each handler
            // checks it before use.
            get { return DataContext as ValidationViewModel; }
        }

        public ValidationView()
        {
            InitializeComponent();
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            OnButtonClick(sender as FrameworkElement);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            OnButtonClick(sender as FrameworkElement);
        }

        private void ResignClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;

            if (button != null)
            {
                var kontrolka = button.Tag as KontrolkaWalidacja;

                if (kontrolka != null && ValidationViewModel != null)
                {
                    // When IncludeIgnored is false nothing is ignored; the view model's
                    // CantIgnoreMessage is shown if it has non-whitespace text, otherwise the
                    // fallback DisabledIgnoringErrors text.
                    if (ValidationViewModel.IncludeIgnored)
                        ValidationViewModel.IgnoreControl(kontrolka);
                    else
                    {
                        var comment = ValidationViewModel.CantIgnoreMessage;

                        if (string.IsNullOrWhiteSpace(comment) == false)
                        {
                            WPFMessages.Information.Show(comment, Application.Current.MainWindow);
                            return;
                        }

                        comment = ContextValidationTexts.DisabledIgnoringErrors;

                        WPFMessages.Information.Show(comment, Application.Current.MainWindow);
                    }
                }
            }
        }

        private void RestoreClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;

            if (button != null && button.Tag != null)
            {
                var kontrolka = button.Tag as KontrolkaWalidacja;

                if (kontrolka != null && ValidationViewModel != null)
                    ValidationViewModel.RestoreControl(kontrolka);

            }
        }

        private void ListViewItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            int click = e.ClickCount;

            // Only a left-button double click navigates; a single click (ClickCount 1) or a triple
            // click (ClickCount 3) does nothing.
            if (click == 2)
                OnButtonClick(sender as FrameworkElement);
        }

        private void OnButtonClick(FrameworkElement fe)
        {
            if (fe == null || fe.Tag == null)
                return;

            // Copying the delegate to a local keeps a subscriber removed between the null check
            // and the call from causing a null invocation.
            var handler = MoveToControlEvent;

            if (handler == null)
                return;

            // A Tag of any other type is ignored without raising the event.
            var pole = fe.Tag as KontrolkaWalidacja;

            if (pole != null)
                handler(this, new MoveToControlEventArgs(pole.IdDrukOtwarty, pole.IdKontrolka));
        }

        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            OnMouseWheel(sender, e, scollviewerErrors);
        }

        private void OnPreviewMouseWheelIgnored(object sender, MouseWheelEventArgs e)
        {
            OnMouseWheel(sender, e, scrollViewerIgnored);
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e, UIElement element)
        {
            // The preview event is marked handled so the inner element does not process it. A
            // fresh MouseWheelEvent with the same device, timestamp and delta is raised on the
            // given scroll viewer, so that viewer receives the wheel input.
            MouseWheelEventArgs args = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);

            e.Handled = true;

            args.RoutedEvent = MouseWheelEvent;

            args.Source = sender;
            element.RaiseEvent(args);
        }

        private void menuItem_Loaded(object sender, RoutedEventArgs e)
        {
            var v = ValidationViewModel;

            // With no view model the ignored list counts as shown and the button stays visible;
            // only an explicit false collapses it.
            var showIgnored = v != null ? v.IgnoredControlsShow : true;

            if (showIgnored)
                return;

            // The sender must be a Button for the collapse to happen; any other element type stays
            // visible.
            var item = sender as Button;

            if (item != null)
                item.Visibility = Visibility.Collapsed;
        }
    }
}
