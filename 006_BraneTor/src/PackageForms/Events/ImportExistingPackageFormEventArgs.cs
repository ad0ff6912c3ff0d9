/*
 * Carries one RelatedForm for an event. The only constructor requires it and stores it through the
 * writable property without checking, so a null argument is kept unchanged.
 */
using DrukProject.Entities.Package;
using System.Runtime.CompilerServices;
using System;

namespace BraneTor.PackageForms.Events
{
    public class ImportExistingPackageFormEventArgs : EventArgs
    {
        private RelatedForm mRelatedForm;
        public RelatedForm RelatedForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mRelatedForm; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mRelatedForm = value; }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImportExistingPackageFormEventArgs(RelatedForm relatedForm)
        {
            this.RelatedForm = relatedForm;
        }
    }
}
