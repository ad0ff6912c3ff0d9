/*
 * Carries the single PackageForm an event refers to. The constructor stores it through the public
 * setter, which also lets a handler replace it later, and a null argument is kept as is.
 */
using DrukProject.Entities.Package;
using System.Runtime.CompilerServices;
using System.Security;
using System;

namespace BraneTor.PackageForms.Events
{
    public class DetachPackageFormEventArgs : EventArgs
    {
        private PackageForm mPackageForm;
        public PackageForm PackageForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mPackageForm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mPackageForm = value; }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DetachPackageFormEventArgs(PackageForm packageForm)
        {
            this.PackageForm = packageForm;
        }
    }
}
