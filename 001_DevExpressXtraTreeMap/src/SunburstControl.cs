using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.TreeMap;
using DevExpress.TreeMap.Native;
using DevExpress.Utils;
using DevExpress.Utils.About;
using DevExpress.XtraTreeMap;
using DevExpress.XtraTreeMap.Native;
using DevExpress.XtraTreeMap.ToolboxIcons;
namespace DevExpress.XtraTreeMap {
	[Designer("DevExpress.XtraTreeMap.Design.SunburstControlDesigner,DevExpress.XtraTreeMap.v18.2.Design"), LicenseProvider(typeof(DXWinLicenseProvider))]
	[System.Runtime.InteropServices.ComVisible(true), Docking(DockingBehavior.Ask), Description("A control that visualizes data as Sunburst."), DXToolboxItem(true), ToolboxTabName("DX.18.2: Data & Analytics"), ToolboxBitmap(typeof(ToolboxIconsRoot), "SunburstControl")]
	public class SunburstControl : HierarchicalChartControlBase {
		static SunburstControl() {
			DXLicense license = LicenseManager.Validate(typeof(TreeMapControl), 0) as DXLicense;
			if(license == null || license.LicType == DXLicenseType.DemoOrNotLicensed)
				AboutHelper.ShowStatic(new ProductInfo(ProductKind.XtraTreeMap, new ProductStringInfoWin("The XtraTreeMap Suite")));
		}
		InnerSunburst Sunburst { get { return (InnerSunburst)InnerHierarchicalControl; } }
		readonly System.Windows.Forms.Padding defaultPadding = new Padding(2);
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstControlShowCenterLabel"),
#endif
		Category("Appearance"), DefaultValue(true)]
		public bool ShowCenterLabel { get { return Sunburst.ShowCenterLabel; } set { Sunburst.ShowCenterLabel = value; } }
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstControlHighlightMode"),
#endif
		Category("Behavior"), DefaultValue(SunburstHighlightMode.PathFromRoot)]
		public SunburstHighlightMode HighlightMode { get { return Sunburst.HighlightMode; } set { Sunburst.HighlightMode = value; } }
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstControlHoleRadiusPercent"),
#endif
		Category("Appearance"), DefaultValue(20)]
		public int HoleRadiusPercent { get { return Sunburst.HoleRadiusPercent; } set { Sunburst.HoleRadiusPercent = value; } }
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstControlStartAngle"),
#endif
		Category("Appearance"), DefaultValue(0d)]
		public double StartAngle { get { return Sunburst.StartAngle; } set { Sunburst.StartAngle = value; } }
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstControlSweepDirection"),
#endif
		Category("Appearance"), DefaultValue(SunburstSweepDirection.Clockwise)]
		public SunburstSweepDirection SweepDirection { get { return Sunburst.SweepDirection; } set { Sunburst.SweepDirection = value; } }
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstControlLabelTextPattern"),
#endif
		Category("Appearance"), DefaultValue("{L}")]
		public string LabelTextPattern { get { return Sunburst.LeafTextPattern; } set { Sunburst.LeafTextPattern = value; } }
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstControlToolTipTextPattern"),
#endif
		Category("Appearance"), DefaultValue("{L}: {V}")]
		public string ToolTipTextPattern { get { return Sunburst.ToolTipLeafPattern; } set { Sunburst.ToolTipLeafPattern = value; } }
		bool ShouldSerializeItemStyle() { return ItemStyle.ShouldSerialize(); }
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstControlItemStyle"),
#endif
		Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter))]
		public SunburstItemStyle ItemStyle { get { return Sunburst.ItemStyle; } }
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstControlCenterLabel"),
#endif
		Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter))]
		public SunburstCenterLabel CenterLabel { get { return Sunburst.CenterLabel; } }
		bool ShouldSerializeDataAdapter() { return DataAdapter != null; }
		void ResetDataAdapter() { DataAdapter = null; }
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstControlDataAdapter"),
#endif
		Category("Data"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), RefreshProperties(RefreshProperties.All), Editor("DevExpress.XtraTreeMap.Design.SunburstDataAdapterPickerEditor,DevExpress.XtraTreeMap.v18.2.Design", typeof(UITypeEditor)), TypeConverter(typeof(ExpandableObjectConverter))]
		public ISunburstDataAdapter DataAdapter {
			get { return Sunburst.DataAdapter; }
			set { Sunburst.DataAdapter = value; }
		}
		bool ShouldSerializeColorizer() {
			return InnerHierarchicalControl.ShouldSerializeColorizer();
		}
		void ResetColorizer() {
			InnerHierarchicalControl.ResetColorizer();
		}
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstControlColorizer"),
#endif
		Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), RefreshProperties(RefreshProperties.All), Editor("DevExpress.XtraTreeMap.Design.SunburstColorizerPickerEditor,DevExpress.XtraTreeMap.v18.2.Design", typeof(UITypeEditor)), TypeConverter(typeof(ExpandableObjectConverter))]
		public ISunburstColorizer Colorizer {
			get {
				return Sunburst.Colorizer;
			}
			set {
				Sunburst.Colorizer = value;
			}
		}
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstControlMaxVisibleLevel"),
#endif
		Category("Appearance"), DefaultValue(0)]
		public int MaxVisibleLevel { get { return Sunburst.MaxVisibleLevel; } set { Sunburst.MaxVisibleLevel = value; } }
		protected override InnerHierarchicalControlBase CreateInnerHierarchicalControl() {
			return new InnerSunburst(this);
		}
		public SunburstControl() {
			Sunburst.SetPadding(defaultPadding, false);
		}
		public SunburstHitInfo CalcHitInfo(Point point) { return Sunburst.CalcHitInfo(point); }
		public List<ISunburstItem> GetItemPath(ISunburstItem item) { return Sunburst.GetItemPath(item); }
	}
}
