using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using _3DTools;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Tables;
using Xunit;

namespace Tests
{
	public class GuiStandInTests
	{
		[Fact]
		public void PdfStandInWritesTheTextAndTableRows()
		{
			var document = new Syncfusion.Pdf.PdfDocument();
			PdfPage page = document.Pages.Add();
			page.Graphics.DrawString("Client Information", new PdfStandardFont(PdfFontFamily.Helvetica, 12), new PdfSolidBrush(Color.Black), new PointF(0, 0));
			var table = new DataTable();
			table.Columns.Add("Month");
			table.Columns.Add("Output");
			table.Rows.Add("January", "1,200");
			table.Rows.Add("February", "1,500");
			// ShowHeader puts the column names into the page as text, ahead of the rows.
			var grid = new PdfLightTable { Style = { ShowHeader = true, CellPadding = 3, BorderPen = new PdfPen(Color.Black, 1f) } };
			grid.DataSource = table;
			grid.Columns[1].StringFormat = new PdfStringFormat { Alignment = PdfTextAlignment.Right };
			grid.Draw(page, 0, 30, page.Graphics.ClientSize.Width);
			string path = Path.GetTempFileName();
			try
			{
				document.Save(path);
				// The file is saved and closed before it is read back.
				document.Close(true);
				Assert.Equal("%PDF-", Encoding.ASCII.GetString(File.ReadAllBytes(path), 0, 5));
				var shown = new List<string>();
				// Import mode is enough to read the page's content stream.
				using (var pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
				{
					Assert.Equal(1, pdf.PageCount);
					CollectText(ContentReader.ReadContent(pdf.Pages[0]), shown);
				}
				// Text appears in drawing order: the title, the header, then row by row.
				Assert.Equal(new[] { "Client Information", "Month", "Output", "January", "1,200", "February", "1,500" }, shown);
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void PdfBitmapReadsAStreamLeftAtItsEndFromItsStart()
		{
			var png = new MemoryStream(Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg=="));
			// The stream is left at its end, yet the image is still expected in the file.
			png.Seek(0, SeekOrigin.End);
			var document = new Syncfusion.Pdf.PdfDocument();
			document.Pages.Add().Graphics.DrawImage(new PdfBitmap(png), new PointF(0, 0), new SizeF(10, 10));
			string path = Path.GetTempFileName();
			try
			{
				document.Save(path);
				Assert.Contains("/Subtype/Image", Encoding.ASCII.GetString(File.ReadAllBytes(path)));
			}
			finally
			{
				File.Delete(path);
			}
		}

		/// <summary>
		/// Collects only strings shown with Tj, descending into nested sequences. Text written with
		/// other operators is not collected.
		/// </summary>
		static void CollectText(CSequence sequence, List<string> shown)
		{
			foreach (CObject item in sequence)
			{
				var op = item as COperator;
				if (op != null && op.OpCode.Name == "Tj")
					shown.Add(((CString)op.Operands[0]).Value);
				else if (item is CSequence)
					CollectText((CSequence)item, shown);
			}
		}

		[Fact]
		public void DegreesToRadiansConverts()
		{
			// Compared to 12 decimal places.
			Assert.Equal(Math.PI / 2, MathUtils.DegreesToRadians(90), 12);
			Assert.Equal(-Math.PI, MathUtils.DegreesToRadians(-180), 12);
		}
	}
}
