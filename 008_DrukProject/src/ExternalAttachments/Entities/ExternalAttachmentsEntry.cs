/*
 * Wraps one package file as an attachment entry and relays its changes. Assigning File raises
 * PropertyChanged with "TypeText" and moves the subscription from the old file to the new one.
 * Each later change of the file raises the event twice, once for the entry and once with the file
 * as sender.
 */
using System;
using System.ComponentModel;
using DrukProject.Entities.Package;

namespace DrukProject.ExternalAttachments.Entities {
    public class ExternalAttachmentsEntry : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;
        private PackageFile _file;

        public PackageFile File { get { return _file; } set {
            if (File != null) {
                File.PropertyChanged -= File_PropertyChanged;
            }
            _file = value;
            Type(this, "TypeText");
            if (File != null)
            {
                File.PropertyChanged -= File_PropertyChanged;
                File.PropertyChanged += new PropertyChangedEventHandler(File_PropertyChanged);
            }
        } }

        private void File_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Type(this, "TypeText");
            Type(sender, e.PropertyName);
        }

        private void Type(object sender, string propertyName)
        {
            var handler = PropertyChanged;
            if (handler == null)
            {
                return;
            }
            handler(sender, new PropertyChangedEventArgs(propertyName));
        }

        public static string GetPathToTheFilesFolder(string packageFormFolder) {
            // Joins the package form folder with the subdirectory name from settings; Path.Combine
            // returns the second part alone if that part is rooted.
            return System.IO.Path.Combine(packageFormFolder, WzoryDrukowUstawienia.ExternalAttachmentsSettings.ExternalAttachmentsSubdirectoryName);
        }
    }
}
