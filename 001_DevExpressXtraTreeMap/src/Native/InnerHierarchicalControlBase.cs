/*
 * Shared base for hierarchical chart controls hosted by an ITreeMapContainer, with the sunburst as
 * the subclass shown. The constructor builds the interaction, selection, hit-test and border
 * objects through abstract factory methods that the subclass supplies. Property setters, selection
 * changes and skin changes all funnel into UpdateAppearance, which calls the inherited
 * ProcessChanged. Printing and every export go through one lazily created TreeMapPrinter, which
 * IBasePrintable.Finalize disposes. Layout loading deserializes into a fresh clone and then copies
 * it over this instance through AssignCore, between container.Changing and container.Changed.
 */
namespace DevExpress.XtraTreeMap.Native
{
	using DevExpress.TreeMap;
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Drawing.Imaging;
	using DevExpress.XtraPrinting;
	using DevExpress.XtraTreeMap.Printing;
	using DevExpress.Utils.Drawing;
	using DevExpress.TreeMap.Drawing;
	using DevExpress.Accessibility;
	using DevExpress.TreeMap.Native;
	using DevExpress.Utils;
	using DevExpress.Utils.Serializing;
	using DevExpress.Utils.Serializing.Helpers;
	using DevExpress.Skins;
	using DevExpress.XtraTreeMap.Drawing;
    using System.Xml;

