// Stand-in for the Aspose.Pdf paragraph model (Aspose.PDF for .NET, paid licence, not served): tables, stamps, colours and borders that the reports build, laid out with PDFsharp.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Aspose.Pdf.Text;
using PdfSharp.Drawing;

namespace Aspose.Pdf
{
    public enum HorizontalAlignment
    {
        None,
        Left,
        Center
    }

    public enum VerticalAlignment
    {
        None,
        Center,
        Bottom
    }

    public enum BorderSide
    {
        All
    }

    public sealed class Color
    {
        private Color(XColor value)
        {
            Value = value;
        }

        internal XColor Value { get; }

        public static Color Black => new Color(XColors.Black);

        public static Color LightGray => new Color(XColors.LightGray);

        public static Color Green => new Color(XColors.Green);

        public static Color Red => new Color(XColors.Red);
    }

    public class BorderInfo
    {
        public BorderInfo(BorderSide borderSide, float borderWidth, Color borderColor)
        {
            Pen = new XPen(borderColor.Value, borderWidth);
        }

        internal XPen Pen { get; }
    }

    public abstract class BaseParagraph
    {
        public MarginInfo Margin { get; set; } = new MarginInfo();

        public HorizontalAlignment HorizontalAlignment { get; set; }

        internal abstract void Layout(Flow flow);
    }

    public class Paragraphs
    {
        private readonly List<BaseParagraph> items = new List<BaseParagraph>();

        internal int Count => items.Count;

        internal BaseParagraph this[int index] => items[index];

        public void Add(BaseParagraph paragraph) => items.Add(paragraph);
    }

    public class Table : BaseParagraph
    {
        public BorderInfo Border { get; set; }

        public BorderInfo DefaultCellBorder { get; set; }

        public TextState DefaultCellTextState { get; set; } = new TextState();

        public MarginInfo DefaultCellPadding { get; set; } = new MarginInfo();

        /// <summary>Column widths in points, separated by spaces.</summary>
        public string ColumnWidths { get; set; } = string.Empty;

        public Rows Rows { get; } = new Rows();

        internal override void Layout(Flow flow)
        {
            double[] widths = ColumnWidths.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                                          .Select(w => double.Parse(w.Replace(',', '.'), CultureInfo.InvariantCulture)).ToArray();
            int columns = Math.Max(widths.Length, Rows.Max(r => (int?)r.Cells.Count) ?? 0);
            if (widths.Length < columns)
            {
                double free = flow.Width - Margin.Left - Margin.Right - widths.Sum();
                widths = widths.Concat(Enumerable.Repeat(Math.Max(free, 0) / (columns - widths.Length), columns - widths.Length)).ToArray();
            }
            double left = flow.Left + Margin.Left;
            flow.Y += Margin.Top;
            double top = flow.Y;
            foreach (Row row in Rows)
            {
                double height = row.Height(flow.Graphics, widths, this);
                if (!flow.Fits(height))
                {
                    DrawBorder(flow.Graphics, left, top, widths.Sum(), flow.Y);
                    flow.NewPage();
                    top = flow.Y;
                }
                row.Draw(flow.Graphics, left, flow.Y, widths, height, this);
                flow.Y += height;
            }
            DrawBorder(flow.Graphics, left, top, widths.Sum(), flow.Y);
            flow.Y += Margin.Bottom;
        }

        private void DrawBorder(XGraphics graphics, double left, double top, double width, double bottom)
        {
            if (Border != null && bottom > top)
            {
                graphics.DrawRectangle(Border.Pen, left, top, width, bottom - top);
            }
        }
    }

    public class Rows : IEnumerable<Row>
    {
        private readonly List<Row> items = new List<Row>();

        internal int Count => items.Count;

        public Row Add()
        {
            Row row = new Row();
            items.Add(row);
            return row;
        }

        public IEnumerator<Row> GetEnumerator() => items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Row
    {
        public double FixedRowHeight { get; set; }

        public double MinRowHeight { get; set; }

        public Color BackgroundColor { get; set; }

        public Cells Cells { get; } = new Cells();

        internal double Height(XGraphics graphics, double[] widths, Table table)
        {
            if (FixedRowHeight > 0)
            {
                return FixedRowHeight;
            }
            MarginInfo padding = table.DefaultCellPadding;
            double content = Cells.Select((c, i) => c.TextHeight(graphics, widths[i] - padding.Left - padding.Right, table)).DefaultIfEmpty(0).Max();
            return Math.Max(MinRowHeight, content + padding.Top + padding.Bottom);
        }

        internal void Draw(XGraphics graphics, double left, double top, double[] widths, double height, Table table)
        {
            if (BackgroundColor != null)
            {
                graphics.DrawRectangle(new XSolidBrush(BackgroundColor.Value), left, top, widths.Sum(), height);
            }
            double x = left;
            for (int i = 0; i < Cells.Count; i++)
            {
                Cells[i].Draw(graphics, new XRect(x, top, widths[i], height), table);
                x += widths[i];
            }
        }
    }

