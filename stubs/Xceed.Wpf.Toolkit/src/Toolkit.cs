// Stand-in for the Extended WPF Toolkit (Xceed.Wpf.Toolkit), not served by any registry: only the members the parts call,
// plain WPF controls underneath; the mask is checked by System.ComponentModel.MaskedTextProvider.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>A text box that shows a hint while it is empty.</summary>
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register(nameof(Watermark), typeof(object), typeof(WatermarkTextBox));

        public object Watermark
        {
            get { return GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }
    }

    /// <summary>A combo box that shows a hint while nothing is chosen.</summary>
    public class WatermarkComboBox : ComboBox
    {
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register(nameof(Watermark), typeof(object), typeof(WatermarkComboBox));

        public object Watermark
        {
            get { return GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }
    }

    /// <summary>A text box whose text follows a mask (the mask syntax of System.ComponentModel.MaskedTextProvider).</summary>
    public class MaskedTextBox : TextBox
    {
        public static readonly DependencyProperty MaskProperty =
            DependencyProperty.Register(nameof(Mask), typeof(string), typeof(MaskedTextBox));

        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        /// <summary>True when every required position of the mask is filled by the text.</summary>
        public bool IsMaskFull
        {
            get
            {
                if (string.IsNullOrEmpty(Mask))
                    return true;
                var provider = new MaskedTextProvider(Mask);
                return provider.Set(Text ?? string.Empty) && provider.MaskCompleted;
            }
        }
    }
}
