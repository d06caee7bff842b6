/*
 * Sunburst version of the hierarchical control base. The constructor creates one GDI+ renderer,
 * shared by the view controller and the view, then creates the data and colorizer controllers and
 * makes the view controller the element's owner. Layout setters short-circuit on equal values,
 * call ApplyPropertyChanging and then ProcessChanged with a layout update, while MaxVisibleLevel
 * raises a data update. Drawing goes to the view controller, whose updates BeginInit and EndInit
 * lock and unlock. Tool tips come from a hit test at the point followed by pattern text for the
 * item hit.
 */
namespace DevExpress.XtraTreeMap.Native {
	using DevExpress.TreeMap;
	using System;
	using System.Collections.Generic;
	using DevExpress.TreeMap.Drawing;
	using DevExpress.Utils.Drawing;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using EventArgs = System.EventArgs;
	using System.Collections;
	using DevExpress.XtraTreeMap.Native;
	using DevExpress.TreeMap.Native;
	using DevExpress.XtraTreeMap.Printing;
	using DevExpress.XtraPrinting;
	using DevExpress.Utils.Serializing.Helpers;
	using DevExpress.Utils.Serializing;

	[SerializationContext(typeof(TreeMapSerializationContext))]
	public class InnerSunburst : InnerHierarchicalControlBase, ISunburstAppearanceProvider, IAppearanceProvider, IMaxVisibleLevelProvider {
		/// <summary>
		/// HoleRadiusPercent accepts 0 through 100 inclusive.
		/// </summary>
		const int DefaultHoleRadiusPercent = 20;
		const string HoleRadiusPercentErrMsg = "The hole percentage should be greater than or equal to 0 and less than or equal to 100.";

		readonly SunburstDataController dataController;
		readonly SunburstColorizerController colorizerController;
		readonly SunburstViewController viewController;
		readonly SunburstView view;
		SunburstItemStyle style;
		SunburstSweepDirection sweepDirection;
		double startAngle;

		bool showCenterLabel = true;
		SunburstCenterLabel centerLabel;
		SunburstHighlightMode highlightMode = SunburstHighlightMode.PathFromRoot;
		int holeRadiusPercent = DefaultHoleRadiusPercent;
		/// <summary>
		/// Starts at 0; this setter skips ApplyPropertyChanging, unlike the layout setters.
		/// </summary>
		int maxVisibleLevel;

		protected override IEnumerable<IInteractiveElement> ActualItems { get { return view.InteractiveItems; } }
		protected override IEnumerable<IHitTestableElement> HitTestableElements { get { return view.HitTestableItems; } }

		ICenterLabelAppearanceProvider ISunburstAppearanceProvider.CenterLabel { get { return centerLabel; } }

