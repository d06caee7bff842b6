// Stand-in for the outside printing system (DevExpress.XtraPrinting engine, its component link and the printer it
// prints on): a document of one page (Letter, 850 x 1100 hundredths of an inch at 100 dpi, 50 margins) that a
// printable component draws images into. The page is exported as an image, as PDF (PDFsharp), as .xls/.xlsx (NPOI),
// as RTF (a \pict) and as MHT (a base64 image part). The printer keeps printed pages as PNG files in the folder that
// the PRINTER_FOLDER environment variable names (else <temp>/printer) instead of on paper; the preview is a plain window.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace DevExpress.XtraPrinting {
	public class BrickGraphics : IBrickGraphics {
		readonly Image page;
		readonly Rectangle clientBounds;
		internal BrickGraphics(Image page, Rectangle clientBounds) {
			this.page = page;
			this.clientBounds = clientBounds;
		}
		public SizeF ClientPageSize { get { return clientBounds.Size; } }
		public void DrawImage(Image image, RectangleF rect) {
			using (Graphics graphics = Graphics.FromImage(page)) {
				graphics.SetClip(clientBounds);
				graphics.DrawImage(image, new RectangleF(rect.X + clientBounds.X, rect.Y + clientBounds.Y, rect.Width, rect.Height));
			}
		}
	}
	public class PrintableComponentLink : ILink {
		readonly PrintingSystem printingSystem;
		public PrintableComponentLink(PrintingSystem printingSystem) {
			this.printingSystem = printingSystem;
		}
		public IBasePrintable Component { get; set; }
		public void CreateDocument() {
			BrickGraphics graph = printingSystem.BeginDocument();
			Component.Initialize(printingSystem, this);
			Component.CreateArea("Detail", graph);
			Component.Finalize(printingSystem, this);
		}
	}
	public class PrintingSystem : IPrintingSystem, IDisposable {
		public const int PageWidth = 850, PageHeight = 1100, PageMargin = 50, Dpi = 100;
		Bitmap page;
		internal BrickGraphics BeginDocument() {
			Dispose();
			page = new Bitmap(PageWidth, PageHeight);
			page.SetResolution(Dpi, Dpi);
			using (Graphics graphics = Graphics.FromImage(page))
				graphics.Clear(Color.White);
			return new BrickGraphics(page, new Rectangle(PageMargin, PageMargin, PageWidth - 2 * PageMargin, PageHeight - 2 * PageMargin));
		}
		byte[] GetPng() {
			using (MemoryStream stream = new MemoryStream()) {
				page.Save(stream, ImageFormat.Png);
				return stream.ToArray();
			}
		}
		static void Write(Stream stream, string text) {
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}
		public void Print() {
			Printer.Print(page);
		}
		public void ShowPreview() {
			Form form = new Form() { Text = "Print Preview", ClientSize = new Size(PageWidth / 2, PageHeight / 2) };
			form.Controls.Add(new PictureBox() { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = (Image)page.Clone() });
			form.Show();
		}
		public void ExportToImage(Stream stream, ImageFormat format) {
			page.Save(stream, format);
		}
		/// <summary>
		/// The options argument is ignored in this stub, unlike DevExpress, whose PDF export
		/// applies the given PdfExportOptions to the output.
		/// </summary>
		public void ExportToPdf(Stream stream, PdfExportOptions options) {
			using (PdfDocument document = new PdfDocument()) {
				PdfPage pdfPage = document.AddPage();
				pdfPage.Width = XUnit.FromInch((double)PageWidth / Dpi);
				pdfPage.Height = XUnit.FromInch((double)PageHeight / Dpi);
				using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
				using (XImage image = XImage.FromStream(new MemoryStream(GetPng())))
					graphics.DrawImage(image, 0, 0, pdfPage.Width.Point, pdfPage.Height.Point);
				document.Save(stream, false);
			}
		}
		public void ExportToXls(Stream stream) {
			ExportToWorkbook(new NPOI.HSSF.UserModel.HSSFWorkbook(), stream);
		}
		public void ExportToXlsx(Stream stream) {
			ExportToWorkbook(new NPOI.XSSF.UserModel.XSSFWorkbook(), stream);
		}
		/// <summary>
		/// In this stub the sheet holds the page only as one picture anchored over a block of
		/// cells, unlike DevExpress, which exports the document's text bricks as cell values.
		/// </summary>
		void ExportToWorkbook(IWorkbook workbook, Stream stream) {
			ISheet sheet = workbook.CreateSheet("Page 1");
			IClientAnchor anchor = workbook.GetCreationHelper().CreateClientAnchor();
			anchor.Col2 = (int)Math.Round(PageWidth / 64.0);
			anchor.Row2 = (int)Math.Round(PageHeight / 20.0);
			sheet.CreateDrawingPatriarch().CreatePicture(anchor, workbook.AddPicture(GetPng(), PictureType.PNG));
			using (MemoryStream buffer = new MemoryStream()) {
				workbook.Write(buffer, true);
				byte[] bytes = buffer.ToArray();
				stream.Write(bytes, 0, bytes.Length);
			}
		}
		public void ExportToRtf(Stream stream) {
			const int twipsPerUnit = 1440 / Dpi;
			Write(stream, string.Format(@"{{\rtf1\ansi\deff0\paperw{0}\paperh{1}\margl0\margr0\margt0\margb0{{\pict\pngblip\picw{2}\pich{3}\picwgoal{0}\pichgoal{1}" + "\r\n",
				PageWidth * twipsPerUnit, PageHeight * twipsPerUnit, PageWidth, PageHeight));
			byte[] png = GetPng();
			StringBuilder hex = new StringBuilder();
			for (int i = 0; i < png.Length; i++) {
				hex.Append(png[i].ToString("x2"));
				if (i % 64 == 63) hex.Append("\r\n");
			}
			Write(stream, hex.ToString() + "}\\par}");
		}
		public void ExportToMht(Stream stream) {
			const string boundary = "----=_NextPart_Page";
			Write(stream, "MIME-Version: 1.0\r\nContent-Type: multipart/related; boundary=\"" + boundary + "\"; type=\"text/html\"\r\n\r\n" +
				"--" + boundary + "\r\nContent-Type: text/html; charset=\"us-ascii\"\r\nContent-Transfer-Encoding: 7bit\r\n\r\n" +
				"<html><body><img src=\"cid:page1.png\" width=\"" + PageWidth + "\" height=\"" + PageHeight + "\"></body></html>\r\n" +
				"--" + boundary + "\r\nContent-Type: image/png\r\nContent-Transfer-Encoding: base64\r\nContent-ID: <page1.png>\r\n\r\n" +
				Convert.ToBase64String(GetPng(), Base64FormattingOptions.InsertLineBreaks) + "\r\n--" + boundary + "--\r\n");
		}
		public void Dispose() {
			if (page != null) page.Dispose();
			page = null;
		}
	}
	public static class Printer {
		public const string FolderVariable = "PRINTER_FOLDER";
		public static string Folder {
			get {
				string folder = Environment.GetEnvironmentVariable(FolderVariable);
				return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "printer") : folder;
			}
		}
		public static void Print(Image page) {
			Directory.CreateDirectory(Folder);
			page.Save(Path.Combine(Folder, "page-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-") + Guid.NewGuid().ToString("N") + ".png"), ImageFormat.Png);
		}
	}
}
