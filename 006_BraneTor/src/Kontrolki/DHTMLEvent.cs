/*
 * Declares a handler type whose argument is an MSHTML event object.
 */
namespace BraneTor.Kontrolki
{
	public delegate void DHTMLEvent(mshtml.IHTMLEventObj e);
}
