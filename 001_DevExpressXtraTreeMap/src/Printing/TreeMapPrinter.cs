using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeMap.Native;

namespace DevExpress.XtraTreeMap.Printing {
	public class PrintOptions {
	}
	public class TreeMapPrinter {
		public TreeMapPrinter(InnerHierarchicalControlBase control) {
		}
		public bool CreatesIntersectedBricks { get { throw Pending.Print(); } }
		public UserControl PropertyEditorControl { get { throw Pending.Print(); } }
		public void Initialize(IPrintingSystem ps, ILink link) { throw Pending.Print(); }
		public void Finalize(IPrintingSystem ps, ILink link) { throw Pending.Print(); }
		public void Dispose() { throw Pending.Print(); }
		public void CreateArea(string areaName, IBrickGraphics graph) { throw Pending.Print(); }
		public void AcceptChanges() { throw Pending.Print(); }
		public void RejectChanges() { throw Pending.Print(); }
		public void ShowHelp() { throw Pending.Print(); }
		public bool SupportsHelp() { throw Pending.Print(); }
		public bool HasPropertyEditor() { throw Pending.Print(); }
		public void Print() { throw Pending.Print(); }
		public void ShowPreview() { throw Pending.Print(); }
		public void ShowRibbonPreview() { throw Pending.Print(); }
		public void PrintDialog() { throw Pending.Print(); }
		public void ExportToPdf(string filePath) { throw Pending.Print(); }
		public void ExportToPdf(string filePath, PdfExportOptions options) { throw Pending.Print(); }
		public void ExportToPdf(Stream stream) { throw Pending.Print(); }
		public void ExportToPdf(Stream stream, PdfExportOptions options) { throw Pending.Print(); }
		public void ExportToImage(string filePath, ImageFormat format) { throw Pending.Print(); }
		public void ExportToImage(Stream stream, ImageFormat format) { throw Pending.Print(); }
		public void ExportToRtf(string filePath) { throw Pending.Print(); }
		public void ExportToRtf(Stream stream) { throw Pending.Print(); }
		public void ExportToMht(string filePath) { throw Pending.Print(); }
		public void ExportToMht(Stream stream) { throw Pending.Print(); }
		public void ExportToXls(string filePath) { throw Pending.Print(); }
		public void ExportToXls(Stream stream) { throw Pending.Print(); }
		public void ExportToXlsx(string filePath) { throw Pending.Print(); }
		public void ExportToXlsx(Stream stream) { throw Pending.Print(); }
	}
}
