/*
 * Holds one additional-information item of an electronic financial statement, made of a text
 * description and an attached package file, and reports changes to both through PropertyChanged.
 * Setting the description raises a notification only when the text differs, while setting the file
 * moves the change subscription from the old file to the new one so that edits inside the file
 * reach this entry's listeners. All notifications go through OnPropertyChanged, which reads the
 * handler field that the event accessors update atomically.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using DrukProject.Entities.Package;
using WzoryDrukowUstawienia;

namespace DrukProject.ElectronicFinancialStatements.AdditionalInformation
{
    public class AdditionalInformationEntry : INotifyPropertyChanged
    {
        private PropertyChangedEventHandler propertyChangedHandler;
        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                PropertyChangedEventHandler joinVariableForCompare;
                PropertyChangedEventHandler joinVariable2 = propertyChangedHandler;
                // Lock-free add: if another thread swaps the handler between the read and the
                // exchange, CompareExchange returns the newer value and the loop retries with it.
                do
                {
                    joinVariableForCompare = joinVariable2;
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(joinVariableForCompare, value);
                    joinVariable2 = System.Threading.Interlocked.CompareExchange(ref propertyChangedHandler, combined, joinVariableForCompare);
                }
                while (joinVariable2 != joinVariableForCompare);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEventHandler joinVariableForCompare;
                PropertyChangedEventHandler joinVariable2 = propertyChangedHandler;
                do
                {
                    joinVariableForCompare = joinVariable2;
                    PropertyChangedEventHandler remaining = (PropertyChangedEventHandler)Delegate.Remove(joinVariableForCompare, value);
                    joinVariable2 = System.Threading.Interlocked.CompareExchange(ref propertyChangedHandler, remaining, joinVariableForCompare);
                }
                while (joinVariable2 != joinVariableForCompare);
            }
        }

        private string description;
        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return description; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // string.Compare returns 0 for two nulls, so assigning null over null, or an equal
                // string, raises nothing.
                if (string.Compare(description, value) != 0)
                {
                    description = value;
                    OnPropertyChanged(this, vMJAEHVrG3IHZow8UYh.xN5KUjVaD4JR4uT79Fi.NZqnvtYrQg(13432));
                }
            }
        }

        private PackageFile file;
        public PackageFile File
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return file; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Unsubscribe from the file being replaced so that it stops driving this entry's
                // notifications.
                if (file != null)
                {
                    file.PropertyChanged -= new PropertyChangedEventHandler(OnFilePropertyChanged);
                }
                file = value;
                OnPropertyChanged(this, (string)GetString(13420));
                if (file != null)
                {
                    // Removing before adding keeps at most one subscription when the same file is
                    // assigned again.
                    file.PropertyChanged -= new PropertyChangedEventHandler(OnFilePropertyChanged);
                    file.PropertyChanged += new PropertyChangedEventHandler(OnFilePropertyChanged);
                }
            }
        }

        /// <summary>
        /// Raises the same id-13420 notification the File setter uses, then passes on the file's
        /// own property name with the file as sender.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFilePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, vMJAEHVrG3IHZow8UYh.xN5KUjVaD4JR4uT79Fi.NZqnvtYrQg(13420));
            OnPropertyChanged(sender, e.PropertyName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(object sender, string propertyName)
        {
            // Copying to a local keeps a handler removed on another thread from becoming null
            // between the check and the call.
            PropertyChangedEventHandler handler = propertyChangedHandler;
            if (handler != null)
            {
                handler(sender, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Joins the settings subdirectory name onto the given folder, so "forms" gives "forms"
        /// plus a separator plus that name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPathToTheFilesFolder(string packageFormFolder)
        {
            return Path.Combine(packageFormFolder, ElectronicFinancialStatementSettings.AdditionalInformationFilesSubdirectoryName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AdditionalInformationEntry()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static AdditionalInformationEntry()
        {
        }

        /// <summary>
        /// Forwards the numeric id unchanged and returns the result as object, so callers cast it,
        /// as the File setter does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetString(int id)
        {
            return vMJAEHVrG3IHZow8UYh.xN5KUjVaD4JR4uT79Fi.NZqnvtYrQg(id);
        }
    }
}
