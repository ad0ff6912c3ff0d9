// Plain stand-in for the cloud explorer of BraneTorCloudStorage (browsing Google Drive to open a package or to save
// one): the Google sign-in and the Drive service cannot be had here, so the window only says that the service is
// not connected, and no file is chosen (CloudFile stays null, ShowDialog gives false).
using System;
using System.Windows;
using System.Windows.Controls;
using BraneTorCloudStorage.Entities;
using BraneTorCloudStorage.Enums;
using KonfiguracjaUzytkownikaProjekt.Enums;

namespace BraneTorCloudStorage.Windows
{
    public class CloudStorageExplorer : Window, IDisposable
    {
        public CloudStorageExplorer(CloudServices cloudService, OpeningModes openingMode, string applicationTempPath, string fileId,
            ApplicationsUsingCloud appUsingCloud, CloudStorageSettings cloudStorageSettings, string fileName)
        {
            Title = cloudService.ToString();
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var close = new Button { Content = "OK", IsCancel = true, IsDefault = true, Width = 80, Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Right };
            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = GoogleDrive.Actions.ReconnectToService().Message, TextWrapping = TextWrapping.Wrap, MaxWidth = 400 });
            panel.Children.Add(close);
            Content = panel;
        }

        /// <summary>
        /// The file chosen and downloaded (open) or written (save); null when none was.
        /// </summary>
        public CloudFile CloudFile { get; private set; }

        public void Dispose()
        {
        }
    }
}
