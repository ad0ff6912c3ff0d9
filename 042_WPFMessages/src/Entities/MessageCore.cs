using System.Windows;
using System.Windows.Controls;

namespace WPFMessages.Entities
{
    /// <summary>
    /// Builds the text blocks that message windows show.
    /// </summary>
    public static class MessageCore
    {
        /// <summary>
        /// An empty text block, e.g. for a progress log; wrap breaks long lines.
        /// </summary>
        public static TextBlock GenerateTextBlock(bool wrap)
        {
            return new TextBlock
            {
                TextWrapping = wrap ? TextWrapping.Wrap : TextWrapping.NoWrap,
                Margin = new Thickness(5)
            };
        }

        public static TextBlock GenerateTextBlock(string text)
        {
            return GenerateTextBlock(text, true);
        }

        public static TextBlock GenerateTextBlock(string text, bool wrap)
        {
            TextBlock textBlock = GenerateTextBlock(wrap);
            textBlock.Text = text ?? string.Empty;
            return textBlock;
        }
    }
}
