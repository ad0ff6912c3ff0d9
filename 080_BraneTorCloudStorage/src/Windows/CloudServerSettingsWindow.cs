// Plain stand-in for the cloud server settings window of BraneTorCloudStorage (signing in to the chosen service):
// the Google sign-in cannot be had here, so the window only says that the service is not connected.
using System.Windows;
using System.Windows.Controls;

namespace BraneTorCloudStorage.Windows
{
    public class CloudServerSettingsWindow : Window
    {
        public CloudServerSettingsWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = GoogleDrive.Actions.ReconnectToService().Message, TextWrapping = TextWrapping.Wrap, MaxWidth = 400 });
            panel.Children.Add(new Button { Content = "OK", IsCancel = true, IsDefault = true, Width = 80, Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Right });
            Content = panel;
        }
    }
}
