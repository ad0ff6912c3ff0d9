/*
 * Carries the PackageForm an event refers to. It has two constructors: the parameterless one
 * leaves PackageForm null so it can be assigned later, and the other sets it at once.
 */
using DrukProject.Entities.Package;
using System.Runtime.CompilerServices;
using System;

namespace BraneTor.PackageForms.Events
{
    public class ManageAttachmentsEventArgs : EventArgs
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
        /// Nothing is assigned here, so PackageForm remains null until a caller sets it through the
        /// public setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ManageAttachmentsEventArgs()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ManageAttachmentsEventArgs(PackageForm packageForm)
        {
            this.PackageForm = packageForm;
        }
    }
}
