/*
 * Carries a PackageForm for an event. It has a parameterless constructor that leaves the form null
 * and a second one that sets it immediately.
 */
using DrukProject.Entities.Package;
using System.Runtime.CompilerServices;
using System.Security;
using System;

namespace BraneTor.PackageForms.Events
{
    public class ShowPackageFormEventArgs : EventArgs
    {
        private PackageForm mPackageForm;
        public PackageForm PackageForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mPackageForm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mPackageForm = value; }
        }


        /// <summary>
        /// Lets a caller create the arguments first and fill in PackageForm afterwards through the
        /// public setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ShowPackageFormEventArgs()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ShowPackageFormEventArgs(PackageForm packageForm)
        {
            this.PackageForm = packageForm;
        }
    }
}
