// Stand-in for Aspose.Pdf.Text (Aspose.PDF for .NET, paid licence, not served): text fragments, text state and fonts that the reports use, drawn with PDFsharp.
using System;
using System.Linq;
using PdfSharp.Drawing;

namespace Aspose.Pdf.Text
{
    [Flags]
    public enum FontStyles
    {
        Regular = 0,
        Bold = 1
    }

    public class Font
    {
        internal Font(string fontName)
        {
            FontName = fontName;
        }

        public string FontName { get; }
    }

    public static class FontRepository
    {
        /// <summary>
        /// Any name gives a Font here, unlike Aspose.Pdf, which throws when it finds no such font.
        /// </summary>
        public static Font FindFont(string fontName) => new Font(fontName);
    }

    /// <summary>Text settings; what is left unset here is taken from the next, wider state (a cell's from its table's).</summary>
    public class TextState
    {
        public Font Font { get; set; }

        public float FontSize { get; set; }

        public FontStyles FontStyle { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public Color ForegroundColor { get; set; }

        internal static XFont XFontOf(params TextState[] states)
        {
            string name = states.Select(s => s.Font?.FontName).FirstOrDefault(n => n != null) ?? "Arial";
            double size = states.Select(s => (double)s.FontSize).FirstOrDefault(f => f > 0);
            bool bold = states.Any(s => s.FontStyle.HasFlag(FontStyles.Bold));
            return new XFont(name, size > 0 ? size : 12, bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
        }

        internal static XBrush BrushOf(params TextState[] states)
        {
            Color color = states.Select(s => s.ForegroundColor).FirstOrDefault(c => c != null);
            return color != null ? new XSolidBrush(color.Value) : XBrushes.Black;
        }
    }

    public class TextFragment : BaseParagraph
    {
        private readonly string text;

        public TextFragment(string text)
        {
            this.text = text ?? string.Empty;
        }

        public TextState TextState { get; set; } = new TextState();

        internal override void Layout(Flow flow)
        {
            XFont font = TextState.XFontOf(TextState);
            double width = flow.Width - Margin.Left - Margin.Right;
            var lines = TextLines.Wrap(flow.Graphics, text, font, width);
            double height = lines.Count * font.GetHeight();
            flow.Y += Margin.Top;
            if (!flow.Fits(height))
            {
                flow.NewPage();
            }
            HorizontalAlignment alignment = HorizontalAlignment != HorizontalAlignment.None ? HorizontalAlignment : TextState.HorizontalAlignment;
            TextLines.Draw(flow.Graphics, lines, font, TextState.BrushOf(TextState), flow.Left + Margin.Left, flow.Y, width, alignment);
            flow.Y += height + Margin.Bottom;
        }
    }
}
