/*
 * Prints, previews and exports a hierarchical control by drawing its client area into a bitmap and
 * placing that bitmap on a printing system's detail area. Every print, preview or export call goes
 * through Process, which builds a new PrintingSystem, links it to the control with a
 * PrintableComponentLink and creates the document before running the requested action. The
 * file-path export overloads open the file in ExportToFile and hand its stream to the matching
 * stream overload. The other interface-style members do nothing or return fixed answers.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeMap.Native;

namespace DevExpress.XtraTreeMap.Printing {
	public class PrintOptions {
		public PrintSizeMode SizeMode { get; set; }
	}
	public class TreeMapPrinter {
		/// <summary>
		/// Only the area with this name receives the image; every other area is left empty.
		/// </summary>
		const string DetailArea = "Detail";
		readonly InnerHierarchicalControlBase control;
		public TreeMapPrinter(InnerHierarchicalControlBase control) {
			this.control = control;
		}
		public bool CreatesIntersectedBricks { get { return false; } }
		public UserControl PropertyEditorControl { get { return null; } }
		/// <summary>
		/// Zoom scales both sides by the smaller page-to-image ratio, so the image fits and keeps
		/// its shape: a 400x200 image on an 800x800 page gives min(2, 4) = 2 and bounds of 800x400.
		/// Stretch fills the page without keeping the shape, and any other mode keeps the pixel
		/// size; all bounds start at the page's top-left corner.
		/// </summary>
		RectangleF GetImageBounds(Size size, SizeF pageSize) {
			switch (control.PrintOptions.SizeMode) {
				case PrintSizeMode.Zoom:
					float scale = Math.Min(pageSize.Width / size.Width, pageSize.Height / size.Height);
					return new RectangleF(0, 0, size.Width * scale, size.Height * scale);
				case PrintSizeMode.Stretch:
					return new RectangleF(PointF.Empty, pageSize);
				default:
					return new RectangleF(PointF.Empty, size);
			}
		}
		/// <summary>
		/// The document must exist before the action prints or exports it, and the printing system
		/// is disposed once the action returns, so any stream output has to be written inside the
		/// action.
		/// </summary>
		void Process(Action<PrintingSystem> action) {
			using (PrintingSystem ps = new PrintingSystem()) {
				new PrintableComponentLink(ps) { Component = control }.CreateDocument();
				action(ps);
			}
		}
		/// <summary>
		/// File.Create replaces an existing file, and the using block closes the file even when the
		/// export throws.
		/// </summary>
		void ExportToFile(string filePath, Action<Stream> export) {
			using (FileStream stream = File.Create(filePath))
				export(stream);
		}
		public void Initialize(IPrintingSystem ps, ILink link) { }
		public void Finalize(IPrintingSystem ps, ILink link) { }
		public void Dispose() { }
		public void CreateArea(string areaName, IBrickGraphics graph) {
			BrickGraphics brickGraphics = graph as BrickGraphics;
			Size size = control.ClientRectangle.Size;
			// A bitmap cannot be created with a zero or negative side, so a control without a
			// visible client area adds nothing.
			if (areaName != DetailArea || brickGraphics == null || size.Width <= 0 || size.Height <= 0)
				return;
			using (Bitmap image = new Bitmap(size.Width, size.Height)) {
				using (Graphics graphics = Graphics.FromImage(image))
					control.DrawContent(graphics, new Rectangle(Point.Empty, size), true);
				// The inner using has already disposed the Graphics, so drawing into the bitmap is
				// finished before the image is placed on the page.
				brickGraphics.DrawImage(image, GetImageBounds(size, brickGraphics.ClientPageSize));
			}
		}
		public void AcceptChanges() { }
		public void RejectChanges() { }
		public void ShowHelp() { }
		public bool SupportsHelp() { return false; }
		public bool HasPropertyEditor() { return false; }
		public void Print() { Process(ps => ps.Print()); }
		public void ShowPreview() { Process(ps => ps.ShowPreview()); }
		/// <summary>
		/// Ribbon preview and the print dialog have no separate behaviour and fall back to plain
		/// preview and direct printing.
		/// </summary>
		public void ShowRibbonPreview() { ShowPreview(); }
		public void PrintDialog() { Print(); }
		public void ExportToPdf(string filePath) { ExportToFile(filePath, ExportToPdf); }
		public void ExportToPdf(string filePath, PdfExportOptions options) { ExportToFile(filePath, stream => ExportToPdf(stream, options)); }
		public void ExportToPdf(Stream stream) { ExportToPdf(stream, new PdfExportOptions()); }
		public void ExportToPdf(Stream stream, PdfExportOptions options) { Process(ps => ps.ExportToPdf(stream, options)); }
		public void ExportToImage(string filePath, ImageFormat format) { ExportToFile(filePath, stream => ExportToImage(stream, format)); }
		public void ExportToImage(Stream stream, ImageFormat format) { Process(ps => ps.ExportToImage(stream, format)); }
		public void ExportToRtf(string filePath) { ExportToFile(filePath, ExportToRtf); }
		public void ExportToRtf(Stream stream) { Process(ps => ps.ExportToRtf(stream)); }
		public void ExportToMht(string filePath) { ExportToFile(filePath, ExportToMht); }
		public void ExportToMht(Stream stream) { Process(ps => ps.ExportToMht(stream)); }
		public void ExportToXls(string filePath) { ExportToFile(filePath, ExportToXls); }
		public void ExportToXls(Stream stream) { Process(ps => ps.ExportToXls(stream)); }
		public void ExportToXlsx(string filePath) { ExportToFile(filePath, ExportToXlsx); }
		public void ExportToXlsx(Stream stream) { Process(ps => ps.ExportToXlsx(stream)); }
	}
}
