using System.Windows.Controls;

namespace DesignerCanvasProject
{
    /// <summary>
    /// The layer a form page is drawn on: the page's background canvas and the fields' elements
    /// are its children.
    /// </summary>
    public class DesignerCanvas : Canvas
    {
    }
}
