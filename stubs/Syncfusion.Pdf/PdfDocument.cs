// Stands in for Syncfusion.Pdf (PdfDocument, PdfPage, page templates): only the members that
// ScenarioManagerController.ExportReport calls. Pages record what is drawn on them; Save hands
// the drawing to PDFsharp, which writes the PDF file.
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Drawing;
using Syncfusion.Pdf.Graphics;
using SharpPdf = PdfSharp.Pdf;

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        // A4 in points with 40-point margins on every side, as the replaced library's default page.
        internal const float PageWidth = 595f, PageHeight = 842f, Margin = 40f;

        public PdfDocument()
        {
            Pages = new PdfPageCollection();
            Template = new PdfDocumentTemplate();
        }

        public PdfPageCollection Pages { get; private set; }

        /// <summary>Elements drawn on every page at save time, at their bounds in the client area.</summary>
        public PdfDocumentTemplate Template { get; private set; }

        public void Save(string fileName)
        {
            using (var document = new SharpPdf.PdfDocument())
            {
                foreach (PdfPage page in Pages.List)
                {
                    SharpPdf.PdfPage target = document.AddPage();
                    target.Width = XUnit.FromPoint(PageWidth);
                    target.Height = XUnit.FromPoint(PageHeight);
                    using (XGraphics gfx = XGraphics.FromPdfPage(target))
                    {
                        gfx.TranslateTransform(Margin, Margin);
                        page.Graphics.Render(gfx);
                        RenderTemplate(gfx, Template.Top);
                        RenderTemplate(gfx, Template.Bottom);
                    }
                }
                document.Save(fileName);
            }
        }

        /// <summary>
        /// The argument is ignored here and the pages and templates are only replaced; Syncfusion's
        /// Close(true) also releases the document's resources.
        /// </summary>
        public void Close(bool completely)
        {
            Pages = new PdfPageCollection();
            Template = new PdfDocumentTemplate();
        }

        static void RenderTemplate(XGraphics gfx, PdfPageTemplateElement element)
        {
            if (element == null)
                return;
            XGraphicsState state = gfx.Save();
            gfx.TranslateTransform(element.Bounds.X, element.Bounds.Y);
            element.Graphics.Render(gfx);
            gfx.Restore(state);
        }
    }

    public class PdfPageCollection
    {
        internal readonly List<PdfPage> List = new List<PdfPage>();

        public PdfPage this[int index]
        {
            get { return List[index]; }
        }

        public PdfPage Add()
        {
            var page = new PdfPage();
            List.Add(page);
            return page;
        }
    }

    public class PdfPage
    {
        internal PdfPage()
        {
            Graphics = new PdfGraphics(GetClientSize());
        }

        public PdfGraphics Graphics { get; private set; }

        public SizeF GetClientSize()
        {
            return new SizeF(PdfDocument.PageWidth - 2 * PdfDocument.Margin, PdfDocument.PageHeight - 2 * PdfDocument.Margin);
        }
    }

    public class PdfDocumentTemplate
    {
        public PdfPageTemplateElement Top { get; set; }

        public PdfPageTemplateElement Bottom { get; set; }
    }

    public class PdfPageTemplateElement
    {
        public PdfPageTemplateElement(RectangleF bounds)
        {
            Bounds = bounds;
            Graphics = new PdfGraphics(bounds.Size);
        }

        internal RectangleF Bounds { get; private set; }

        public PdfGraphics Graphics { get; private set; }

        public float Width { get { return Bounds.Width; } }

        public float Height { get { return Bounds.Height; } }
    }
}
