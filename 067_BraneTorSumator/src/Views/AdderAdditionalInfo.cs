using System.Windows.Controls;

namespace BraneTorSumator.Views
{
    /// <summary>
    /// The additional content of the summation window's header, beside its title (006 SumatorHelper); its text is not in
    /// the sources.
    /// </summary>
    public class AdderHeaderAdditionalInfo : UserControl
    {
    }

    /// <summary>
    /// The additional content of the summation window's footer, beside its buttons (006 SumatorHelper); its text is not
    /// in the sources.
    /// </summary>
    public class AdderFooterAdditionalInfo : UserControl
    {
    }
}
