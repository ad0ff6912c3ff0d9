/*
 * Event data holding a control identifier along with KodSlownika and WartoscSlownika strings. All
 * three are set by the constructor and stay writable afterwards, unlike the read-only ControlId of
 * SetControlMultipleListEventArgs.
 */
using System;

namespace BraneTorSharedResources.Controls.Slownik.Events
{
    public class SetControlDictionaryEventArgs : EventArgs
    {
        public string ControlId { get; set; }
        public string KodSlownika { get; set; }
        public string WartoscSlownika { get; set; }

        public SetControlDictionaryEventArgs(string controlId, string kodSlownika, string wartoscSlownika)
        {
            ControlId = controlId;
            KodSlownika = kodSlownika;
            WartoscSlownika = wartoscSlownika;
        }
    }
}