		public SunburstView View { get { return view; } }
		public SunburstColorizerController ColorizerController { get { return colorizerController; } }
		public SunburstDataController DataController { get { return dataController; } }
		[XtraSerializableProperty(XtraSerializationVisibility.Content, true)]
		public ISunburstDataAdapter DataAdapter {
			get { return dataController.DataAdapter; }
			set { dataController.DataAdapter = value; }
		}
		[XtraSerializableProperty()]
		public bool ShowCenterLabel {
			get { return showCenterLabel; }
			set {
				if (showCenterLabel == value)
					return;
				// ApplyPropertyChanging runs before the field changes, while the old value is
				// still in place.
				ApplyPropertyChanging();
				showCenterLabel = value;
				ProcessChanged(UpdateType.Layout);
			}
		}
		[XtraSerializableProperty()]
		public SunburstHighlightMode HighlightMode {
			get { return highlightMode; }
			set {
				if (highlightMode == value)
					return;
				ApplyPropertyChanging();
				highlightMode = value;
				// CreateInteractionController passes highlightMode in, so a new mode takes effect
				// only by replacing the controller; no ProcessChanged is raised.
				UpdateInteractionController();
			}
		}
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public ISunburstColorizer Colorizer {
			get { return colorizerController.Colorizer; }
			set { colorizerController.Colorizer = value; }
		}
		[XtraSerializableProperty()]
		public SunburstSweepDirection SweepDirection {
			get { return sweepDirection; }
			set {
				if (sweepDirection == value)
					return;
				ApplyPropertyChanging();
				sweepDirection = value;
				ProcessChanged(UpdateType.Layout);
			}
		}
		[XtraSerializableProperty()]
		public double StartAngle {
			get { return startAngle; }
			set {
				if (startAngle == value)
					return;
				ApplyPropertyChanging();
				startAngle = value;
				ProcessChanged(UpdateType.Layout);
			}
		}
		[XtraSerializableProperty()]
		public int HoleRadiusPercent {
			get { return holeRadiusPercent; }
			set {
				// The equality check comes before validation. Setting 150 throws ArgumentException
				// and leaves the old value, while setting the current value returns without any
				// check.
				if (holeRadiusPercent == value)
					return;
				if (value < 0 || value > 100)
					throw new ArgumentException(HoleRadiusPercentErrMsg);
				ApplyPropertyChanging();
				holeRadiusPercent = value;
				ProcessChanged(UpdateType.Layout);
			}
		}
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public SunburstCenterLabel CenterLabel { get { return centerLabel; } }
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public SunburstItemStyle ItemStyle { get { return style; } }
		[XtraSerializableProperty]
		public int MaxVisibleLevel {
			get { return maxVisibleLevel; }
			set {
				if (maxVisibleLevel != value) {
					maxVisibleLevel = value;
					ProcessChanged(UpdateType.Data);
				}
			}
		}
		public InnerSunburst()
			: this(new EmptyTreeMapContainer()) { }
		/// <summary>
		/// The base constructor has already called the factory overrides; they use only this
		/// control and highlightMode, whose initializer runs before any constructor. Owner is
		/// assigned last, after every controller exists.
		/// </summary>
		public InnerSunburst(ITreeMapContainer container)
			: base(container) {
			centerLabel = new SunburstCenterLabel(this);
			IRenderer renderer = new GdiPlusRenderer();
			viewController = new SunburstViewController(this, renderer);
			view = new SunburstView(renderer, this);
			style = ElementHelper.CreateStyle<SunburstItemStyle>(this);
			dataController = new SunburstDataController(this);
			colorizerController = new SunburstColorizerController(this);
			Owner = viewController;
		}

		/// <summary>
		/// A null source adapter keeps the current one. If the types differ, the source's type is
		/// instantiated through its parameterless constructor and must cast to
		/// SunburstDataAdapterBase. If they match, the existing adapter is reused. In both cases
		/// its values are then copied from the source.
		/// </summary>
		void AssignDataAdapter(InnerSunburst sunburst) {
			if (sunburst.DataAdapter != null) {
				Type dataAdapterType = DataAdapter == null ? null : DataAdapter.GetType();
				Type sunburstDataAdapterType = sunburst.DataAdapter.GetType();
				if (dataAdapterType != sunburstDataAdapterType)
					DataAdapter = (SunburstDataAdapterBase)Activator.CreateInstance(sunburstDataAdapterType);
				((SunburstElement)DataAdapter).Assign(sunburst.DataAdapter as SunburstElement);
			}
		}
		/// <summary>
		/// Same rules as for the adapter: a null source keeps the current colorizer, a differing
		/// type is recreated from the source's type, and the values are copied.
		/// </summary>
		void AssignColorizer(InnerSunburst sunburst) {
			if (sunburst.Colorizer != null) {
				Type colorizerType = Colorizer == null ? null : Colorizer.GetType();
				Type sunburstColorizerType = sunburst.Colorizer.GetType();
				if (colorizerType != sunburstColorizerType)
					Colorizer = (ISunburstColorizer)Activator.CreateInstance(sunburstColorizerType);
				((SunburstElement)Colorizer).Assign(sunburst.Colorizer as SunburstElement);
			}
		}

