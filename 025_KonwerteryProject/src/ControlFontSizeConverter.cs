/*
 * Finds the largest whole-step font size, counting down from a requested size, at which a
 * control's text fits inside the control's area less its padding. Convert takes the text from
 * values[0], the starting size from values[1] and the control from values[2], and caches the font,
 * padding and available space in instance fields. FindFontSize then tries smaller sizes against
 * those fields through TextSize, so Convert must fill them before either helper runs.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using System.Windows.Media;

namespace KonwerteryProject
{
    public class ControlFontSizeConverter : IMultiValueConverter
    {
        string text;
        FlowDirection flowDirection;
        FontFamily fontFamily;
        FontStyle fontStyle;
        FontWeight fontWeight;
        FontStretch fontStretch;
        double fontSize;
        Brush foreground;
        Thickness padding;

        double totalControlWidth;
        double totalControlHeight;
        double controlInsideHeight;

        double multiLineEmptySpace;
        double singleLineEmptySpace;

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything other than a Control in the third slot gives 1.0 and nothing is measured.
            Control control = values[2] as Control;

            if (control == null)
            {
                return 1.0;
            }

            text = values[0] == null ? string.Empty : values[0].ToString();

            flowDirection = control.FlowDirection;
            fontFamily = (FontFamily)control.FontFamily;
            fontStyle = control.FontStyle;
            fontWeight = control.FontWeight;
            fontStretch = control.FontStretch;

            // A size that does not parse as a double falls back to 15.
            if (double.TryParse(values[1].ToString(), out fontSize))
            {
                fontSize = fontSize;
            }
            else
            {
                fontSize = 15;
            }
            foreground = (Brush)control.Foreground;

            if (control is TextBox)
            {
                padding = (control as TextBox).Padding;
            }
            else if (control is Button)
            {
                // Buttons get a fixed 3-unit padding on every side rather than their own Padding.
                padding = new Thickness(3);
            }
            else
            {
                padding = control.Padding;
            }

            // An explicit Width or Height wins, and NaN (auto size) falls back to the rendered
            // size.
            totalControlWidth = double.IsNaN(control.Width) ? control.ActualWidth : control.Width;
            totalControlHeight = double.IsNaN(control.Height) ? control.ActualHeight : control.Height;

            // This is nonzero only for a wrapping TextBox, where it becomes the wrap width, e.g.
            // width 200 with padding 5 and 5 gives 200-5-5-10 = 180.
            if (!(control is TextBox) || (control as TextBox).TextWrapping == TextWrapping.NoWrap)
            {
                singleLineEmptySpace = 0;
            }
            else
            {
                singleLineEmptySpace = totalControlWidth - padding.Left - padding.Right - 10;
            }
            // This uses the requested size, not the trial size, e.g. width 200, padding 5 and 5,
            // fontSize 20 gives 180.
            multiLineEmptySpace = totalControlWidth - padding.Left - padding.Right - fontSize / 2;
            controlInsideHeight = totalControlHeight - padding.Top - padding.Bottom;

            return FindFontSize();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        private double FindFontSize()
        {
            double emSize = fontSize;

            // The size drops by 1 per failed try, e.g. from 15, if 12 is the first size that fits
            // it is returned after three failures. Reaching zero or below gives 1.
            while (TextSize(emSize) == false)
            {
                emSize--;

                if (!(emSize > 0))
                {
                    return 1;
                }
            }

            return emSize;
        }

        private bool TextSize(double emSize)
        {
            FormattedText formattedText;

            string tempText = text;
            if (text.EndsWith(Environment.NewLine))
            {
                tempText = text + "&#13;";
            }

            formattedText = new FormattedText(
                tempText,
            System.Globalization.CultureInfo.CurrentCulture,
                flowDirection,
                new Typeface(
                  fontFamily,
                  fontStyle,
                  fontWeight,
                  fontStretch),
                emSize,
                foreground);

            // A positive wrap width lets the text wrap, so only height decides. Otherwise the
            // unwrapped line must fit the width, and a narrow wrapping TextBox with a non-positive
            // wrap width is also width-checked.
            if (singleLineEmptySpace > 0)
            {
                formattedText.MaxTextWidth = singleLineEmptySpace;
                formattedText.Trimming = TextTrimming.None;
            }
            else if (!(multiLineEmptySpace >= formattedText.Width))
            {
                return false;
            }

            // The measured height, wrapped or not, must fit the padded inside height.
            return controlInsideHeight >= formattedText.Height;
        }
    }
}
