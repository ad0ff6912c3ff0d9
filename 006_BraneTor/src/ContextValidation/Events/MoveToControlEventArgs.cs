/*
 * Carries the form identifier and control identifier that the validation window hands back when
 * the user asks to jump to a field.
 */
using System;

namespace BraneTor.ContextValidation.Events
{
    public class MoveToControlEventArgs : EventArgs
    {
        public Guid PackageFormId { get; set; }
        public String ControlId { get; set; }

        public MoveToControlEventArgs(Guid packageFormId, string controlId)
        {
            this.PackageFormId = packageFormId;
            this.ControlId = controlId;
        }


    }
}
