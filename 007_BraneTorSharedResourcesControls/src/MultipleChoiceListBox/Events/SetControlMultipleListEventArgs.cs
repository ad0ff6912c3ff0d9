/*
 * Event data that pairs a control identifier with a list of MyItemMultipleChoice entries. The
 * identifier is fixed by the constructor, while the list can still be replaced afterwards.
 */
using System;
using System.Collections.Generic;
using DrukProject.Kontrolki;

namespace BraneTorSharedResources.Controls.MultipleChoiceListBox.Events
{
    public class SetControlMultipleListEventArgs : EventArgs
    {
        public string ControlId {get; }//identyfikator naszej kontrolki listbox
        public List<MyItemMultipleChoice> ControlMultipleChoiceList { get; set; }

        public SetControlMultipleListEventArgs(string controlId, List<MyItemMultipleChoice> controlMultipleChoiceList)
        {
            ControlId = controlId;
            ControlMultipleChoiceList = controlMultipleChoiceList;
        }
    }
}
