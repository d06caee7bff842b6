/*
 * Describes the hatch drawn over selected and highlighted items and looks up skin elements for
 * painting. Each default hatch property builds a new brush description on every access, and the
 * helper returns these defaults whatever provider is passed.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Skins;

namespace DevExpress.XtraTreeMap.Drawing {
	/// <summary>
	/// The hatch laid over a selected or highlighted item.
	/// </summary>
	public class HierarchicalChartHatchBrush {
		/// <summary>
		/// Half-transparent black wide diagonal for selection; the highlight uses a lighter
		/// half-transparent white 50 percent pattern.
		/// </summary>
		public static HierarchicalChartHatchBrush DefaultSelectedBrush { get { return new HierarchicalChartHatchBrush(HatchStyle.WideUpwardDiagonal, Color.FromArgb(128, Color.Black)); } }
		public static HierarchicalChartHatchBrush DefaultHighlightedBrush { get { return new HierarchicalChartHatchBrush(HatchStyle.Percent50, Color.FromArgb(96, Color.White)); } }
		public HierarchicalChartHatchBrush(HatchStyle hatchStyle, Color hatchColor) {
			HatchStyle = hatchStyle;
			HatchColor = hatchColor;
		}
		public HatchStyle HatchStyle { get; private set; }
		public Color HatchColor { get; private set; }
	}
	/// <summary>
	/// Reads the active skin through the skin stand-in; without a skin the defaults apply.
	/// </summary>
	public static class SkinPainterHelper {
		public static SkinElement GetSkinElement(ISkinProvider provider, string elementName) {
			// Returns null when there is no provider or its skin name is null or empty; otherwise
			// the named element of the grid skin for that provider.
			return provider == null || string.IsNullOrEmpty(provider.SkinName) ? null : GridSkins.GetSkin(provider)[elementName];
		}
		/// <summary>
		/// The provider is not consulted; both hatch getters return the defaults.
		/// </summary>
		public static HierarchicalChartHatchBrush GetSelectedHatch(ISkinProvider provider) {
			return HierarchicalChartHatchBrush.DefaultSelectedBrush;
		}
		public static HierarchicalChartHatchBrush GetHighlightedHatch(ISkinProvider provider) {
			return HierarchicalChartHatchBrush.DefaultHighlightedBrush;
		}
	}
}
