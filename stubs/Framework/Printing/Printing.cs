// Stand-in for the outside printing system (DevExpress.XtraPrinting): the contracts a printable component
// implements and the option/exporter types the tree map names.
using System.Windows.Forms;

namespace DevExpress.XtraPrinting {
	public interface IPrintingSystem {
	}
	public interface ILink {
	}
	public interface IBrickGraphics {
	}
	public interface IBasePrintable {
		void Initialize(IPrintingSystem ps, ILink link);
		void Finalize(IPrintingSystem ps, ILink link);
		void CreateArea(string areaName, IBrickGraphics graph);
	}
	public interface IPrintable : IBasePrintable {
		bool CreatesIntersectedBricks { get; }
		void AcceptChanges();
		void RejectChanges();
		void ShowHelp();
		bool SupportsHelp();
		bool HasPropertyEditor();
		UserControl PropertyEditorControl { get; }
	}
	public class PdfExportOptions {
	}
	public class ComponentExporter {
	}
}
