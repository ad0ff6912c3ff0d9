using System.Windows.Controls;

namespace BraneTorSumator.Views
{
    /// <summary>
    /// The summation tool's control, which the main window shows in its message window (006 SumatorHelper places and
    /// sizes that window after it).
    /// </summary>
    public partial class SumatorControl : UserControl
    {
    }
}
