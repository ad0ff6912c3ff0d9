/*
 * Carries one RelatedForm as the payload of an event. The constructor stores its argument through
 * the public setter without checking it, so a null form reaches handlers unchanged, and a handler
 * can later replace the form.
 */
using DrukProject.Entities.Package;
using System.Runtime.CompilerServices;
using System.Security;
using System;

namespace BraneTor.PackageForms.Events
{
    public class AttachRelatedFormEventArgs : EventArgs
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
        public AttachRelatedFormEventArgs(RelatedForm relatedForm)
        {
            this.RelatedForm = relatedForm;
        }
    }
}