    public class Cells
    {
        private readonly List<Cell> items = new List<Cell>();

        internal int Count => items.Count;

        internal Cell this[int index] => items[index];

        internal IEnumerable<TResult> Select<TResult>(Func<Cell, int, TResult> selector) => items.Select(selector);

        public Cell Add(string text)
        {
            Cell cell = new Cell(text);
            items.Add(cell);
            return cell;
        }
    }

    public class Cell
    {
        private readonly string text;

        internal Cell(string text)
        {
            this.text = text ?? string.Empty;
        }

        public TextState DefaultCellTextState { get; set; } = new TextState();

        public VerticalAlignment VerticalAlignment { get; set; }

        public HorizontalAlignment Alignment { get; set; }

        internal double TextHeight(XGraphics graphics, double width, Table table)
        {
            XFont font = TextState.XFontOf(DefaultCellTextState, table.DefaultCellTextState);
            return TextLines.Wrap(graphics, text, font, width).Count * font.GetHeight();
        }

        internal void Draw(XGraphics graphics, XRect area, Table table)
        {
            if (table.DefaultCellBorder != null)
            {
                graphics.DrawRectangle(table.DefaultCellBorder.Pen, area);
            }
            MarginInfo padding = table.DefaultCellPadding;
            XFont font = TextState.XFontOf(DefaultCellTextState, table.DefaultCellTextState);
            double width = area.Width - padding.Left - padding.Right;
            List<string> lines = TextLines.Wrap(graphics, text, font, width);
            double block = lines.Count * font.GetHeight();
            double y = VerticalAlignment == VerticalAlignment.Center ? area.Y + (area.Height - block) / 2
                     : VerticalAlignment == VerticalAlignment.Bottom ? area.Bottom - padding.Bottom - block
                     : area.Y + padding.Top;
            graphics.Save();
            graphics.IntersectClip(area);
            TextLines.Draw(graphics, lines, font, TextState.BrushOf(DefaultCellTextState, table.DefaultCellTextState), area.X + padding.Left, y, width, Alignment);
            graphics.Restore();
        }
    }

    public abstract class Stamp
    {
        public double BottomMargin { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        internal abstract void Draw(XGraphics graphics, PageInfo page);
    }

    public class TextStamp : Stamp
    {
        private readonly string value;

        public TextStamp(string value)
        {
            this.value = value ?? string.Empty;
        }

        public TextState TextState { get; } = new TextState();

        internal override void Draw(XGraphics graphics, PageInfo page)
        {
            XFont font = TextState.XFontOf(TextState);
            double height = font.GetHeight();
            double y = VerticalAlignment == VerticalAlignment.Bottom ? page.Height - BottomMargin - height
                     : VerticalAlignment == VerticalAlignment.Center ? (page.Height - height) / 2 : 0;
            TextLines.Draw(graphics, new List<string> { value }, font, TextState.BrushOf(TextState), 0, y, page.Width, HorizontalAlignment);
        }
    }

    /// <summary>Where the layout stands: a page, and the height used on it so far.</summary>
    internal class Flow
    {
        private XGraphics graphics;

        internal Flow(Page page, double y)
        {
            Page = page;
            Y = y;
        }

        internal Page Page { get; private set; }

        internal double Y { get; set; }

        internal XGraphics Graphics => graphics ?? (graphics = Page.Graphics());

        internal double Left => Page.PageInfo.Margin.Left;

        internal double Width => Page.PageInfo.Width - Page.PageInfo.Margin.Left - Page.PageInfo.Margin.Right;

        /// <summary>Whether a block of this height fits below Y; at the top of a page anything fits.</summary>
        internal bool Fits(double height) => Y + height <= Page.Bottom || Y <= Page.Top;

        internal void NewPage()
        {
            graphics?.Dispose();
            graphics = null;
            Page = Page.NextPage(Y);
            Y = Page.Top;
        }

        internal void Close()
        {
            graphics?.Dispose();
            Page.EndAt(Y);
        }
    }

    internal static class TextLines
    {
        internal static List<string> Wrap(XGraphics graphics, string text, XFont font, double width)
        {
            List<string> lines = new List<string>();
            foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
            {
                string line = string.Empty;
                foreach (string word in paragraph.Split(' '))
                {
                    string longer = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && graphics.MeasureString(longer, font).Width > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                    {
                        line = longer;
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        internal static void Draw(XGraphics graphics, List<string> lines, XFont font, XBrush brush, double left, double top, double width, HorizontalAlignment alignment)
        {
            foreach (string line in lines)
            {
                double lineWidth = graphics.MeasureString(line, font).Width;
                double x = alignment == HorizontalAlignment.Center ? left + (width - lineWidth) / 2 : left;
                graphics.DrawString(line, font, brush, x, top, XStringFormats.TopLeft);
                top += font.GetHeight();
            }
        }
    }
}
