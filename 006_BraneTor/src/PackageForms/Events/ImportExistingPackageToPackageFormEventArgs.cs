/*
 * Bundles a RelatedForm and a PackageForm for one event. No constructor is declared, so only the
 * implicit parameterless one exists. Both properties start null until the caller sets them, for
 * example with an object initializer.
 */
using DrukProject.Entities.Package;
using System.Runtime.CompilerServices;
using System;

namespace BraneTor.PackageForms.Events
{
    public class ImportExistingPackageToPackageFormEventArgs : EventArgs
    {
        private RelatedForm mRelatedForm;
        public RelatedForm RelatedForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mRelatedForm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mRelatedForm = value; }
        }


        private PackageForm mPackageForm;
        public PackageForm PackageForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mPackageForm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mPackageForm = value; }
        }
    }
}
