// Stands in for PdfGraphics, PdfStringFormat, PdfTextAlignment and PdfVerticalAlignment of
// Syncfusion.Pdf.Graphics: only the members ScenarioManagerController calls. Drawing calls are
// recorded and replayed onto a PDFsharp XGraphics when the document is saved.
using System;
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    public class PdfGraphics
    {
        readonly List<Action<XGraphics>> operations = new List<Action<XGraphics>>();

        internal PdfGraphics(SizeF clientSize)
        {
            ClientSize = clientSize;
        }

        public SizeF ClientSize { get; private set; }

        /// <summary>Draws one line of text with its top-left corner at the point.</summary>
        public void DrawString(string s, PdfFont font, PdfBrush brush, PointF point)
        {
            if (string.IsNullOrEmpty(s))
                return;
            operations.Add(g => g.DrawString(s, font.XFont, brush.XBrush, point.X, point.Y, XStringFormats.TopLeft));
        }

        /// <summary>Draws the text wrapped at word breaks to the rectangle's width, aligned by the format.</summary>
        public void DrawString(string s, PdfFont font, PdfBrush brush, RectangleF layoutRectangle, PdfStringFormat format)
        {
            if (string.IsNullOrEmpty(s))
                return;
            format = format ?? new PdfStringFormat();
            List<string> lines = font.Wrap(s, layoutRectangle.Width);
            float lineHeight = font.Height;
            float top = layoutRectangle.Y;
            if (format.LineAlignment == PdfVerticalAlignment.Middle)
                top += (layoutRectangle.Height - lines.Count * lineHeight) / 2;
            else if (format.LineAlignment == PdfVerticalAlignment.Bottom)
                top += layoutRectangle.Height - lines.Count * lineHeight;
            var xformat = new XStringFormat
            {
                Alignment = format.Alignment == PdfTextAlignment.Center ? XStringAlignment.Center
                    : format.Alignment == PdfTextAlignment.Right ? XStringAlignment.Far : XStringAlignment.Near,
                LineAlignment = XLineAlignment.Near
            };
            for (int i = 0; i < lines.Count; i++)
            {
                var rect = new XRect(layoutRectangle.X, top + i * lineHeight, layoutRectangle.Width, lineHeight);
                string line = lines[i];
                operations.Add(g => g.DrawString(line, font.XFont, brush.XBrush, rect, xformat));
            }
        }

        public void DrawImage(PdfImage image, PointF point, SizeF size)
        {
            operations.Add(g => g.DrawImage(image.XImage, point.X, point.Y, size.Width, size.Height));
        }

        internal void DrawRectangle(PdfPen pen, PdfBrush brush, RectangleF rect)
        {
            if (brush != null)
                operations.Add(g => g.DrawRectangle(brush.XBrush, rect.X, rect.Y, rect.Width, rect.Height));
            if (pen != null)
                operations.Add(g => g.DrawRectangle(pen.XPen, rect.X, rect.Y, rect.Width, rect.Height));
        }

        internal void Render(XGraphics gfx)
        {
            foreach (Action<XGraphics> operation in operations)
                operation(gfx);
        }
    }

    public class PdfStringFormat
    {
        public PdfTextAlignment Alignment { get; set; }

        public PdfVerticalAlignment LineAlignment { get; set; }
    }

    public enum PdfTextAlignment
    {
        Left,
        Center,
        Right
    }

    public enum PdfVerticalAlignment
    {
        Top,
        Middle,
        Bottom
    }
}
