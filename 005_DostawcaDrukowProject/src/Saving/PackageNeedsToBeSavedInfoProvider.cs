/*
 * Turns change notifications from a package and a forms provider into one PacakgeNeedsToBeSaved
 * event. StartMonitor swaps in new sources and detaches its handlers from the previous ones, while
 * StopMonitor detaches from and clears both. While attached, package property changes and the
 * provider's ThereAreChangesToSaveEvent are passed on with their original sender and arguments.
 */
using System;
using System.ComponentModel;
using DrukProject.Entities.Package;

namespace DostawcaDrukowProject.Saving
{
    public class PackageNeedsToBeSavedInfoProvider
    {
        /// <summary>
        /// Subscribers may get either PropertyChangedEventArgs or the provider's EventArgs, so
        /// check the type of e before casting it.
        /// </summary>
        public event EventHandler PacakgeNeedsToBeSaved;
        private Package mPackage;
        private Entities.DostawcaDrukow mFormsProvider;

        public void StartMonitor(Package package, Entities.DostawcaDrukow formsProvider)
        {
            if (mPackage != null)
            {
                mPackage.PropertyChanged -= package_PropertyChanged;
            }
            mPackage = package;
            if (mPackage != null)
            {
                // Removing before adding keeps a single subscription when the same package is
                // passed again, so one change raises the event once.
                mPackage.PropertyChanged -= package_PropertyChanged;
                mPackage.PropertyChanged += package_PropertyChanged;
            }
            if (mFormsProvider != null)
            {
                mFormsProvider.ThereAreChangesToSaveEvent -= formsActiveProvider_ThereAreChangesToSaveEvent;
            }
            mFormsProvider = formsProvider;
            if (mFormsProvider != null)
            {
                mFormsProvider.ThereAreChangesToSaveEvent -= formsActiveProvider_ThereAreChangesToSaveEvent;
                mFormsProvider.ThereAreChangesToSaveEvent += formsActiveProvider_ThereAreChangesToSaveEvent;
            }
        }

        public void StopMonitor()
        {
            if (mPackage != null)
            {
                mPackage.PropertyChanged -= package_PropertyChanged;
                mPackage = null;
            }
            if (mFormsProvider != null)
            {
                mFormsProvider.ThereAreChangesToSaveEvent -= formsActiveProvider_ThereAreChangesToSaveEvent;
                mFormsProvider = null;
            }
        }

        void formsActiveProvider_ThereAreChangesToSaveEvent(object sender, EventArgs e)
        {
            // Copying the delegate to a local before the null check keeps the call from hitting
            // null if the last subscriber leaves in between.
            var handler = PacakgeNeedsToBeSaved;
            if (handler == null)
            {
                return;
            }
            handler(sender, e);
        }

        void package_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This filter ignores only a PackageForm reporting DrukBylModyfikowany. Any other
            // property, or that name from another sender, is passed on.
            if (sender is PackageForm && e.PropertyName == nameof(PackageForm.DrukBylModyfikowany))
            {
                return;
            }
            var handler = PacakgeNeedsToBeSaved;
            if (handler == null)
            {
                return;
            }
            handler(sender, e);
        }
    }
}
