using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WpfDropDownButtonNordazo
{
    /// <summary>
    /// A button with a menu: a click raises <see cref="MainButtonClick"/> when a handler is wired, otherwise opens
    /// the menu (<see cref="MenuContent"/> when set, else the button's ContextMenu) below the button.
    /// </summary>
    public class DropDownButtonNordazo : Button
    {
        public static readonly RoutedEvent MainButtonClickEvent = EventManager.RegisterRoutedEvent(
            "MainButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DropDownButtonNordazo));

        public static readonly DependencyProperty MenuContentProperty = DependencyProperty.Register(
            "MenuContent", typeof(object), typeof(DropDownButtonNordazo));

        private bool _mainButtonClickWired;

        public event RoutedEventHandler MainButtonClick
        {
            add { AddHandler(MainButtonClickEvent, value); _mainButtonClickWired = true; }
            remove { RemoveHandler(MainButtonClickEvent, value); }
        }

        /// <summary>
        /// The menu shown by the drop-down (a ContextMenu or another ItemsControl).
        /// </summary>
        public object MenuContent
        {
            get { return GetValue(MenuContentProperty); }
            set { SetValue(MenuContentProperty, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            if (_mainButtonClickWired)
            {
                RaiseEvent(new RoutedEventArgs(MainButtonClickEvent, this));
                return;
            }
            var menu = MenuContent as ContextMenu ?? ContextMenu;
            if (menu != null)
            {
                menu.PlacementTarget = this;
                menu.Placement = PlacementMode.Bottom;
                menu.IsOpen = true;
            }
        }
    }
}
