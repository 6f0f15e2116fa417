// Stands in for PdfBrush, PdfSolidBrush, PdfBrushes, PdfPen, PdfImage, PdfBitmap,
// PdfHTMLTextElement and PdfMetafileLayoutFormat of Syncfusion.Pdf.Graphics: only the members
// ScenarioManagerController calls, each handing on to the matching PDFsharp type.
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    public abstract class PdfBrush
    {
        internal abstract XBrush XBrush { get; }
    }

    public class PdfSolidBrush : PdfBrush
    {
        readonly XSolidBrush brush;

        public PdfSolidBrush(Color color)
        {
            brush = new XSolidBrush(XColor.FromArgb(color.A, color.R, color.G, color.B));
        }

        internal override XBrush XBrush { get { return brush; } }
    }

    public static class PdfBrushes
    {
        public static PdfBrush Blue { get { return new PdfSolidBrush(Color.Blue); } }
    }

    public class PdfPen
    {
        public PdfPen(Color color, float width)
        {
            XPen = new XPen(XColor.FromArgb(color.A, color.R, color.G, color.B), width);
        }

        internal XPen XPen { get; private set; }
    }

    public abstract class PdfImage
    {
        internal XImage XImage { get; set; }
    }

    /// <summary>A raster image (PNG, JPEG, ...) read with PDFsharp.</summary>
    public class PdfBitmap : PdfImage
    {
        public PdfBitmap(string path)
        {
            XImage = XImage.FromFile(path);
        }

        public PdfBitmap(Stream stream)
        {
            // A copy from the stream's start (a freshly written stream stands at its end), so the
            // image stays readable after the caller closes its stream.
            stream.Position = 0;
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            XImage = XImage.FromStream(copy);
        }
    }

    /// <summary>Draws the text of a piece of HTML (tags dropped, entities decoded), wrapped in the given rectangle.</summary>
    public class PdfHTMLTextElement
    {
        readonly string text;
        readonly PdfFont font;
        readonly PdfBrush brush;

        public PdfHTMLTextElement(string htmlText, PdfFont font, PdfBrush brush)
        {
            text = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(htmlText ?? string.Empty, "<[^>]*>", " "), @"\s+", " ")).Trim();
            this.font = font;
            this.brush = brush;
        }

        public void Draw(PdfPage page, RectangleF layoutRectangle, PdfMetafileLayoutFormat format)
        {
            page.Graphics.DrawString(text, font, brush, layoutRectangle, null);
        }
    }

    public class PdfMetafileLayoutFormat
    {
    }
}
