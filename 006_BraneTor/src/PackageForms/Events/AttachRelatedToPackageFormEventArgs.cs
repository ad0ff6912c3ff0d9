/*
 * Carries two references for one event: a RelatedForm and the PackageForm it is paired with. The
 * constructor assigns both through their setters in argument order. Neither value is checked, so
 * nulls pass straight through to whatever handler reads them.
 */
using DrukProject.Entities.Package;
using System.Runtime.CompilerServices;
using System.Security;
using System;

namespace BraneTor.PackageForms.Events
{
    public class AttachRelatedToPackageFormEventArgs : EventArgs
    {
        private RelatedForm mRelatedForm;
        public RelatedForm RelatedForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mRelatedForm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mRelatedForm = value; }
        }

        
        /// <summary>
        /// Both properties stay writable after construction, so a handler can swap either one
        /// before later handlers see the arguments.
        /// </summary>
        private PackageForm mPackageForm;
        public PackageForm PackageForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mPackageForm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mPackageForm = value; }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public AttachRelatedToPackageFormEventArgs(RelatedForm relatedForm,  PackageForm packageForm)
        {
            this.RelatedForm = relatedForm;
            this.PackageForm = packageForm;
        }
    }
}
