/*
 * Holds the view layer of the tree map and sunburst controls: the contracts a view and its
 * appearance sources fulfil, drawing and layout helpers, the sunburst view, data controllers that
 * forward adapter changes, the view controller, the tree map's inner model and its style defaults.
 * A data, appearance or layout change that reaches ViewController.RaiseChanged is recorded as a
 * flag and drops the cached bitmap. On the next Render the controller rebuilds, recolours,
 * restyles and lays out the view as far as the flags require. It then draws the view once into a
 * BitmapCache and paints that bitmap plus the highlighted items onto the target graphics. Metafile
 * output skips the cache.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using DevExpress.TreeMap;
using DevExpress.TreeMap.Native;
using DevExpress.Skins;
using DevExpress.TreeMap.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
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
		void FillSector(PointF center, float innerRadius, float outerRadius, float startAngle, float sweepAngle, Color color);
		void FillSector(PointF center, float innerRadius, float outerRadius, float startAngle, float sweepAngle, HatchStyle hatchStyle, Color color);
		void DrawSector(PointF center, float innerRadius, float outerRadius, float startAngle, float sweepAngle, Color color, int thickness);
		void DrawBoundedText(string text, NativeFont font, Color color, RectangleF bounds, StringAlignment alignment, StringAlignment lineAlignment, TextRenderingHint hint);
		void DrawText(string text, Color color, Color glowColor, NativeFont font, RectangleF bounds, StringAlignment alignment, StringAlignment lineAlignment, float strokeSize);
	}
	/// <summary>
	/// Dispose releases nothing, so wrapping a Font in a using block leaves that Font, such as a
	/// style's or Control.DefaultFont, usable afterwards.
	/// </summary>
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
		/// <summary>
		/// For example Math.PI / 2 gives 90, and Degree2Radian(180) gives Math.PI.
		/// </summary>
		public static double Radian2Degree(double radian) {
			return radian * 180 / Math.PI;
		}
		public static double Degree2Radian(double degree) {
			return degree * Math.PI / 180;
		}
	}
	public static class TextPaintHelper {
		public static string CreateText(TreeMapItemViewData viewData) {
			return viewData.Label;
		}
		/// <summary>
		/// A header lower than half a line of the font shows no label.
		/// </summary>
		public static Rectangle CorrectLabelBounds(Rectangle bounds, Font font) {
			// Integer division: a font 15 pixels high gives a threshold of 7, so a header 6 pixels
			// high, or any zero-width one, returns Rectangle.Empty.
			return bounds.Width <= 0 || bounds.Height < font.Height / 2 ? Rectangle.Empty : bounds;
		}
	}
	public static class TreeMapLayoutHelper {
		/// <summary>
		/// Rounds the item's edges (not its size), so neighbours share their edges, and keeps it inside availableSize.
		/// </summary>
		public static Rectangle RoundChildLayoutInternal(TreeMapRect layout, RectangleF availableSize) {
			// The edges are rounded instead of the position and size, so two items that meet at
			// 30.7 both round to 31 and no gap or overlap appears. Math.Round rounds midpoints to
			// even, so 10.5 becomes 10. Right and bottom are clamped to availableSize before
			// rounding; the Max calls keep width and height at zero or more when an item starts
			// beyond the edge.
			int left = (int)Math.Round(layout.X), top = (int)Math.Round(layout.Y);
			int right = (int)Math.Round(Math.Min(layout.X + layout.Width, availableSize.Right));
			int bottom = (int)Math.Round(Math.Min(layout.Y + layout.Height, availableSize.Bottom));
			return Rectangle.FromLTRB(left, top, Math.Max(left, right), Math.Max(top, bottom));
		}
	}
	/// <summary>
	/// What the tree map and sunburst views share: background and border, the render strategy, text measuring and
	/// the item label patterns ({L}, {V}).
	/// </summary>
	public class HierarchicalViewBehavior : IPatternHolder {
		/// <summary>
		/// One 1x1 bitmap graphics, shared by every view and used only for MeasureString; being
		/// static, it is locked while measuring because GDI+ graphics objects are not thread-safe.
		/// </summary>
		static readonly Graphics measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
		BaseRenderStrategy renderStrategy = new StandardRenderStrategy();
		public BaseRenderStrategy RenderStrategy { get { return renderStrategy; } }
		public void FillBackgroundAndRenderBorder(IRenderer renderer, Rectangle bounds, Rectangle innerBounds, Color backColor, InsideRectangularBorder border) {
			// Paints the whole bounds, then the border as four strips of thickness t lying inside
			// them. For bounds (0,0,100,50) and t 2: top (0,0,100,2), bottom (0,48,100,2), left
			// (0,0,2,50), right (98,0,2,50); the corners are painted twice.
			renderer.FillRectangle(bounds, backColor);
			int t = border.Thickness;
			if(border.Visible && t > 0)
				foreach(Rectangle edge in new[] { new Rectangle(bounds.X, bounds.Y, bounds.Width, t), new Rectangle(bounds.X, bounds.Bottom - t, bounds.Width, t),
					new Rectangle(bounds.X, bounds.Y, t, bounds.Height), new Rectangle(bounds.Right - t, bounds.Y, t, bounds.Height) })
					renderer.FillRectangle(edge, border.Color);
		}
		public Rectangle DecreaseRectangle(Rectangle rect, Padding padding) {
			// Padding.Horizontal is Left plus Right. A 100x50 rectangle with Padding(4) becomes
			// (4,4,92,42); padding as wide or high as the rectangle gives Rectangle.Empty.
			int width = rect.Width - padding.Horizontal;
			int height = rect.Height - padding.Vertical;
			if(width <= 0 || height <= 0)
				return Rectangle.Empty;
			return new Rectangle(rect.X + padding.Left, rect.Y + padding.Top, width, height);
		}
		public void RenderDesignModeNoDataPresentation(IRenderer renderer, string message, Rectangle bounds, Rectangle innerBounds, Color backColor, InsideRectangularBorder border) {
			FillBackgroundAndRenderBorder(renderer, bounds, innerBounds, backColor, border);
			using(NativeFont font = new NativeFont(Control.DefaultFont))
				renderer.DrawBoundedText(message, font, Color.Gray, innerBounds, StringAlignment.Center, StringAlignment.Center, CalcTextRenderingHint(backColor));
		}
		public void UpdateStrategy(bool drawToMetaFile) {
			// The strategy chosen here is what RenderItems asks for GetUseHighlighting and
			// GetColorWithTransparency on later passes.
			renderStrategy = drawToMetaFile ? (BaseRenderStrategy)new MetaFileRenderStrategy() : new StandardRenderStrategy();
		}
		/// <summary>
		/// Smoothed text needs an opaque background; on a translucent one the glyphs are drawn unsmoothed.
		/// </summary>
		public TextRenderingHint CalcTextRenderingHint(Color backColor) {
			// Only fully opaque colours get antialiased text; Color.FromArgb(128, Color.White) and
			// Color.Transparent both get SingleBitPerPixelGridFit.
			return backColor.A == 255 ? TextRenderingHint.AntiAliasGridFit : TextRenderingHint.SingleBitPerPixelGridFit;
		}
		public PatternParser GetPatternParser(string pattern) {
			return new PatternParser(pattern, this);
		}
		PatternDataProvider IPatternHolder.GetDataProvider(PatternConstants patternConstant) {
			// Every pattern constant gets a ToolTipPatternProvider.
			return new ToolTipPatternProvider(patternConstant);
		}
		/// <summary>
		/// The height of a line of the text and the mean width of its characters.
		/// </summary>
		public SizeF GetTextHeight(string text, Font font, StringAlignment alignment, StringAlignment lineAlignment) {
			// Null or empty text is measured as "A" so the division below never divides by zero.
			// For "Abc" measured 24 wide and 15 high the result is (8, 15).
			string measured = string.IsNullOrEmpty(text) ? "A" : text;
			SizeF size;
			lock(measureGraphics)
				size = measureGraphics.MeasureString(measured, font);
			return new SizeF(size.Width / measured.Length, size.Height);
		}
	}
	/// <summary>
	/// The view a ViewController drives: rebuilt from items, coloured, styled, laid out and rendered.
	/// </summary>
	public interface ITreeMapView {
		void UpdateItems(IEnumerable<IHierarchicalItem> items);
		void ColorizeItems(IColorizerController colorizerController);
		void ApplyAppearance(IHierarchicalControlSkinProvider skinProvider);
		void ResetInnerBounds();
		void CalculateLayout(Rectangle bounds);
		void UpdateStrategy(bool drawToMetaFile);
		void Render(Rectangle bounds);
		void RenderHighlightedItems();
		void RenderDesignModeNoDataPresentation(Rectangle bounds);
	}
	/// <summary>
	/// The sunburst's twin of TreeMapView: a ring per level (up to MaxVisibleLevel when it is above 0) around a hole of
	/// HoleRadiusPercent of the radius; each item sweeps its share of its parent's angle (at the top, of 360 degrees)
	/// from StartAngle in SweepDirection. The hole shows the centre label.
	/// </summary>
	public class SunburstView : ITreeMapView, ICenterLabelPatternValueHolder {
		readonly IRenderer renderer;
		readonly InnerSunburst sunburst;
		readonly HierarchicalViewBehavior behavior = new HierarchicalViewBehavior();
		/// <summary>
		/// The root collection of the sunburst, created with no parent item; UpdateItems refills it
		/// in place.
		/// </summary>
		readonly SunburstViewDataCollection items = new SunburstViewDataCollection(null);
		readonly SunburstCenterLabelViewData centerLabel;
		Rectangle innerBounds;
		/// <summary>
		/// The number of levels that hold at least one item; CalculateLayout divides the ring area
		/// by it.
		/// </summary>
		int levelCount;
		/// <summary>
		/// Sum of the values of the renderable top-level items, exposed to the centre label as
		/// TotalValue.
		/// </summary>
		double totalValue;
		public SunburstView(IRenderer renderer, InnerSunburst appearanceProvider) {
			this.renderer = renderer;
			this.sunburst = appearanceProvider;
			centerLabel = new SunburstCenterLabelViewData(appearanceProvider.CenterLabel);
		}
		double ICenterLabelPatternValueHolder.TotalValue { get { return totalValue; } }
		public IEnumerable<IInteractiveElement> InteractiveItems { get { return items; } }
		public IEnumerable<IHitTestableElement> HitTestableItems {
			get {
				// A copy of the top-level items with the centre label appended, so the hit test
				// tries every ring before the label.
				List<IHitTestableElement> elements = new List<IHitTestableElement>(items);
				if(centerLabel.CanRender)
					elements.Add(centerLabel);
				return elements;
			}
		}
		public void UpdateItems(IEnumerable<IHierarchicalItem> source) {
			// Clears the old view data and depth first; a null source leaves an empty view whose
			// total is 0.
			items.Clear();
			levelCount = 0;
			if(source != null)
				FillItems(source, items, 0);
			totalValue = Total(items);
		}
		void FillItems(IEnumerable<IHierarchicalItem> source, SunburstViewDataCollection target, int level) {
			// A positive MaxVisibleLevel of 2 keeps levels 0 and 1 and builds no children below
			// them; 0 or less means no limit.
			if(sunburst.MaxVisibleLevel > 0 && level >= sunburst.MaxVisibleLevel)
				return;
			// The foreach casts every source item to ISunburstItem, so any other item type throws
			// InvalidCastException here.
			foreach(ISunburstItem item in source) {
				// Counted per item, so a level whose children collections are all empty adds no
				// ring.
				levelCount = Math.Max(levelCount, level + 1);
				SunburstItemViewData viewData = new SunburstItemViewData(item);
				if(item.Children != null)
					FillItems(item.Children, viewData.Children, level + 1);
				target.Add(viewData);
			}
		}
		static double Total(SunburstViewDataCollection items) {
			double total = 0;
			foreach(SunburstItemViewData item in items)
				if(item.CanRender)
					total += item.Item.Value;
			return total;
		}
		public void ColorizeItems(IColorizerController colorizerController) {
			// The index of the deepest level: three levels give 2, and an empty view gives 0
			// rather than -1.
			colorizerController.ColorizeItems(items, Math.Max(0, levelCount - 1));
		}
		public void ApplyAppearance(IHierarchicalControlSkinProvider skinProvider) {
			// One parser built from LeafTextPattern labels the items of every level.
			ApplyAppearance(items, behavior.GetPatternParser(sunburst.LeafTextPattern));
			centerLabel.ApplyStyle(null);
			// Uses this view's TotalValue, so UpdateItems has to run first, as
			// ViewController.UpdateView does.
			centerLabel.CalculateLabelText(this, sunburst.CenterLabel.TextPattern);
		}
		void ApplyAppearance(SunburstViewDataCollection collection, PatternParser parser) {
			foreach(SunburstItemViewData viewData in collection) {
				// Every item starts from a fresh default sunburst style. A SunburstItem applies
				// its own style together with the control's ItemStyle; any other ISunburstItem
				// gets only the control's ItemStyle merged in.
				SunburstItemStyle style = TreeMapItemStyleProvider.CreateSunburstItemStyle();
				SunburstItem item = viewData.Item as SunburstItem;
				if(item != null)
					item.ApplyStyle(style, sunburst.ItemStyle);
				else
					style.MergeFrom(sunburst.ItemStyle);
				viewData.SetStyle(sunburst, style);
				viewData.UpdateLabel(parser);
				ApplyAppearance(viewData.Children, parser);
			}
		}
		public void ResetInnerBounds() {
			// Forces the next CalculateLayout to recompute, since it returns early when the inner
			// bounds are unchanged.
			innerBounds = Rectangle.Empty;
		}
		public void CalculateLayout(Rectangle bounds) {
			Rectangle newInnerBounds = behavior.DecreaseRectangle(sunburst.BorderOptions.CalcBorderedRect(bounds), sunburst.Padding);
			// Same bounds keep the previous angles and radii; ViewController calls
			// ResetInnerBounds after data, appearance or layout changes so those still lay the
			// view out again.
			if(innerBounds == newInnerBounds)
				return;
			innerBounds = newInnerBounds;
			// Example: inner bounds (0,0,200,100) give centre (100,50) and radius 50;
			// HoleRadiusPercent 40 gives a hole of 20; three levels give rings 10 wide, spanning
			// 20-30, 30-40 and 40-50. With no levels the ring width is 0.
			Point center = new Point(innerBounds.X + innerBounds.Width / 2, innerBounds.Y + innerBounds.Height / 2);
			float radius = Math.Min(innerBounds.Width, innerBounds.Height) / 2f;
			float holeRadius = radius * sunburst.HoleRadiusPercent / 100f;
			float ringWidth = levelCount == 0 ? 0 : (radius - holeRadius) / levelCount;
			CalculateLayout(items, center, holeRadius, ringWidth, (float)sunburst.StartAngle, 360);
			// With ShowCenterLabel off the label gets radius 0.
			centerLabel.UpdateLayout(sunburst.ShowCenterLabel ? holeRadius : 0, center);
		}
		/// <summary>
		/// Angles are in degrees, clockwise on screen from the positive x axis; a counterclockwise item keeps a positive
		/// sweep and starts where the sweep ends.
		/// </summary>
		void CalculateLayout(SunburstViewDataCollection collection, Point center, float holeRadius, float ringWidth, float startAngle, float sweepAngle) {
			bool clockwise = sunburst.SweepDirection == SunburstSweepDirection.Clockwise;
			double total = Total(collection);
			float angle = startAngle;
			foreach(SunburstItemViewData viewData in collection) {
				// A zero total (no renderable items, or all values 0) gives every item a 0 sweep,
				// which RenderItems then skips. Example, StartAngle 90, values 1 and 3: sweeps 90
				// and 270.
				float sweep = total > 0 && viewData.CanRender ? (float)(sweepAngle * viewData.Item.Value / total) : 0;
				// Clockwise, those items start at 90 and 180. Counterclockwise, the first covers 0
				// to 90 and the second starts at 0 - 270 = -270.
				float start = clockwise ? angle : angle - sweep;
				// C# % keeps the dividend's sign, hence the extra +360 and second %: -270 becomes
				// 90 and 450 becomes 90.
				viewData.UpdateLayout(behavior, center, holeRadius, ringWidth, (start % 360 + 360) % 360, sweep);
				// Children fill the next ring outward within the parent's sweep, starting from the
				// parent's leading edge in the sweep direction.
				CalculateLayout(viewData.Children, center, holeRadius + ringWidth, ringWidth, angle, sweep);
				angle += clockwise ? sweep : -sweep;
			}
		}
		public void UpdateStrategy(bool drawToMetaFile) {
			behavior.UpdateStrategy(drawToMetaFile);
		}
		public void Render(Rectangle bounds) {
			renderer.Clear(Color.Transparent);
			// The transparent clear comes first, so a translucent BackColor is drawn over
			// transparency rather than over an earlier picture.
			behavior.FillBackgroundAndRenderBorder(renderer, bounds, innerBounds, sunburst.BackColor, sunburst.BorderOptions);
			RenderItems(items, false);
			if(centerLabel.CanRender) {
				Rectangle labelBounds = centerLabel.LabelBounds;
				// The label background is a full 360 degree disk whose radius is half the label
				// bounds' width, centred in those bounds.
				PointF center = new PointF(labelBounds.X + labelBounds.Width / 2f, labelBounds.Y + labelBounds.Height / 2f);
				renderer.FillSector(center, 0, labelBounds.Width / 2f, 0, 360, centerLabel.BackgroundColor);
				using(NativeFont font = new NativeFont(centerLabel.TextFont))
					renderer.DrawBoundedText(centerLabel.LabelText, font, centerLabel.ForegroundColor, labelBounds, StringAlignment.Center, StringAlignment.Center, behavior.CalcTextRenderingHint(centerLabel.BackgroundColor));
			}
		}
		public void RenderHighlightedItems() {
			RenderItems(items, true);
		}
		public void RenderDesignModeNoDataPresentation(Rectangle bounds) {
			behavior.RenderDesignModeNoDataPresentation(renderer, TreeMapView.EmptyTreeMapMessage, bounds, innerBounds, sunburst.BackColor, sunburst.BorderOptions);
		}
		/// <summary>
		/// highlightedOnly redraws just the highlighted and selected items, with their hatch.
		/// </summary>
		void RenderItems(SunburstViewDataCollection collection, bool highlightedOnly) {
			foreach(SunburstItemViewData viewData in collection) {
				// Skipped items are not descended into; their children could not draw anyway,
				// since a parent's zero sweep is passed on to them.
				if(viewData.SweepAngle <= 0 || viewData.Radius <= 0)
					continue;
				if(!highlightedOnly || viewData.IsHighlighted || viewData.IsSelected)
					RenderItem(viewData, behavior.RenderStrategy.GetUseHighlighting(highlightedOnly));
				RenderItems(viewData.Children, highlightedOnly);
			}
		}
		void RenderItem(SunburstItemViewData viewData, bool useHighlighting) {
			float start = viewData.StartAngle, sweep = viewData.SweepAngle, hole = viewData.HoleRadius, radius = viewData.Radius;
			renderer.FillSector(viewData.Center, hole, radius, start, sweep, viewData.ActualFill);
			IAppearanceProvider appearance = sunburst;
			// Selection wins over highlighting: an item that is both gets the selected hatch.
			HierarchicalChartHatchBrush hatch = !useHighlighting ? null : viewData.IsSelected ? appearance.SelectedItemHatch : viewData.IsHighlighted ? appearance.HighlightedItemHatch : null;
			if(hatch != null)
				renderer.FillSector(viewData.Center, hole, radius, start, sweep, hatch.HatchStyle, behavior.RenderStrategy.GetColorWithTransparency(viewData.ActualFill, hatch.HatchColor));
			renderer.DrawSector(viewData.Center, hole, radius, start, sweep, behavior.RenderStrategy.GetColorWithTransparency(viewData.ActualFill, viewData.BorderColor), 1);
			// The label is drawn only when it fits and has text.
			if(viewData.CanRenderLabel && !string.IsNullOrEmpty(viewData.Label))
				using(NativeFont font = new NativeFont(viewData.Font))
					renderer.DrawText(viewData.Label, viewData.TextColor, viewData.TextGlowColor, font, viewData.LabelBounds, StringAlignment.Center, StringAlignment.Center, TreeMapItemViewData.DefaultStrokeSize);
		}
	}
	/// <summary>
	/// Holds a control's data adapter and turns its DataAdapterChanged into a data update of the control.
	/// </summary>
	public abstract class DataController : HierarchicalElement {
		protected DataController(HierarchicalElement owner) : base(owner) {
		}
		public abstract IEnumerable<IHierarchicalItem> Items { get; }
		/// <summary>
		/// An adapter's change becomes a Data update, so the next render rebuilds the view's items
		/// from the adapter.
		/// </summary>
		protected void OnDataAdapterChanged(object sender, DataAdapterChangedEventArgs e) {
			ProcessChanged(UpdateType.Data);
		}
	}
	public class SunburstDataController : DataController {
		ISunburstDataAdapter dataAdapter;
		public SunburstDataController(InnerSunburst sunburst) : base(sunburst) {
		}
		public override IEnumerable<IHierarchicalItem> Items { get { return dataAdapter == null ? null : dataAdapter.Items; } }
		public ISunburstDataAdapter DataAdapter {
			get { return dataAdapter; }
			set {
				if(dataAdapter == value)
					return;
				// Assigning the same adapter raises nothing. Otherwise the old adapter is unhooked
				// so its later changes no longer reach this control.
				ApplyPropertyChanging();
				if(dataAdapter != null)
					dataAdapter.DataAdapterChanged -= OnDataAdapterChanged;
				dataAdapter = value;
				if(dataAdapter != null)
					dataAdapter.DataAdapterChanged += OnDataAdapterChanged;
				ProcessChanged(UpdateType.Data);
			}
		}
	}
	public class TreeMapDataController : DataController {
		ITreeMapDataAdapter dataAdapter;
		public TreeMapDataController(InnerTreeMap treeMap) : base(treeMap) {
		}
		public override IEnumerable<IHierarchicalItem> Items { get { return dataAdapter == null ? null : dataAdapter.Items; } }
		public ITreeMapDataAdapter DataAdapter {
			get { return dataAdapter; }
			set {
				if(dataAdapter == value)
					return;
				ApplyPropertyChanging();
				if(dataAdapter != null)
					dataAdapter.DataAdapterChanged -= OnDataAdapterChanged;
				dataAdapter = value;
				if(dataAdapter != null)
					dataAdapter.DataAdapterChanged += OnDataAdapterChanged;
				ProcessChanged(UpdateType.Data);
			}
		}
	}
	/// <summary>
	/// Keeps the view in step with the inner control it owns: a data change rebuilds the view from the data adapter's
	/// items, an appearance change recolours and restyles it, both (and a layout change) lay it out again. The drawn
	/// picture is kept in a BitmapCache, so highlight changes only redraw the highlighted items over it. Between
	/// LockUpdate and UnLockUpdate nothing is drawn.
	/// </summary>
	public abstract class ViewController : HierarchicalElement {
		readonly InnerHierarchicalControlBase innerControl;
		readonly IRenderer renderer;
		BitmapCache cache;
		int lockCount;
		/// <summary>
		/// dataChanged starts true so the first Render builds the items from the data adapter.
		/// </summary>
		bool dataChanged = true, appearanceChanged, layoutChanged;
		protected ViewController(IRenderer renderer, InnerHierarchicalControlBase innerControl) {
			this.renderer = renderer;
			this.innerControl = innerControl;
		}
		protected InnerHierarchicalControlBase InnerControl { get { return innerControl; } }
		protected abstract ITreeMapView View { get; }
		protected abstract DataController DataController { get; }
		protected abstract IColorizerController ColorizerController { get; }
		protected abstract void UpdateRenderContext(IRenderer renderer, Graphics graphics);
		internal override void RaiseChanged(UpdateType updateType) {
			// Flags accumulate until UpdateView consumes them, so several changes between two
			// paints cost a single rebuild. NonSpecific sets no flag and keeps the cached bitmap.
			dataChanged |= updateType == UpdateType.Data;
			appearanceChanged |= updateType == UpdateType.Appearance;
			layoutChanged |= updateType == UpdateType.Layout;
			if(updateType != UpdateType.NonSpecific)
				ResetCache();
			base.RaiseChanged(updateType);
		}
		void ResetCache() {
			if(cache != null)
				cache.Dispose();
			cache = null;
		}
		void UpdateView(Rectangle bounds) {
			if(dataChanged) {
				// Items are rebuilt before the control's groups are cleared, so any group
				// information built afterwards comes from the new items.
				View.UpdateItems(DataController.Items);
				innerControl.ClearGroups();
			}
			if(dataChanged || appearanceChanged) {
				// Colours are assigned before styles are applied; both run after a data change
				// too, since new view items carry neither.
				View.ColorizeItems(ColorizerController);
				View.ApplyAppearance(innerControl);
			}
			if(dataChanged || appearanceChanged || layoutChanged)
				View.ResetInnerBounds();
			dataChanged = appearanceChanged = layoutChanged = false;
			// Layout is asked for on every render; with unchanged bounds and no pending change the
			// view can return early.
			View.CalculateLayout(bounds);
		}
		void RenderView(Rectangle bounds) {
			IEnumerable<IHierarchicalItem> items = DataController.Items;
			// Shows the design-mode placeholder when the adapter yields no item; MoveNext checks
			// for a first item without enumerating them all.
			if(innerControl.Container.DesignMode && (items == null || !items.GetEnumerator().MoveNext()))
				View.RenderDesignModeNoDataPresentation(bounds);
			else
				View.Render(bounds);
		}
		public void Render(Rectangle bounds, Graphics graphics, bool drawToMetaFile) {
			// While locked or with empty bounds nothing is drawn, and the change flags stay set
			// for the next render.
			if(lockCount > 0 || bounds.Width <= 0 || bounds.Height <= 0)
				return;
			View.UpdateStrategy(drawToMetaFile);
			UpdateView(bounds);
			// Metafile output is drawn straight to the given graphics every time, is never cached
			// and gets no separate highlight pass.
			if(drawToMetaFile) {
				UpdateRenderContext(renderer, graphics);
				RenderView(bounds);
				return;
			}
			// The bitmap is redrawn when a change dropped it or the size changed. The translation
			// maps bounds to the bitmap's origin: with bounds at (10,20), a point drawn at (10,20)
			// lands on pixel (0,0).
			if(cache == null || cache.Size != bounds.Size) {
				ResetCache();
				cache = new BitmapCache(bounds);
				UpdateRenderContext(renderer, cache.Graphics);
				cache.Graphics.TranslateTransform(-bounds.X, -bounds.Y);
				RenderView(bounds);
				cache.DisposeGraphics();
			}
			// Each paint copies the cached picture, then draws the highlighted and selected items
			// over it, so hovering needs no full redraw of the view.
			UpdateRenderContext(renderer, graphics);
			cache.Render(renderer);
			View.RenderHighlightedItems();
		}
		public void LockUpdate() {
			lockCount++;
		}
		public void UnLockUpdate() {
			// An UnLockUpdate with no lock held does nothing. When the count falls to zero the
			// cache is dropped and the container invalidated, so changes made while locked get
			// drawn.
			if(lockCount > 0 && --lockCount == 0) {
				ResetCache();
				innerControl.Container.Invalidate();
			}
		}
		protected override void DisposeOverride() {
			ResetCache();
			base.DisposeOverride();
		}
	}
	/// <summary>
	/// The tree map's twin of InnerSunburst: the model behind TreeMapControl, and the appearance its view reads.
	/// </summary>
	[SerializationContext(typeof(TreeMapSerializationContext))]
	public class InnerTreeMap : InnerHierarchicalControlBase, ITreeMapAppearanceProvider, IStyleProvider {
		readonly TreeMapDataController dataController;
		readonly TreeMapColorizerController colorizerController;
		readonly TreeMapViewController viewController;
		readonly TreeMapView view;
		readonly TreeMapItemLeafStyle leafStyle;
		readonly TreeMapItemGroupStyle groupStyle;
		/// <summary>
		/// Groups start with the same text pattern as leaves.
		/// </summary>
		string groupTextPattern = DefaultLeafTextPattern;
		DefaultBoolean leafBorderVisible = DefaultBoolean.Default;
		DefaultBoolean groupBorderVisible = DefaultBoolean.Default;
		public InnerTreeMap()
			: this(new EmptyTreeMapContainer()) { }
		public InnerTreeMap(ITreeMapContainer container)
			: base(container) {
			// One renderer is shared by the view controller and the view, so the context
			// UpdateRenderContext sets is the one the view draws into.
			IRenderer renderer = new GdiPlusRenderer();
			viewController = new TreeMapViewController(this, renderer);
			leafStyle = ElementHelper.CreateStyle<TreeMapItemLeafStyle>(this);
			groupStyle = ElementHelper.CreateStyle<TreeMapItemGroupStyle>(this);
			view = new TreeMapView(renderer, this);
			dataController = new TreeMapDataController(this);
			colorizerController = new TreeMapColorizerController(this);
			Owner = viewController;
		}
		protected override IEnumerable<IInteractiveElement> ActualItems { get { return view.InteractiveItems; } }
		protected override IEnumerable<IHitTestableElement> HitTestableElements { get { return view.HitTestableItems; } }
		public TreeMapView View { get { return view; } }
		public DataController DataController { get { return dataController; } }
		public IColorizerController ColorizerController { get { return colorizerController; } }
		[XtraSerializableProperty(XtraSerializationVisibility.Content, true)]
		public ITreeMapDataAdapter DataAdapter {
			get { return dataController.DataAdapter; }
			set { dataController.DataAdapter = value; }
		}
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public ITreeMapColorizer Colorizer {
			get { return colorizerController.Colorizer; }
			set { colorizerController.Colorizer = value; }
		}
		public ITreeMapLayoutAlgorithm LayoutAlgorithm {
			get { return view.LayoutAlgorithm; }
			set {
				// The same algorithm raises nothing; a new one raises a Layout change, which lays
				// the items out again without rebuilding them.
				if(view.LayoutAlgorithm == value)
					return;
				ApplyPropertyChanging();
				view.LayoutAlgorithm = value;
				ProcessChanged(UpdateType.Layout);
			}
		}
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public TreeMapItemLeafStyle LeafStyle { get { return leafStyle; } }
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public TreeMapItemGroupStyle GroupStyle { get { return groupStyle; } }
		void Update<T>(ref T field, T value) {
			// Equals is the static object.Equals, so null values compare without throwing; an
			// unchanged value raises no appearance update.
			if(!Equals(field, value)) {
				field = value;
				UpdateAppearance();
			}
		}
		[XtraSerializableProperty]
		public string GroupTextPattern { get { return groupTextPattern; } set { Update(ref groupTextPattern, value); } }
		[XtraSerializableProperty]
		public DefaultBoolean LeafBorderVisible { get { return leafBorderVisible; } set { Update(ref leafBorderVisible, value); } }
		[XtraSerializableProperty]
		public DefaultBoolean GroupBorderVisible { get { return groupBorderVisible; } set { Update(ref groupBorderVisible, value); } }
		protected override bool NeedToCreateContentPropertyValue(XtraItemEventArgs e) {
			// DataAdapter and Colorizer are interface-typed content properties, so their values
			// must be created during deserialization; AfterDeserializeCore then sets them through
			// the setters, which hook their change events.
			return base.NeedToCreateContentPropertyValue(e) || e.Item.Name == "DataAdapter" || e.Item.Name == "Colorizer";
		}
		protected override void AfterDeserializeCore(XtraItemEventArgs e) {
			// The as cast turns a value of another type into null.
			if(e.Item.Name == "DataAdapter")
				DataAdapter = e.Item.Value as ITreeMapDataAdapter;
			else if(e.Item.Name == "Colorizer")
				Colorizer = e.Item.Value as ITreeMapColorizer;
		}
		protected override HitTestController CreateHitTestController() {
			return new TreeMapHitTestController(this);
		}
		protected override InteractionController CreateInteractionController() {
			// The tree map highlights only the element under the mouse, never its path or subtree.
			return new InteractionController(this, SunburstHighlightMode.Single);
		}
		protected override SelectionController CreateSelectionController() {
			return new TreeMapSelectionController(this);
		}
		protected override InsideRectangularBorder CreateBorderOptions() {
			return new InsideRectangularBorder(false, TreeMapItemStyleProvider.DefaultTreeMapBorderColor, this);
		}
		protected override void DrawContentCore(Graphics graphics, Rectangle bounds, bool drawToMetaFile) {
			viewController.Render(bounds, graphics, drawToMetaFile);
		}
		protected override PatternDataProvider CreateToolTipPatternProvider(PatternConstants patternConstant) {
			return new ToolTipPatternProvider(patternConstant);
		}
		protected override HierarchicalElement CreateObjectForCloneCore() {
			return new InnerTreeMap();
		}
		internal override bool ShouldSerializeColorizer() {
			return colorizerController.ShouldSerializeColorizer();
		}
		internal override void ResetColorizer() {
			colorizerController.ResetColorizer();
		}
		protected override void UpdateColorizer() {
			colorizerController.UpdateColorizer();
		}
		protected override void BeginInitCore() {
			// BeginInit and EndInit lock and unlock drawing; nested pairs balance through the view
			// controller's lock count.
			viewController.LockUpdate();
		}
		protected override void EndInitCore() {
			viewController.UnLockUpdate();
		}
		protected override void DisposeOverride() {
			base.DisposeOverride();
			viewController.Dispose();
		}
		/// <summary>
		/// Takes over another tree map's settings, styles, and copies of its data adapter and colorizer.
		/// </summary>
		protected override void AssignCore(HierarchicalElement obj) {
			base.AssignCore(obj);
			InnerTreeMap treeMap = obj as InnerTreeMap;
			if(treeMap == null)
				return;
			if(treeMap.DataAdapter is TreeMapElement) {
				// The copy is a new instance of the source adapter's own type, so that type needs
				// a public parameterless constructor. An adapter that is not a TreeMapElement is
				// not copied and this map keeps its own.
				TreeMapElement adapter = (TreeMapElement)Activator.CreateInstance(treeMap.DataAdapter.GetType());
				adapter.Assign((TreeMapElement)treeMap.DataAdapter);
				DataAdapter = (ITreeMapDataAdapter)adapter;
			}
			if(treeMap.Colorizer is TreeMapElement)
				Colorizer = (ITreeMapColorizer)((TreeMapElement)treeMap.Colorizer).Clone();
			leafStyle.Assign(treeMap.leafStyle);
			groupStyle.Assign(treeMap.groupStyle);
			// These three are assigned to their fields rather than through their setters, so no
			// appearance update is raised for them; LayoutAlgorithm goes through its property and
			// raises a Layout change when it differs.
			groupTextPattern = treeMap.groupTextPattern;
			leafBorderVisible = treeMap.leafBorderVisible;
			groupBorderVisible = treeMap.groupBorderVisible;
			LayoutAlgorithm = treeMap.LayoutAlgorithm;
		}
		public List<ITreeMapItem> GetItemPath(ITreeMapItem item) {
			return GetItemPathCore(item, DataAdapter.Items);
		}
		public TreeMapHitInfo CalcHitInfo(Point hitPoint) {
			return new TreeMapHitInfo(HitTestController.HitTest(hitPoint));
		}
		public override ToolTipControlInfo GetToolTipControlInfo(Point point) {
			TreeMapHitInfo info = CalcHitInfo(point);
			// Returns null when the point is not over a tree map item.
			if(!info.InTreeMapItem)
				return null;
			return new ToolTipControlInfo(info.TreeMapItem, CalculateToolTipText<ITreeMapItem>(info.TreeMapItem, ToolTipLeafPattern));
		}
	}
	/// <summary>
	/// The default styles when no skin is active. Each call gives a new style, for the view to merge into.
	/// </summary>
	public class TreeMapItemStyleProvider : IDefaultStyleProvider {
		static readonly Font DefaultFont = new Font(FontFamily.GenericSansSerif, 9f);
		static readonly Font DefaultGroupFont = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
		static readonly Font DefaultCenterLabelFont = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
		/// <summary>
		/// Black at alpha 96, a translucent glow behind label text.
		/// </summary>
		static readonly Color DefaultTextGlowColor = Color.FromArgb(96, Color.Black);
		public static Palette DefaultPalette { get { return Palette.DXTreeMapPalette; } }
		public static Color DefaultTreeMapBorderColor { get { return Color.DarkGray; } }
		public static Color DefaultRootGroupFill { get { return Color.Gainsboro; } }
		public static Color DefaultRootGroupTextColor { get { return Color.DimGray; } }
		public static Font DefaultSunburstCenterLabelFont { get { return DefaultCenterLabelFont; } }
		public virtual TreeMapItemLeafStyle DefaultLeafStyle {
			get {
				// Each get builds a new style, so a caller may change it, as
				// SkinTreeMapItemStyleProvider does with the border colour.
				return new TreeMapItemLeafStyle { Fill = Color.SteelBlue, TextColor = Color.White, TextGlowColor = DefaultTextGlowColor, Font = DefaultFont,
					BorderVisible = true, BorderColor = Color.White, Padding = new Padding(4), LabelAlignment = StringAlignment.Near, LabelVerticalAlignment = StringAlignment.Near };
			}
		}
		public virtual TreeMapItemGroupStyle DefaultGroupStyle {
			get {
				return new TreeMapItemGroupStyle { Fill = DefaultRootGroupFill, TextColor = DefaultRootGroupTextColor, Font = DefaultGroupFont, BorderVisible = true, BorderColor = Color.White,
					SubGroupFill = Color.WhiteSmoke, SubGroupBorderColor = Color.White, SubGroupTextColor = Color.Gray, SubGroupFont = DefaultFont,
					HeaderPadding = new Padding(4, 2, 4, 2), SubGroupHeaderPadding = new Padding(4, 1, 4, 1), Padding = new Padding(2), LabelAlignment = StringAlignment.Near };
			}
		}
		internal static SunburstItemStyle CreateSunburstItemStyle() {
			return new SunburstItemStyle { Fill = Color.SteelBlue, BorderColor = Color.White, Font = DefaultFont, TextColor = Color.White, TextGlowColor = DefaultTextGlowColor };
		}
	}
	/// <summary>
	/// The defaults with the active skin's border colour.
	/// </summary>
	public class SkinTreeMapItemStyleProvider : TreeMapItemStyleProvider {
		readonly Color borderColor;
		public SkinTreeMapItemStyleProvider(IHierarchicalControlSkinProvider skinProvider) {
			// The skin's left border colour is read once, when the provider is constructed.
			borderColor = GridSkins.GetSkin(skinProvider)[GridSkins.SkinBorder].Border.GetLeft();
		}
		public override TreeMapItemLeafStyle DefaultLeafStyle {
			get {
				TreeMapItemLeafStyle style = base.DefaultLeafStyle;
				style.BorderColor = borderColor;
				return style;
			}
		}
		public override TreeMapItemGroupStyle DefaultGroupStyle {
			get {
				TreeMapItemGroupStyle style = base.DefaultGroupStyle;
				// Group and subgroup borders both take the skin colour.
				style.BorderColor = style.SubGroupBorderColor = borderColor;
				return style;
			}
		}
	}
	public class TreeMapItemStyleMerger {
		public void Merge(HierarchicalItemStyle destination, HierarchicalItemStyle source) {
			destination.MergeFrom(source);
		}
	}
	/// <summary>
	/// Merges the control's style, then the item's own, into the default style: only values set override.
	/// </summary>
	public class TreeMapCustomItemStyleMerger : TreeMapItemStyleMerger {
		public void Merge(HierarchicalItemStyle destination, HierarchicalItemStyle source, HierarchicalItemStyle itemStyle) {
			// The control's style is merged first and the item's second, so a value set on the
			// item overrides the same value set on the control.
			destination.MergeFrom(source);
			destination.MergeFrom(itemStyle);
		}
	}
	/// <summary>
	/// The border drawn inside a control's bounds. A colour left unset follows the skin (UpdateSkinColor), else the
	/// default colour.
	/// </summary>
	public class InsideRectangularBorder : HierarchicalElement {
		readonly Color defaultColor;
		bool visible;
		Color color;
		Color skinColor;
		/// <summary>
		/// A new border is one pixel thick.
		/// </summary>
		int thickness = 1;
		public InsideRectangularBorder(bool defaultVisible, Color defaultColor, HierarchicalElement owner) : base(owner) {
			this.visible = defaultVisible;
			this.defaultColor = defaultColor;
		}
		void Update<T>(ref T field, T value) {
			if(Equals(field, value))
				return;
			ApplyPropertyChanging();
			field = value;
			// Visibility, colour and thickness all raise a Layout change, since CalcBorderedRect
			// depends on them and the view lays out again.
			ProcessChanged(UpdateType.Layout);
		}
		[XtraSerializableProperty]
		public bool Visible { get { return visible; } set { Update(ref visible, value); } }
		[XtraSerializableProperty]
		public Color Color { get { return !color.IsEmpty ? color : !skinColor.IsEmpty ? skinColor : defaultColor; } set { Update(ref color, value); } }
		[XtraSerializableProperty]
		public int Thickness { get { return thickness; } set { Update(ref thickness, value); } }
		public bool IsColorDefault { get { return color.IsEmpty; } }
		bool ShouldSerializeColor() { return !IsColorDefault; }
		public void UpdateSkinColor(Color color) {
			// Stores the skin colour without raising any change.
			skinColor = color;
		}
		public void Assign(InsideRectangularBorder border) {
			// Copies the fields directly, raising no change, and leaves this border's skin colour
			// as it is.
			visible = border.visible;
			color = border.color;
			thickness = border.thickness;
		}
		public Rectangle CalcBorderedRect(Rectangle bounds) {
			if(!visible || thickness <= 0)
				return bounds;
			// Bounds (0,0,100,50) with thickness 2 give (2,2,96,46); a thickness of 25 or more on
			// that height leaves no height, so Rectangle.Empty is returned.
			Rectangle rect = Rectangle.Inflate(bounds, -thickness, -thickness);
			return rect.Width > 0 && rect.Height > 0 ? rect : Rectangle.Empty;
		}
	}
	public class TreeMapSerializationContext {
	}
}
