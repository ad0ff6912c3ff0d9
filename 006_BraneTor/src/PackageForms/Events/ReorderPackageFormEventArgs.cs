/*
 * Describes a request to move a PackageForm. It carries the form together with a ReorderDirection
 * value, and the constructor fills both, while the setters still let a handler change either one
 * afterwards.
 */
using BraneTor.PackageForms.Enums;
using DrukProject.Entities.Package;
using System.Runtime.CompilerServices;
using System.Security;
using System;

namespace BraneTor.PackageForms.Events
{
    public class ReorderPackageFormEventArgs : EventArgs
    {
        private PackageForm mPackageForm;
        public PackageForm PackageForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mPackageForm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mPackageForm = value; }
        }


        private ReorderDirection mReorderDirection;
        public ReorderDirection ReoderDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mReorderDirection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mReorderDirection = value; }
        }


        /// <summary>
        /// Both values go through their setters unchecked. Because ReorderDirection is an enum, any
        /// integer cast to it, including one matching no defined member, is stored and passed on as
        /// is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReorderPackageFormEventArgs(PackageForm packageForm, ReorderDirection reorderDirection)
        {
            this.PackageForm = packageForm;
            this.ReoderDirection = reorderDirection;
        }
    }
}