		/// <summary>
		/// DataAdapter and Colorizer are typed as interfaces, so their deserialized values need
		/// concrete instances created by name.
		/// </summary>
		protected override bool NeedToCreateContentPropertyValue(XtraItemEventArgs e) {
			return base.NeedToCreateContentPropertyValue(e) || e.Item.Name == "DataAdapter" || e.Item.Name == "Colorizer";
		}
		protected override HitTestController CreateHitTestController() {
			return new SunburstHitTestController(this);
		}
		protected override InteractionController CreateInteractionController() {
			return new InteractionController(this, highlightMode);
		}
		protected override void DrawContentCore(Graphics graphics, Rectangle bounds, bool drawToMetaFile) {
			viewController.Render(bounds, graphics, drawToMetaFile);
		}
		protected override PatternDataProvider CreateToolTipPatternProvider(PatternConstants patternConstant) {
			return new ToolTipPatternProvider(patternConstant);
		}
		protected override InsideRectangularBorder CreateBorderOptions() {
			return new InsideRectangularBorder(false, TreeMapItemStyleProvider.DefaultTreeMapBorderColor, this);
		}
		protected override SelectionController CreateSelectionController() {
			return new SunburstSelectionController(this);
		}
		/// <summary>
		/// LoadLayout deserializes into this fresh, host-less instance before copying it into the
		/// live control.
		/// </summary>
		protected override HierarchicalElement CreateObjectForCloneCore() {
			return new InnerSunburst();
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
		/// The path runs from a top-level DataAdapter item down to the given item, and is empty if
		/// the item is not found. It requires DataAdapter to be set.
		/// </summary>
		public List<ISunburstItem> GetItemPath(ISunburstItem item) {
			return GetItemPathCore(item, DataAdapter.Items);
		}
		public SunburstHitInfo CalcHitInfo(Point hitPoint) {
			return new SunburstHitInfo(HitTestController.HitTest(hitPoint));
		}

		/// <summary>
		/// The deserialized object is assigned through the setters; a value of the wrong type
		/// becomes null because of the as casts.
		/// </summary>
		protected override void AfterDeserializeCore(XtraItemEventArgs e) {
			if (e.Item.Name == "DataAdapter") {
				DataAdapter = e.Item.Value as ISunburstDataAdapter;
			}
			else if (e.Item.Name == "Colorizer") {
				Colorizer = e.Item.Value as ISunburstColorizer;
			}
		}

		/// <summary>
		/// The fields are copied directly, without change events. After highlightMode, the
		/// interaction controller is rebuilt so that it uses the copied mode.
		/// </summary>
		protected override void AssignCore(HierarchicalElement obj) {
			base.AssignCore(obj);
			var sunburst = obj as InnerSunburst;
			if (sunburst != null) {
				AssignDataAdapter(sunburst);
				AssignColorizer(sunburst);
				showCenterLabel = sunburst.showCenterLabel;
				startAngle = sunburst.startAngle;
				sweepDirection = sunburst.sweepDirection;
				highlightMode = sunburst.highlightMode;
				UpdateInteractionController();
				holeRadiusPercent = sunburst.holeRadiusPercent;
				maxVisibleLevel = sunburst.maxVisibleLevel;
				style.Assign(sunburst.style);
				centerLabel.Assign(sunburst.centerLabel);
			}
		}
		/// <summary>
		/// Returns null when the point is not over a sunburst item. Otherwise the item itself is
		/// the tool tip object, with text from ToolTipLeafPattern.
		/// </summary>
		public override DevExpress.Utils.ToolTipControlInfo GetToolTipControlInfo(Point point) {
			SunburstHitInfo info = CalcHitInfo(point);
			if (info.InSunburstItem) {
				ISunburstItem item = info.SunburstItem;
				string text = CalculateToolTipText(item, ToolTipLeafPattern);
				return new DevExpress.Utils.ToolTipControlInfo(item, text);
			}
			return null;
		}
	}
}
