using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Skins;
using DevExpress.XtraTreeMap.Native;

namespace DevExpress.XtraTreeMap.Drawing {
	public class HierarchicalChartHatchBrush {
		public static HierarchicalChartHatchBrush DefaultSelectedBrush { get { throw Pending.Draw(); } }
		public static HierarchicalChartHatchBrush DefaultHighlightedBrush { get { throw Pending.Draw(); } }
		public HatchStyle HatchStyle { get { throw Pending.Draw(); } }
		public Color HatchColor { get { throw Pending.Draw(); } }
	}
	public static class SkinPainterHelper {
		public static SkinElement GetSkinElement(ISkinProvider provider, string elementName) { throw Pending.Draw(); }
		public static HierarchicalChartHatchBrush GetSelectedHatch(ISkinProvider provider) { throw Pending.Draw(); }
		public static HierarchicalChartHatchBrush GetHighlightedHatch(ISkinProvider provider) { throw Pending.Draw(); }
	}
}
