using System.Runtime.InteropServices;

namespace BraneTor.Kontrolki
{
    [ComVisible(true)]
    public class DHTMLEventHandler
    {
        private DHTMLEvent _evtHandler = null;
        private readonly mshtml.HTMLDocument doc = null;

        public DHTMLEvent Handler
        {
            get { return _evtHandler; }
            set { _evtHandler = value; }
        }

        public DHTMLEventHandler(mshtml.HTMLDocument doc)
        {
            this.doc = doc;
        }

        /// <summary>
        /// Dispatch id 0 makes Call the default member, so the document invokes it when this object
        /// is assigned as an event handler.
        /// </summary>
        [DispId(0)]
        public void Call()
        {
            // Handler must be set before the event fires.
            Handler.Invoke(doc.parentWindow.@event);
        }

    }
}
