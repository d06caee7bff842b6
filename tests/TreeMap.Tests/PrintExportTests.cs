/*
 * Builds a 400 x 200 tree map of two equal leaves, red and blue on black with no leaf text, then
 * exports or prints it and checks the result. Image export is read back pixel by pixel for colours
 * and placement in each size mode. PDF must hold a single image. XLS, XLSX, RTF and MHT must embed
 * a PNG page, and that page and the printed file must be 850 x 1100.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeMap;
using NPOI.SS.UserModel;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using Xunit;

namespace TreeMap.Tests {
	public class PrintExportTests {
		static TreeMapControl TreeMap(PrintSizeMode sizeMode) {
			TreeMapItemStorage storage = new TreeMapItemStorage();
			storage.Items.Add(new TreeMapItem(1, "a"));
			storage.Items.Add(new TreeMapItem(1, "b"));
			// The palette order makes a red and b blue; the empty pattern keeps text off the
			// colours the tests sample.
			TreeMapControl treeMap = new TreeMapControl { Size = new Size(400, 200), BackColor = Color.Black, DataAdapter = storage, LeafTextPattern = "", Colorizer = new TreeMapPaletteColorizer { Palette = new Palette { Color.Red, Color.Blue } } };
			treeMap.PrintOptions.SizeMode = sizeMode;
			return treeMap;
		}
		static byte[] Export(Action<TreeMapControl, Stream> export, PrintSizeMode sizeMode = PrintSizeMode.Normal) {
			using(TreeMapControl treeMap = TreeMap(sizeMode))
			using(MemoryStream stream = new MemoryStream()) {
				export(treeMap, stream);
				return stream.ToArray();
			}
		}
		static Bitmap Page(PrintSizeMode sizeMode) {
			return new Bitmap(new MemoryStream(Export((t, s) => t.ExportToImage(s, ImageFormat.Png), sizeMode)));
		}
		// The drawing's far corner on the page: the last coloured pixel along the row and the column through (60, 60).
		// (give or take the pixel that scaling blurs).
		static void AssertFarCorner(int x, int y, PrintSizeMode sizeMode) {
			Bitmap page = Page(sizeMode);
			// White is page with no drawing on it.
			Func<int, int, bool> white = (px, py) => page.GetPixel(px, py).ToArgb() == Color.White.ToArgb();
			Assert.InRange(Enumerable.Range(0, page.Width).Last(px => !white(px, 60)) - x, -1, 1);
			Assert.InRange(Enumerable.Range(0, page.Height).Last(py => !white(60, py)) - y, -1, 1);
		}
		[Fact]
		public void ExportToImageGivesAPngShowingTheItemsColours() {
			// In Normal mode the drawing spans x 50 to 449 and y 50 to 249, so (150, 150) falls in
			// the left leaf and (350, 150) in the right.
			Bitmap page = Page(PrintSizeMode.Normal);
			Assert.Equal(ImageFormat.Png.Guid, page.RawFormat.Guid);
			Assert.Equal(Color.Red.ToArgb(), page.GetPixel(150, 150).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), page.GetPixel(350, 150).ToArgb());
		}
		[Fact]
		public void ZoomAndStretchScaleTheDrawingToThePage() {
			// Normal keeps 400 x 200 from (50, 50). Zoom widens the drawing to 750 and keeps the 2
			// : 1 ratio, so it is 375 high. Stretch fills 750 x 1000.
			AssertFarCorner(449, 249, PrintSizeMode.Normal);
			AssertFarCorner(799, 424, PrintSizeMode.Zoom);
			AssertFarCorner(799, 1049, PrintSizeMode.Stretch);
		}
		/// <summary>
		/// A unique name in the temp folder; the control is disposed before the path is returned
		/// for reading.
		/// </summary>
		static string ExportToFile(string extension, Action<TreeMapControl, string> export) {
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
			using(TreeMapControl treeMap = TreeMap(PrintSizeMode.Normal))
				export(treeMap, path);
			return path;
		}
		static void AssertPage(byte[] png) {
			Assert.Equal(new Size(850, 1100), new Bitmap(new MemoryStream(png)).Size);
		}
		[Fact]
		public void EachFormatHoldsThePageAsAPicture() {
			using(PdfDocument pdf = PdfReader.Open(ExportToFile(".pdf", (t, p) => t.ExportToPdf(p)), PdfDocumentOpenMode.Import)) {
				Assert.Equal(1, pdf.PageCount);
				PdfDictionary images = pdf.Pages[0].Resources.Elements.GetDictionary("/XObject");
				Assert.Equal("/Image", ((PdfDictionary)((PdfReference)Assert.Single(images.Elements.Values)).Value).Elements.GetName("/Subtype"));
			}
			foreach(string path in new[] { ExportToFile(".xls", (t, p) => t.ExportToXls(p)), ExportToFile(".xlsx", (t, p) => t.ExportToXlsx(p)) })
				using(IWorkbook workbook = WorkbookFactory.Create(path)) {
					// Only the .xlsx path must open as an XSSF workbook.
					Assert.Equal(path.EndsWith("x"), workbook is NPOI.XSSF.UserModel.XSSFWorkbook);
					AssertPage(((IPictureData)Assert.Single(workbook.GetAllPictures())).Data);
				}
			string rtf = File.ReadAllText(ExportToFile(".rtf", (t, p) => t.ExportToRtf(p)));
			// The PNG sits as hex digits after the picture group's first line, up to its closing
			// brace; each pair is one byte, so "89" gives 0x89.
			string pict = rtf.Substring(rtf.IndexOf("{\\pict\\pngblip"));
			string hex = string.Concat(pict.Substring(pict.IndexOf('\n')).TakeWhile(c => c != '}').Where(Uri.IsHexDigit));
			AssertPage(Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray());
			string mht = File.ReadAllText(ExportToFile(".mht", (t, p) => t.ExportToMht(p)));
			Assert.StartsWith("MIME-Version: 1.0", mht);
			// The PNG part's headers end at the first blank line. Its base64 body runs from there
			// to the next boundary line starting with --, and FromBase64String skips the leading
			// line break.
			string part = mht.Substring(mht.IndexOf("Content-Type: image/png"));
			Assert.Contains("Content-Transfer-Encoding: base64", part.Substring(0, part.IndexOf("\r\n\r\n")));
			AssertPage(Convert.FromBase64String(part.Substring(part.IndexOf("\r\n\r\n"), part.IndexOf("\r\n--") - part.IndexOf("\r\n\r\n"))));
		}
		[Fact]
		public void PrintLeavesOnePageWithThePrinter() {
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			// Sets the variable named by Printer.FolderVariable to a new folder; after Print that
			// folder must hold exactly one file, a page of the checked size.
			Environment.SetEnvironmentVariable(Printer.FolderVariable, folder);
			using(TreeMapControl treeMap = TreeMap(PrintSizeMode.Normal))
				treeMap.Print();
			AssertPage(File.ReadAllBytes(Assert.Single(Directory.GetFiles(folder))));
		}
	}
}
