using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using DevExpress.TreeMap;
using DevExpress.TreeMap.Native;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeMap.Drawing;

namespace DevExpress.XtraTreeMap.Native {
	public interface ITreeMapEventsListener {
		void OnSelectionChanged(SelectionChangedEventArgs e);
	}
	public interface ITreeMapContainer {
		Rectangle ClientRectangle { get; }
		bool IsSkinActive { get; }
		bool DesignMode { get; }
		ITreeMapEventsListener EventsListener { get; }
		IServiceProvider ServiceProvider { get; }
		void Changing();
		void Changed();
		void Invalidate();
		ComponentExporter CreateComponentExporter();
	}
	public interface ITreeMapStyleOwner {
		void OnStyleChanged();
	}
	public interface IStyleProvider {
		TreeMapItemLeafStyle LeafStyle { get; }
		TreeMapItemGroupStyle GroupStyle { get; }
	}
	public interface IAppearanceProvider {
		HierarchicalChartHatchBrush HighlightedItemHatch { get; }
		HierarchicalChartHatchBrush SelectedItemHatch { get; }
	}
	public interface ITreeMapAppearanceProvider : IAppearanceProvider {
		Color BackColor { get; }
		InsideRectangularBorder BorderOptions { get; }
		Padding Padding { get; }
		TreeMapItemGroupStyle GroupStyle { get; }
		TreeMapItemLeafStyle LeafStyle { get; }
		string GroupTextPattern { get; }
		string LeafTextPattern { get; }
		DefaultBoolean GroupBorderVisible { get; }
		DefaultBoolean LeafBorderVisible { get; }
	}
	public interface ICenterLabelAppearanceProvider {
		Color BackgroundColor { get; }
		Color ForegroundColor { get; }
		Font TextFont { get; }
	}
	public interface ISunburstAppearanceProvider {
		ICenterLabelAppearanceProvider CenterLabel { get; }
	}
	public interface IMaxVisibleLevelProvider {
		int MaxVisibleLevel { get; }
	}
	public interface IRenderer {
		void UpdateContext(Graphics graphics, bool antialias);
		void DrawImage(Image image, Rectangle bounds);
		void Clear(Color color);
		void DrawRectangle(Rectangle bounds, Color color, int thickness);
		void FillRectangle(Rectangle bounds, Color color);
		void FillRectangle(RectangleF bounds, HatchStyle hatchStyle, Color color);
		void DrawBoundedText(string text, NativeFont font, Color color, RectangleF bounds, StringAlignment alignment, StringAlignment lineAlignment, TextRenderingHint hint);
		void DrawText(string text, Color color, Color glowColor, NativeFont font, RectangleF bounds, StringAlignment alignment, StringAlignment lineAlignment, float strokeSize);
	}
	public class NativeFont : IDisposable {
		public NativeFont(Font font) {
			Font = font;
		}
		public Font Font { get; private set; }
		public void Dispose() {
		}
	}
	public class TextMeasurer : IDisposable {
		public void Dispose() {
		}
	}
	public static class MathUtils {
		public static double Radian2Degree(double radian) {
			return radian * 180 / Math.PI;
		}
		public static double Degree2Radian(double degree) {
			return degree * Math.PI / 180;
		}
	}
	public static class TextPaintHelper {
		public static string CreateText(TreeMapItemViewData viewData) { throw Pending.Draw(); }
		public static Rectangle CorrectLabelBounds(Rectangle bounds, Font font) { throw Pending.Draw(); }
	}
	public static class TreeMapLayoutHelper {
		public static Rectangle RoundChildLayoutInternal(TreeMapRect layout, RectangleF availableSize) { throw Pending.Draw(); }
	}
	public class HierarchicalViewBehavior {
		public BaseRenderStrategy RenderStrategy { get { throw Pending.Draw(); } }
		public void FillBackgroundAndRenderBorder(IRenderer renderer, Rectangle bounds, Rectangle innerBounds, Color backColor, InsideRectangularBorder border) { throw Pending.Draw(); }
		public Rectangle DecreaseRectangle(Rectangle rect, Padding padding) { throw Pending.Draw(); }
		public void RenderDesignModeNoDataPresentation(IRenderer renderer, string message, Rectangle bounds, Rectangle innerBounds, Color backColor, InsideRectangularBorder border) { throw Pending.Draw(); }
		public void UpdateStrategy(bool drawToMetaFile) { throw Pending.Draw(); }
		public TextRenderingHint CalcTextRenderingHint(Color backColor) { throw Pending.Draw(); }
		public PatternParser GetPatternParser(string pattern) { throw Pending.Draw(); }
		public SizeF GetTextHeight(string text, Font font, StringAlignment alignment, StringAlignment lineAlignment) { throw Pending.Draw(); }
	}
	public interface ITreeMapView {
	}
	public class SunburstView : ITreeMapView {
		public SunburstView(IRenderer renderer, InnerSunburst appearanceProvider) {
		}
		public IEnumerable<IInteractiveElement> InteractiveItems { get { throw Pending.Draw(); } }
		public IEnumerable<IHitTestableElement> HitTestableItems { get { throw Pending.Draw(); } }
	}
	public abstract class DataController {
	}
	public class SunburstDataController : DataController {
		public SunburstDataController(InnerSunburst sunburst) {
		}
		public ISunburstDataAdapter DataAdapter { get { throw Pending.Draw(); } set { throw Pending.Draw(); } }
	}
	public abstract class ViewController : HierarchicalElement {
		readonly InnerHierarchicalControlBase innerControl;
		protected ViewController(IRenderer renderer, InnerHierarchicalControlBase innerControl) {
			this.innerControl = innerControl;
		}
		protected InnerHierarchicalControlBase InnerControl { get { return innerControl; } }
		protected abstract ITreeMapView View { get; }
		protected abstract DataController DataController { get; }
		protected abstract IColorizerController ColorizerController { get; }
		protected abstract void UpdateRenderContext(IRenderer renderer, Graphics graphics);
		public void Render(Rectangle bounds, Graphics graphics, bool drawToMetaFile) { throw Pending.Draw(); }
		public void LockUpdate() { throw Pending.Draw(); }
		public void UnLockUpdate() { throw Pending.Draw(); }
	}
	public abstract class InnerTreeMap : InnerHierarchicalControlBase {
		public TreeMapView View { get { throw Pending.Draw(); } }
		public DataController DataController { get { throw Pending.Draw(); } }
		public IColorizerController ColorizerController { get { throw Pending.Draw(); } }
	}
	public class TreeMapItemStyleProvider : IDefaultStyleProvider {
		public static Palette DefaultPalette { get { throw Pending.Draw(); } }
		public static Color DefaultTreeMapBorderColor { get { throw Pending.Draw(); } }
		public static Color DefaultRootGroupFill { get { throw Pending.Draw(); } }
		public static Color DefaultRootGroupTextColor { get { throw Pending.Draw(); } }
		public static Font DefaultSunburstCenterLabelFont { get { throw Pending.Draw(); } }
		public TreeMapItemLeafStyle DefaultLeafStyle { get { throw Pending.Draw(); } }
		public TreeMapItemGroupStyle DefaultGroupStyle { get { throw Pending.Draw(); } }
	}
	public class SkinTreeMapItemStyleProvider : IDefaultStyleProvider {
		public SkinTreeMapItemStyleProvider(IHierarchicalControlSkinProvider skinProvider) {
		}
		public TreeMapItemLeafStyle DefaultLeafStyle { get { throw Pending.Draw(); } }
		public TreeMapItemGroupStyle DefaultGroupStyle { get { throw Pending.Draw(); } }
	}
	public class TreeMapItemStyleMerger {
		public void Merge(TreeMapItemStyle destination, TreeMapItemStyle source) { throw Pending.Draw(); }
	}
	public class TreeMapCustomItemStyleMerger {
		public void Merge(SunburstItemStyle defaultStyle, SunburstItemStyle controlStyle) { throw Pending.Draw(); }
		public void Merge(SunburstItemStyle defaultStyle, SunburstItemStyle controlStyle, SunburstItemStyle itemStyle) { throw Pending.Draw(); }
		public void Merge(TreeMapItemStyle destination, TreeMapItemStyle source, TreeMapItemStyle itemStyle) { throw Pending.Draw(); }
	}
	public class InsideRectangularBorder {
		public InsideRectangularBorder(bool defaultVisible, Color defaultColor, HierarchicalElement owner) {
		}
		public int Thickness { get { throw Pending.Draw(); } set { throw Pending.Draw(); } }
		public bool IsColorDefault { get { throw Pending.Draw(); } }
		public void UpdateSkinColor(Color color) { throw Pending.Draw(); }
		public void Assign(InsideRectangularBorder border) { throw Pending.Draw(); }
		public Rectangle CalcBorderedRect(Rectangle bounds) { throw Pending.Draw(); }
	}
	public class TreeMapSerializationContext {
	}
}
