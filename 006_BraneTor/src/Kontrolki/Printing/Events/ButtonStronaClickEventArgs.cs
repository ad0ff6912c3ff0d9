/*
 * Carries the page entry whose button was clicked, from the page-button control to its event
 * subscribers.
 */
using System;
using BraneTor.Kontrolki.Printing.Entities;

namespace BraneTor.Kontrolki.Printing.Events
{
    public class ButtonStronaClickEventArgs : EventArgs
    {
        public PageNumberInfo PageNumberInfo { get; set; }
        public ButtonStronaClickEventArgs(PageNumberInfo pageNumberInfo)
        {
            PageNumberInfo = pageNumberInfo;
        }
    }
}
