/*
 * Holds two PackageForm references for one event: the form to detach and its parent. The
 * constructor sets both, and they stay writable afterwards.
 */
using DrukProject.Entities.Package;
using System.Runtime.CompilerServices;
using System.Security;
using System;

namespace BraneTor.PackageForms.Events
{
    public class DetachPackageFormFromParentEventArgs : EventArgs
    {
        private PackageForm mParentForm;
        public PackageForm ParentForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mParentForm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mParentForm = value; }
        }


        private PackageForm mFormToDetach;
        public PackageForm FormToDetach
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mFormToDetach; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mFormToDetach = value; }
        }


        /// <summary>
        /// The parameters come child first, then parent, which is the reverse of the property
        /// declaration order. Both are PackageForm, so passing them swapped still compiles and
        /// silently inverts the relationship.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DetachPackageFormFromParentEventArgs(PackageForm formToDetach, PackageForm parentForm)
        {
            this.FormToDetach = formToDetach;
            this.ParentForm = parentForm;
        }
    }
}
