// Stands in for PdfLightTable, PdfLightTableStyle, PdfCellStyle, PdfColumnCollection and PdfColumn of
// Syncfusion.Pdf.Tables: only the members ScenarioManagerController calls. The table takes its
// header and rows from a DataTable and draws them as bordered cells on a page's graphics.
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Tables
{
    public class PdfLightTable
    {
        object dataSource;

        public PdfLightTable()
        {
            Style = new PdfLightTableStyle();
            Columns = new PdfColumnCollection(new List<PdfColumn>());
        }

        public PdfLightTableStyle Style { get; private set; }

        /// <summary>A DataTable: its column names make the header, its rows the cells.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                // Only a DataTable is accepted here, and any other source throws
                // InvalidCastException; Syncfusion's table also binds other sources such as a
                // DataSet.
                Columns = new PdfColumnCollection(((DataTable)value).Columns.Cast<DataColumn>().Select(c => new PdfColumn(c.ColumnName)).ToList());
            }
        }

        public PdfColumnCollection Columns { get; private set; }

        public void Draw(PdfPage page, float x, float y, float width)
        {
            Draw(page.Graphics, x, y, width);
        }

        /// <summary>
        /// Here rows are drawn one after another with no page break, so a tall table runs past the
        /// page; Syncfusion's table continues on new pages.
        /// </summary>
        public void Draw(PdfGraphics graphics, float x, float y, float width)
        {
            var table = (DataTable)dataSource;
            float columnWidth = width / Columns.List.Count;
            if (Style.ShowHeader)
                y = DrawRow(graphics, Columns.List.Select(c => c.ColumnName).ToList(), Style.HeaderStyle ?? Style.DefaultStyle, true, x, y, columnWidth);
            foreach (DataRow row in table.Rows)
                y = DrawRow(graphics, row.ItemArray.Select(v => v == null ? string.Empty : v.ToString()).ToList(), Style.DefaultStyle, false, x, y, columnWidth);
        }

        float DrawRow(PdfGraphics graphics, List<string> cells, PdfCellStyle style, bool header, float x, float y, float columnWidth)
        {
            PdfFont font = style.Font ?? Style.DefaultStyle.Font ?? PdfCellStyle.DefaultFont;
            float padding = Style.CellPadding;
            float height = cells.Max(c => font.MeasureString(c, columnWidth - 2 * padding).Height) + 2 * padding;
            var text = new PdfSolidBrush(Color.Black);
            for (int i = 0; i < cells.Count; i++)
            {
                var cell = new RectangleF(x + i * columnWidth, y, columnWidth, height);
                graphics.DrawRectangle(style.BorderPen ?? Style.BorderPen, style.BackgroundBrush, cell);
                PdfStringFormat format = header ? style.StringFormat : (Columns[i].StringFormat ?? style.StringFormat);
                graphics.DrawString(cells[i], font, text, RectangleF.Inflate(cell, -padding, -padding), format);
            }
            return y + height;
        }
    }

    public class PdfLightTableStyle
    {
        public PdfLightTableStyle()
        {
            DefaultStyle = new PdfCellStyle();
        }

        public PdfCellStyle HeaderStyle { get; set; }

        public PdfCellStyle DefaultStyle { get; private set; }

        public bool ShowHeader { get; set; }

        public float CellPadding { get; set; }

        public PdfPen BorderPen { get; set; }
    }

    public class PdfCellStyle
    {
        static PdfFont defaultFont;

        // Helvetica 8, the replaced library's default cell font.
        internal static PdfFont DefaultFont
        {
            get { return defaultFont ?? (defaultFont = new PdfStandardFont(PdfFontFamily.Helvetica, 8)); }
        }

        public PdfFont Font { get; set; }

        public PdfStringFormat StringFormat { get; set; }

        public PdfBrush BackgroundBrush { get; set; }

        public PdfPen BorderPen { get; set; }
    }

    public class PdfColumnCollection
    {
        internal readonly List<PdfColumn> List;

        internal PdfColumnCollection(List<PdfColumn> columns)
        {
            List = columns;
        }

        public PdfColumn this[int index]
        {
            get { return List[index]; }
        }
    }

    public class PdfColumn
    {
        internal PdfColumn(string columnName)
        {
            ColumnName = columnName;
        }

        internal string ColumnName { get; private set; }

        public PdfStringFormat StringFormat { get; set; }
    }
}
