// Stand-in for the mshtml interop types (Microsoft.mshtml): the HTML document of a WebBrowser, only the members BraneTor calls.
namespace mshtml
{
    /// <summary>
    /// The document shown in a WebBrowser: its click handler and its window (whose <c>event</c> is the current event).
    /// </summary>
    public interface HTMLDocument
    {
        object onclick { get; set; }

        dynamic parentWindow { get; }
    }
}
