// Stands in for PdfFont, PdfTrueTypeFont, PdfStandardFont and PdfFontFamily of
// Syncfusion.Pdf.Graphics: only the members ScenarioManagerController calls. Each font is a
// PDFsharp XFont; its face comes from the font files on this machine (SystemFontResolver).
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Syncfusion.Pdf.Graphics
{
    public abstract class PdfFont
    {
        static XGraphics measureContext;

        internal PdfFont(string family, float size, bool bold, bool italic, bool unicode)
        {
            SystemFontResolver.Install();
            XFontStyleEx style = (bold ? XFontStyleEx.Bold : XFontStyleEx.Regular) | (italic ? XFontStyleEx.Italic : XFontStyleEx.Regular);
            XFont = new XFont(family, size, style, new XPdfFontOptions(unicode ? PdfFontEncoding.Unicode : PdfFontEncoding.WinAnsi));
        }

        internal XFont XFont { get; private set; }

        /// <summary>Line height in points.</summary>
        internal float Height { get { return (float)XFont.GetHeight(); } }

        public SizeF MeasureString(string text)
        {
            return new SizeF(Width(text), Height);
        }

        /// <summary>Size of the text wrapped at word breaks to the given width.</summary>
        public SizeF MeasureString(string text, float width)
        {
            List<string> lines = Wrap(text, width);
            float widest = 0;
            foreach (string line in lines)
                widest = System.Math.Max(widest, Width(line));
            return new SizeF(widest, lines.Count * Height);
        }

        internal float Width(string text)
        {
            if (string.IsNullOrEmpty(text))
                return 0;
            if (measureContext == null)
                measureContext = XGraphics.CreateMeasureContext(new XSize(PdfDocument.PageWidth, PdfDocument.PageHeight), XGraphicsUnit.Point, XPageDirection.Downwards);
            return (float)measureContext.MeasureString(text, XFont).Width;
        }

        /// <summary>Splits the text into lines no wider than width, breaking at spaces and line breaks.</summary>
        internal List<string> Wrap(string text, float width)
        {
            var lines = new List<string>();
            foreach (string paragraph in (text ?? string.Empty).Replace("\r\n", "\n").Split('\n'))
            {
                string line = null;
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line == null ? word : line + " " + word;
                    if (line != null && Width(candidate) > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                    {
                        line = candidate;
                    }
                }
                lines.Add(line);
            }
            return lines;
        }
    }

    public class PdfTrueTypeFont : PdfFont
    {
        public PdfTrueTypeFont(Font font)
            : this(font, false)
        {
        }

        /// <param name="unicode">True writes the text with Unicode encoding, false with WinAnsi.</param>
        public PdfTrueTypeFont(Font font, bool unicode)
            : base(font.FontFamily.Name, font.SizeInPoints, font.Bold, font.Italic, unicode)
        {
        }
    }

    public class PdfStandardFont : PdfFont
    {
        public PdfStandardFont(PdfFontFamily fontFamily, float size)
            : base(fontFamily.ToString(), size, false, false, false)
        {
        }
    }

    public enum PdfFontFamily
    {
        Helvetica
    }
}
