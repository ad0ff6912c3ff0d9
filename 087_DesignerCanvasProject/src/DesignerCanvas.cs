// DesignerCanvas: the form page's control layer, a missing assembly of the maker (DesignerCanvasProject); only what the parts call.
using System.Windows.Controls;

namespace DesignerCanvasProject
{
    /// <summary>
    /// The canvas on which a page's template drawing and its controls are laid out.
    /// </summary>
    public class DesignerCanvas : Canvas
    {
    }
}
