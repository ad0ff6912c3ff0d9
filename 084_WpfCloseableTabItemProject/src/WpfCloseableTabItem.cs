using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace WpfCloseableTabItemProject
{
    /// <summary>
    /// A tab whose header carries a close button: a click on it raises <see cref="CloseTab"/>; the owner removes the tab.
    /// </summary>
    public class WpfCloseableTabItem : TabItem
    {
        public static readonly RoutedEvent CloseTabEvent = EventManager.RegisterRoutedEvent(
            "CloseTab", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WpfCloseableTabItem));

        public static readonly DependencyProperty DropShadowVisibilityProperty = DependencyProperty.Register(
            "DropShadowVisibility", typeof(Visibility), typeof(WpfCloseableTabItem), new PropertyMetadata(Visibility.Collapsed));

        private const string CloseButtonTag = "CloseTab";

        public WpfCloseableTabItem()
        {
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(DockPanel.DockProperty, Dock.Right);
            button.SetValue(ContentControl.ContentProperty, "×");
            button.SetValue(FrameworkElement.TagProperty, CloseButtonTag);
            button.SetValue(FrameworkElement.MarginProperty, new Thickness(5, 0, 0, 0));
            button.SetValue(Control.PaddingProperty, new Thickness(3, 0, 3, 0));
            panel.AppendChild(button);
            var header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetBinding(ContentPresenter.ContentProperty, new Binding());
            panel.AppendChild(header);
            HeaderTemplate = new DataTemplate { VisualTree = panel };

            // The header is drawn inside the tab, so only the header's close button reaches this handler.
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) =>
            {
                if ((e.OriginalSource as FrameworkElement)?.Tag as string == CloseButtonTag)
                {
                    e.Handled = true;
                    RaiseEvent(new RoutedEventArgs(CloseTabEvent, this));
                }
            }));
        }

        public event RoutedEventHandler CloseTab
        {
            add { AddHandler(CloseTabEvent, value); }
            remove { RemoveHandler(CloseTabEvent, value); }
        }

        /// <summary>
        /// Whether the tab's shadow is shown; styles of the tab bind to it.
        /// </summary>
        public Visibility DropShadowVisibility
        {
            get { return (Visibility)GetValue(DropShadowVisibilityProperty); }
            set { SetValue(DropShadowVisibilityProperty, value); }
        }
    }
}