	/// <summary>
	/// Properties tagged XtraSerializableProperty are saved and loaded by SaveLayout and LoadLayout
	/// under TreeMapSerializationContext.
	/// </summary>
	[SerializationContext(typeof(TreeMapSerializationContext))]
	public abstract class InnerHierarchicalControlBase : HierarchicalElement, ITreeMapStyleOwner,
		IHierarchicalControlSkinProvider, ISkinProvider, ISupportInitialize,
		IHitTestableElementsContainer, ISupportSelectionContainer, IAppearanceProvider, IPatternHolder, IXtraSupportCreateContentPropertyValue, 
		IXtraSupportAfterDeserialize, IBasePrintable, IPrintable {
		internal const bool DefaultShowToolTips = true;
		/// <summary>
		/// Starting value of ToolTipLeafPattern, the pattern the sunburst passes to
		/// CalculateToolTipText in GetToolTipControlInfo.
		/// </summary>
		internal const string DefaultToolTipLeafPattern = "{L}: {V}";
		internal const string DefaultLeafTextPattern = "{L}";
		internal static readonly Color DefaultBackColor = Color.Transparent;
		/// <summary>
		/// Also used by EmptyTreeMapContainer, so a control built with the parameterless
		/// constructor starts with a 400 by 200 client rectangle.
		/// </summary>
		internal static readonly Size DefaultMapControlSize = new Size(400, 200);

		/// <summary>
		/// The host, fixed at construction, is queried for skin state and the events listener, and
		/// is told of changes around LoadLayout.
		/// </summary>
		readonly ITreeMapContainer container;
		readonly SelectionController selectionController;
		readonly HitTestController hitTestController;
		readonly PrintOptions printOptions;
		readonly GroupInfoManager groupInfoManager;

		/// <summary>
		/// Created on first use by the Printer property or IBasePrintable.Initialize, and reset to
		/// null by IBasePrintable.Finalize, so the next use builds a new one.
		/// </summary>
		TreeMapPrinter printer;
		/// <summary>
		/// Not readonly because UpdateInteractionController replaces it, for example when the
		/// sunburst's HighlightMode changes.
		/// </summary>
		InteractionController interactionController;
		InsideRectangularBorder borderOptions;
		Padding padding;
		/// <summary>
		/// Set by HandleLookAndFeelChanged; null or empty makes IsSkinActive false even when the
		/// container reports skins active.
		/// </summary>
		string actualSkinName;
		Rectangle clientRectangle;

		bool showToolTips = DefaultShowToolTips;
		string toolTipLeafPattern = DefaultToolTipLeafPattern;
		string leafTextPattern = DefaultLeafTextPattern;
		Color backColor = DefaultBackColor;

		/// <summary>
		/// Skin-independent defaults until UpdateInteractionAppearance replaces them from the
		/// active skin.
		/// </summary>
		HierarchicalChartHatchBrush selectedItemHatch = HierarchicalChartHatchBrush.DefaultSelectedBrush;
		HierarchicalChartHatchBrush highlightedItemHatch = HierarchicalChartHatchBrush.DefaultHighlightedBrush;

		protected internal string ActualSkinName { get { return actualSkinName; } set { actualSkinName = value; } }
		protected internal HitTestController HitTestController { get { return hitTestController; } }
		protected abstract IEnumerable<IInteractiveElement> ActualItems { get; }
		protected abstract PatternDataProvider CreateToolTipPatternProvider(PatternConstants patternConstant);
		protected abstract void UpdateColorizer();
		protected internal InteractionController InteractionController { get { return interactionController; } }
		protected internal SelectionController SelectionController { get { return selectionController; } }
		protected abstract void DrawContentCore(Graphics graphics, Rectangle bounds, bool drawToMetaFile);
		protected abstract void BeginInitCore();
		protected abstract void EndInitCore();
		protected internal Rectangle ClientRectangle { get { return clientRectangle; } }
		protected abstract IEnumerable<IHitTestableElement> HitTestableElements { get; }
		protected abstract HitTestController CreateHitTestController();
		protected abstract InteractionController CreateInteractionController();
		protected abstract InsideRectangularBorder CreateBorderOptions();
		protected abstract SelectionController CreateSelectionController();
		internal PrintOptions PrintOptions { get { return printOptions; } }
		internal abstract bool ShouldSerializeColorizer();
		internal abstract void ResetColorizer();

		public ITreeMapContainer Container { get { return container; } }
		public Padding Padding { get { return padding; } }
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public InsideRectangularBorder BorderOptions { get { return borderOptions; } }
		public bool IsSkinActive { get { return Container.IsSkinActive && !string.IsNullOrEmpty(ActualSkinName); } }
		[XtraSerializableProperty()]
		public bool ShowToolTips {
			get { return showToolTips; }
			set { showToolTips = value; }
		}
		[XtraSerializableProperty()]
		public string ToolTipLeafPattern {
			get { return toolTipLeafPattern; }
			set { toolTipLeafPattern = value; }
		}
		public IList SelectedItems { get { return selectionController.SelectedItems; } }
		[XtraSerializableProperty()]
		public ElementSelectionMode SelectionMode {
			get { return selectionController.SelectionMode; }
			set {
				if (selectionController.SelectionMode != value) {
					selectionController.SelectionMode = value;
					UpdateAppearance();
				}
			}
		}
		public SelectedGroupCollection SelectedGroups { get { return selectionController.SelectedGroups; } }
		public IEnumerable<GroupInfo> Groups { get { return groupInfoManager.Groups; } }
		[XtraSerializableProperty()]
		public string LeafTextPattern {
			get { return leafTextPattern; }
			set {
				if (leafTextPattern != value) {
					leafTextPattern = value;
					UpdateAppearance();
				}
			}
		}
		[XtraSerializableProperty()]
		public Color BackColor {
			get { return backColor; }
			set {
				if (backColor != value) {
					backColor = value;
					UpdateAppearance();
				}
			}
		}
		/// <summary>
		/// The lazily created printer backs every Print, preview and Export method, so they work
		/// without IBasePrintable.Initialize.
		/// </summary>
		public TreeMapPrinter Printer {
			get {
				if (printer == null) printer = CreatePrinter();
				return printer;
			}
		}

		public InnerHierarchicalControlBase()
			: this(new EmptyTreeMapContainer()) { }
		/// <summary>
		/// Subclass factory overrides run here, before the subclass constructor body, so they can
		/// rely only on the subclass's field initializers. The starting client rectangle is copied
		/// from the container once; later bounds arrive through SetClientRectangle.
		/// </summary>
		public InnerHierarchicalControlBase(ITreeMapContainer container) {
			this.container = container;
			interactionController = CreateInteractionController();
			this.groupInfoManager = new GroupInfoManager(this);
			selectionController = CreateSelectionController();
			hitTestController = CreateHitTestController();
			borderOptions = CreateBorderOptions();
			printOptions = new PrintOptions();
			SetClientRectangle(container.ClientRectangle);
		}

		string ISkinProvider.SkinName { get { return ActualSkinName; } }
		public void BeginInit() {
			BeginInitCore();
		}
		public void EndInit() {
			EndInitCore();
		}
		IEnumerable<IHitTestableElement> IHitTestableElementsContainer.HitTestableElements { get { return HitTestableElements; } }
		IEnumerable<IInteractiveElement> ISupportSelectionContainer.ActualItems { get { return ActualItems; } }
		GroupInfoManager ISupportSelectionContainer.GroupInfoManager { get { return groupInfoManager; } }
		/// <summary>
		/// Repaints first and then notifies the listener with the current items and groups. A
		/// container without a listener, such as EmptyTreeMapContainer, gets only the repaint.
		/// </summary>
		void ISupportSelectionContainer.RaiseSelectionChanged() {
			UpdateAppearance();
			if (Container.EventsListener != null)
				Container.EventsListener.OnSelectionChanged(new SelectionChangedEventArgs(SelectedItems, SelectedGroups));
		}
		PatternDataProvider IPatternHolder.GetDataProvider(PatternConstants patternConstant) {
			return CreateToolTipPatternProvider(patternConstant);
		}
		/// <summary>
		/// Returns null unless the subclass opts in for this item. Otherwise it asks
		/// XtraSerializingUtils for an instance, resolved against the executing assembly and the
		/// public namespace.
		/// </summary>
		object IXtraSupportCreateContentPropertyValue.Create(XtraItemEventArgs e) {
			if (!NeedToCreateContentPropertyValue(e)) return null;
			return XtraSerializingUtils.GetContentPropertyInstance(e, SerializationUtils.ExecutingAssembly, SerializationUtils.PublicNamespace);
		}
		void IXtraSupportAfterDeserialize.AfterDeserialize(XtraItemEventArgs e) {
			AfterDeserializeCore(e);
		}
		/// <summary>
		/// The printable members below use the field directly, so they need the printer to exist
		/// already, through this Initialize or the Printer property.
		/// </summary>
		void IBasePrintable.Initialize(IPrintingSystem ps, ILink link) {
			if (printer == null) printer = CreatePrinter();
			printer.Initialize(ps, link);
		}
		/// <summary>
		/// Finalizing disposes the printer and clears the field; the next Printer access or
		/// Initialize starts a new one.
		/// </summary>
		void IBasePrintable.Finalize(IPrintingSystem ps, ILink link) {
			printer.Finalize(ps, link);
			printer.Dispose();
			printer = null;
		}
		void IBasePrintable.CreateArea(string areaName, IBrickGraphics graph) {
			printer.CreateArea(areaName, graph);
		}
		bool IPrintable.CreatesIntersectedBricks { get { return printer.CreatesIntersectedBricks; } }
		void IPrintable.AcceptChanges() {
			printer.AcceptChanges();
		}
		void IPrintable.RejectChanges() {
			printer.RejectChanges();
		}
		void IPrintable.ShowHelp() {
			printer.ShowHelp();
		}
		bool IPrintable.SupportsHelp() {
			return printer.SupportsHelp();
		}
		bool IPrintable.HasPropertyEditor() {
			return printer.HasPropertyEditor();
		}
		System.Windows.Forms.UserControl IPrintable.PropertyEditorControl { get { return printer.PropertyEditorControl; } }
		HierarchicalChartHatchBrush IAppearanceProvider.HighlightedItemHatch { get { return highlightedItemHatch; } }
		HierarchicalChartHatchBrush IAppearanceProvider.SelectedItemHatch { get { return selectedItemHatch; } }
		/// <summary>
		/// The tree map skin's border element is used, falling back to the grid skin's border when
		/// the tree map skin has none. A thickness of 1 counts as the default and is replaced by
		/// the skin's thin left width; for example, a skin width of 2 makes it 2, and it then stays
		/// 2 on later skin changes. The color is replaced only while it is still the default.
		/// </summary>
		void UpdateBorder() {
			SkinElement skinElement = SkinPainterHelper.GetSkinElement(this, TreeMapSkins.SkinBorder);
			skinElement = skinElement == null ? GridSkins.GetSkin(this)[GridSkins.SkinBorder] : skinElement;
			if (borderOptions.Thickness == 1)
				borderOptions.Thickness = skinElement.Border.Thin.Left;
			if (borderOptions.IsColorDefault)
				borderOptions.UpdateSkinColor(skinElement.Border.GetLeft());
		}
		/// <summary>
		/// Depth-first search by reference equality. On a match the item is added, and each
		/// ancestor is inserted at the front as the recursion unwinds, so for A &gt; B &gt; C a
		/// request for C yields [A, B, C]. If nothing matches it returns false and leaves the list
		/// unchanged. Children is cast through object, so the children collection must implement
		/// IEnumerable&lt;T&gt;.
		/// </summary>
		bool FillItemPath<T>(T requestItem, List<T> itemPath, IEnumerable<T> items) where T : class, IHierarchicalItem {
			foreach (T item in items) {
				if (requestItem == item) {
					itemPath.Add(item);
					return true;
				}
				if (item.Children.Count > 0 && FillItemPath(requestItem, itemPath, (IEnumerable<T>)(object)item.Children)) {
					itemPath.Insert(0, item);
					return true;
				}
			}
			return false;
		}
		void UpdateInteractionAppearance() {
			selectedItemHatch = SkinPainterHelper.GetSelectedHatch(this);
			highlightedItemHatch = SkinPainterHelper.GetHighlightedHatch(this);
		}
		/// <summary>
		/// Returns an empty list when the item is not in the hierarchy.
		/// </summary>
		protected List<T> GetItemPathCore<T>(T item, IEnumerable<T> items) where T : class, IHierarchicalItem {
			List<T> itemPath = new List<T>();
			FillItemPath(item, itemPath, items);
			return itemPath;
		}
		/// <summary>
		/// The parser gets this control, whose IPatternHolder.GetDataProvider returns the
		/// subclass's tool tip providers, and the item as its only context object.
		/// </summary>
		protected string CalculateToolTipText<T>(T item, string pattern) where T : IHierarchicalItem {
			var patternParser = new PatternParser(pattern, this);
			patternParser.SetContext(new object[] { item });
			return patternParser.GetText();
		}
		protected virtual TreeMapPrinter CreatePrinter() {
			return new TreeMapPrinter(this);
		}
		protected virtual bool NeedToCreateContentPropertyValue(XtraItemEventArgs e) {
			return false;
		}
		protected virtual void AfterDeserializeCore(XtraItemEventArgs e) { }
		/// <summary>
		/// Clears the highlight through the old controller before replacing it, so that no element
		/// is left highlighted by a controller that is no longer reachable.
		/// </summary>
		protected void UpdateInteractionController() {
			interactionController.UpdateHighlightedElement(null);
			interactionController = CreateInteractionController();
		}

		/// <summary>
		/// The skin name must be set first, because the colorizer, border and hatch updates read
		/// the skin through this control's ISkinProvider.SkinName. The appearance update comes last
		/// so that the repaint uses all the new values.
		/// </summary>
		internal void HandleLookAndFeelChanged(string activeSkinName) {
			ActualSkinName = activeSkinName;
			UpdateColorizer();
			UpdateBorder();
			UpdateInteractionAppearance();
			UpdateAppearance();
		}
		internal void ClearGroups() {
			groupInfoManager.ClearGroups();
		}
		public void UpdateAppearance() {
			ProcessChanged(UpdateType.Appearance);
		}
		/// <summary>
		/// Uses the nonspecific update type rather than the appearance update used by property
		/// changes.
		/// </summary>
		public void UpdateHighlighting() {
			ProcessChanged(UpdateType.NonSpecific);
		}
		public void OnMouseMove(MouseEventArgs e) {
			interactionController.OnMouseMove(e);
		}
		public void OnMouseClick(MouseEventArgs e) {
			interactionController.OnMouseClick(e);
		}
		public void OnMouseLeave(EventArgs e) {
			interactionController.OnMouseLeave(e);
		}
		public void DrawContent(Graphics graphics, Rectangle bounds, bool drawToMetaFile) {
			DrawContentCore(graphics, bounds, drawToMetaFile);
		}
		public void OnStyleChanged() {
			UpdateAppearance();
		}
		/// <summary>
		/// Passing raiseUpdate as false stores new padding without requesting a repaint. Equal
		/// padding returns early either way.
		/// </summary>
		public void SetPadding(Padding padding, bool raiseUpdate) {
			if (this.padding == padding) return;
			this.padding = padding;
			if (raiseUpdate) UpdateAppearance();
		}
		public void SaveLayout(Stream stream) {
			XtraSerializingHelper.SaveLayoutToStream(this, stream);
		}
		/// <summary>
		/// Deserializing into a throwaway clone means a failed load leaves this control unchanged.
		/// Only XmlException is rewrapped, into a plain Exception with a fixed message; any other
		/// exception propagates as is. The clone is disposed once its values have been copied.
		/// </summary>
		public void LoadLayout(Stream stream) {
			using (HierarchicalElement obj = CreateObjectForCloneCore()) {
				try {
					XtraSerializingHelper.LoadLayoutFromStream((InnerHierarchicalControlBase)obj, stream);
				}
				catch (XmlException) {
					throw new Exception("The specified XML file can't be opened,\n" +
"because it is either not a supported file type,\n" + "or because the file has been damaged.");
				}
				container.Changing();
				AssignCore(obj);
				container.Changed();
			}
		}
		public void SetClientRectangle(Rectangle bounds) {
			this.clientRectangle = bounds;
		}
		/// <summary>
		/// The border options are copied into the existing object, and the remaining fields are
		/// copied directly without repaints. SelectionMode is the exception: it goes through its
		/// setter, so a different mode triggers UpdateAppearance.
		/// </summary>
		protected override void AssignCore(HierarchicalElement obj) {
			base.AssignCore(obj);
			var treeMap = obj as InnerHierarchicalControlBase;
			if (treeMap != null) {
				borderOptions.Assign(treeMap.borderOptions);
				showToolTips = treeMap.ShowToolTips;
				toolTipLeafPattern = treeMap.ToolTipLeafPattern;
				leafTextPattern = treeMap.LeafTextPattern;
				backColor = treeMap.backColor;
				SelectionMode = treeMap.SelectionMode;
			}
		}
		public void Print() {
			Printer.Print();
		}
		public void ShowPrintPreview() {
			Printer.ShowPreview();
		}
		public void ShowRibbonPrintPreview() {
			Printer.ShowRibbonPreview();
		}
		public void ShowPrintDialog() {
			Printer.PrintDialog();
		}
		public void ExportToPdf(string filePath) {
			Printer.ExportToPdf(filePath);
		}
		public void ExportToPdf(string filePath, PdfExportOptions options) {
			Printer.ExportToPdf(filePath, options);
		}
		public void ExportToPdf(Stream stream) {
			Printer.ExportToPdf(stream);
		}
		public void ExportToPdf(Stream stream, PdfExportOptions options) {
			Printer.ExportToPdf(stream, options);
		}
		public void ExportToImage(string filePath, ImageFormat format) {
			Printer.ExportToImage(filePath, format);
		}
		public void ExportToImage(Stream stream, ImageFormat format) {
			Printer.ExportToImage(stream, format);
		}
		public void ExportToRtf(string filePath) {
			Printer.ExportToRtf(filePath);
		}
		public void ExportToRtf(Stream stream) {
			Printer.ExportToRtf(stream);
		}
		public void ExportToMht(string filePath) {
			Printer.ExportToMht(filePath);
		}
		public void ExportToMht(Stream stream) {
			Printer.ExportToMht(stream);
		}
		public void ExportToXls(string filePath) {
			Printer.ExportToXls(filePath);
		}
		public void ExportToXls(Stream stream) {
			Printer.ExportToXls(stream);
		}
		public void ExportToXlsx(string filePath) {
			Printer.ExportToXlsx(filePath);
		}
		public void ExportToXlsx(Stream stream) {
			Printer.ExportToXlsx(stream);
		}
		/// <summary>
		/// Subclasses return the tool tip for a point in client coordinates, or null when there is
		/// none.
		/// </summary>
		public abstract DevExpress.Utils.ToolTipControlInfo GetToolTipControlInfo(Point point);
	}
}
