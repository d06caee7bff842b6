using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.TreeMap;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraTreeMap.Native;

namespace DevExpress.XtraTreeMap {
	/// <summary>
	/// An ordered list of colors; GetColor wraps around. The predefined palettes are shared instances whose
	/// ToString is their name in Palettes.ListPalettes. A skin palette is rebuilt from the skin, so it is not written out.
	/// </summary>
	public class Palette : NotificationCollection<Color> {
		readonly string name;
		readonly bool isFromSkin;
		public bool IsEmpty { get { return Count == 0; } }
		public bool IsFromSkin { get { return isFromSkin; } }
		public bool IsPredefined { get { return name != null && !isFromSkin; } }
		public Palette() {
		}
		Palette(string name, bool isFromSkin) {
			this.name = name;
			this.isFromSkin = isFromSkin;
		}
		public bool ShouldSerialize() {
			return !isFromSkin;
		}
		public Color GetColor(int index) {
			return IsEmpty ? Color.Empty : this[(index % Count + Count) % Count];
		}
		public override string ToString() {
			return name ?? "Custom";
		}
		/// <summary>
		/// The skin stand-in holds no colors: a skin named like a predefined palette gives that palette's colors,
		/// any other skin the default palette's.
		/// </summary>
		public static Palette GetSkinPalette(IHierarchicalControlSkinProvider skinProvider) {
			Palette palette = new Palette(skinProvider.SkinName, true);
			palette.AddRange(Palettes.GetPalette(skinProvider.SkinName) ?? TreeMapItemStyleProvider.DefaultPalette);
			return palette;
		}
		static Palette Predefined(string name, params Color[] colors) {
			Palette palette = new Palette(name, false);
			palette.AddRange(colors);
			return palette;
		}
		public static readonly Palette OfficePalette = Predefined("Office", Color.SteelBlue, Color.IndianRed, Color.OliveDrab, Color.MediumPurple, Color.DarkCyan, Color.DarkOrange);
		public static readonly Palette Office2013Palette = Predefined("Office 2013", Color.DodgerBlue, Color.OrangeRed, Color.DarkGray, Color.Gold, Color.RoyalBlue, Color.MediumSeaGreen);
		public static readonly Palette Office2016Palette = Predefined("Office 2016", Color.CornflowerBlue, Color.Coral, Color.Silver, Color.Goldenrod, Color.SlateBlue, Color.YellowGreen);
		public static readonly Palette Office2019Palette = Predefined("Office 2019", Color.RoyalBlue, Color.Tomato, Color.Gray, Color.Orange, Color.SteelBlue, Color.ForestGreen);
		public static readonly Palette DXTreeMapPalette = Predefined("DXTreeMap", Color.Teal, Color.Crimson, Color.DarkKhaki, Color.Orchid, Color.CadetBlue, Color.Peru);
		public static readonly Palette ChameleonPalette = Predefined("Chameleon", Color.LimeGreen, Color.Turquoise, Color.Gold, Color.DeepPink, Color.DarkViolet);
		public static readonly Palette InAFogPalette = Predefined("In A Fog", Color.LightSlateGray, Color.Silver, Color.LightSteelBlue, Color.Gainsboro, Color.SlateGray);
		public static readonly Palette NatureColorsPalette = Predefined("Nature Colors", Color.ForestGreen, Color.SaddleBrown, Color.SkyBlue, Color.Khaki, Color.OliveDrab);
		public static readonly Palette NorthernLightsPalette = Predefined("Northern Lights", Color.MediumSpringGreen, Color.Turquoise, Color.MediumPurple, Color.DeepSkyBlue, Color.Indigo);
		public static readonly Palette PastelKitPalette = Predefined("Pastel Kit", Color.LightPink, Color.PaleGreen, Color.LightSkyBlue, Color.PeachPuff, Color.Thistle);
		public static readonly Palette TerracottaPiePalette = Predefined("Terracotta Pie", Color.Sienna, Color.Chocolate, Color.BurlyWood, Color.Peru, Color.RosyBrown);
		public static readonly Palette TheTreesPalette = Predefined("The Trees", Color.DarkGreen, Color.SeaGreen, Color.DarkOliveGreen, Color.YellowGreen, Color.Tan);
		public static readonly Palette BlueWarmPalette = Predefined("Blue Warm", Color.SteelBlue, Color.LightSkyBlue, Color.SlateBlue, Color.CadetBlue, Color.MidnightBlue);
		public static readonly Palette BluePalette = Predefined("Blue", Color.Navy, Color.MediumBlue, Color.RoyalBlue, Color.DodgerBlue, Color.LightBlue);
		public static readonly Palette BlueIIPalette = Predefined("Blue II", Color.DarkBlue, Color.SteelBlue, Color.CornflowerBlue, Color.PowderBlue, Color.LightSteelBlue);
		public static readonly Palette BlueGreenPalette = Predefined("Blue Green", Color.Teal, Color.DarkCyan, Color.LightSeaGreen, Color.MediumAquamarine, Color.PaleTurquoise);
		public static readonly Palette GreenPalette = Predefined("Green", Color.DarkGreen, Color.Green, Color.ForestGreen, Color.LimeGreen, Color.LightGreen);
		public static readonly Palette GreenYellowPalette = Predefined("Green Yellow", Color.OliveDrab, Color.YellowGreen, Color.GreenYellow, Color.Khaki, Color.LemonChiffon);
		public static readonly Palette YellowPalette = Predefined("Yellow", Color.Goldenrod, Color.Gold, Color.Yellow, Color.Khaki, Color.LightYellow);
		public static readonly Palette YellowOrangePalette = Predefined("Yellow Orange", Color.DarkGoldenrod, Color.Orange, Color.Gold, Color.SandyBrown, Color.Moccasin);
		public static readonly Palette OrangePalette = Predefined("Orange", Color.Chocolate, Color.DarkOrange, Color.Orange, Color.SandyBrown, Color.NavajoWhite);
		public static readonly Palette OrangeRedPalette = Predefined("Orange Red", Color.OrangeRed, Color.DarkOrange, Color.Tomato, Color.Coral, Color.LightSalmon);
		public static readonly Palette RedOrangePalette = Predefined("Red Orange", Color.DarkRed, Color.Firebrick, Color.OrangeRed, Color.Tomato, Color.Salmon);
		public static readonly Palette RedPalette = Predefined("Red", Color.Maroon, Color.DarkRed, Color.Firebrick, Color.Red, Color.LightCoral);
		public static readonly Palette RedVioletPalette = Predefined("Red Violet", Color.MediumVioletRed, Color.Crimson, Color.PaleVioletRed, Color.Orchid, Color.Plum);
		public static readonly Palette VioletPalette = Predefined("Violet", Color.Indigo, Color.DarkViolet, Color.BlueViolet, Color.MediumOrchid, Color.Plum);
		public static readonly Palette VioletIIPalette = Predefined("Violet II", Color.Purple, Color.DarkMagenta, Color.MediumPurple, Color.Violet, Color.Lavender);
		public static readonly Palette MarqueePalette = Predefined("Marquee", Color.Gold, Color.Crimson, Color.DarkTurquoise, Color.SlateGray, Color.DarkOrange);
		public static readonly Palette SlipstreamPalette = Predefined("Slipstream", Color.MediumSlateBlue, Color.DarkTurquoise, Color.LightCoral, Color.SlateGray, Color.Goldenrod);
	}
	public class SunburstItemGroupInfo : ItemGroupInfo {
		public SunburstItemGroupInfo(int groupLevel, int maxGroupLevel, int groupIndex, int index, int itemCount, double minValue, double maxValue)
			: base(groupLevel, maxGroupLevel, groupIndex, index, itemCount, minValue, maxValue) {
		}
	}
	public class TreeMapItemGroupInfo : ItemGroupInfo {
		public TreeMapItemGroupInfo(int groupLevel, int maxGroupLevel, int groupIndex, int index, int itemCount, double minValue, double maxValue)
			: base(groupLevel, maxGroupLevel, groupIndex, index, itemCount, minValue, maxValue) {
		}
	}
	/// <summary>
	/// A sunburst colorizer owns one behavior, which does the work and whose changes it raises as ColorizerChanged.
	/// </summary>
	public abstract class SunburstColorizerBase : SunburstElement, ISunburstColorizer, ISupportPropertyChanged {
		readonly ColorizerBehavior behavior;
		protected ColorizerBehavior Behavior { get { return behavior; } }
		[XtraSerializableProperty]
		public string TypeNameSerializable { get { return behavior.TypeNameSerializable; } }
		public bool CanColorizeItems { get { return behavior.CanColorizeItems; } }
		public event ColorizerChangedEventHandler ColorizerChanged;
		protected SunburstColorizerBase() {
			behavior = CreateBehavior();
			behavior.UpdateDefaults();
			behavior.ColorizerChanged += OnBehaviorChanged;
		}
		protected abstract ColorizerBehavior CreateBehavior();
		void OnBehaviorChanged(object sender, ColorizerChangedEventArgs e) {
			if(ColorizerChanged != null)
				ColorizerChanged(this, e);
		}
		public Color GetItemColor(ISunburstItem item, SunburstItemGroupInfo group) {
			return behavior.GetItemColor(item, group);
		}
		public void UpdateDefaults() {
			behavior.UpdateDefaults();
		}
		void ISupportPropertyChanged.PropertyChanging() {
			ApplyPropertyChanging();
		}
		void ISupportPropertyChanged.PropertyChanged(UpdateType updateType) {
			ProcessChanged(updateType);
		}
	}
	public class SunburstPaletteColorizer : SunburstColorizerBase {
		PaletteColorizerBehavior PaletteBehavior { get { return (PaletteColorizerBehavior)Behavior; } }
		[XtraSerializableProperty]
		public Palette Palette {
			get { return PaletteBehavior.Palette; }
			set { PaletteBehavior.Palette = value; }
		}
		bool ShouldSerializePalette() { return PaletteBehavior.ShouldSerializePalette(); }
		protected override ColorizerBehavior CreateBehavior() {
			return new PaletteColorizerBehavior(this, true, true);
		}
		protected override SunburstElement CreateObjectForClone() {
			return new SunburstPaletteColorizer();
		}
		protected override void AssignCore(HierarchicalElement obj) {
			base.AssignCore(obj);
			SunburstPaletteColorizer source = obj as SunburstPaletteColorizer;
			if(source != null)
				PaletteBehavior.Assign(source.PaletteBehavior);
		}
	}
	/// <summary>
	/// The tree map's twin of SunburstColorizerBase. Tree map colorizers leave groups to the group style, except
	/// the range colorizer once its GroupColor is set.
	/// </summary>
	public abstract class TreeMapColorizerBase : TreeMapElement, ITreeMapColorizer, ISupportPropertyChanged {
		readonly ColorizerBehavior behavior;
		protected ColorizerBehavior Behavior { get { return behavior; } }
		[XtraSerializableProperty]
		public string TypeNameSerializable { get { return behavior.TypeNameSerializable; } }
		public bool CanColorizeItems { get { return behavior.CanColorizeItems; } }
		public event ColorizerChangedEventHandler ColorizerChanged;
		protected TreeMapColorizerBase() {
			behavior = CreateBehavior();
			behavior.UpdateDefaults();
			behavior.ColorizerChanged += OnBehaviorChanged;
		}
		protected abstract ColorizerBehavior CreateBehavior();
		void OnBehaviorChanged(object sender, ColorizerChangedEventArgs e) {
			if(ColorizerChanged != null)
				ColorizerChanged(this, e);
		}
		public Color GetItemColor(ITreeMapItem item, TreeMapItemGroupInfo group) {
			return behavior.GetItemColor(item, group);
		}
		public void UpdateDefaults() {
			behavior.UpdateDefaults();
		}
		void ISupportPropertyChanged.PropertyChanging() {
			ApplyPropertyChanging();
		}
		void ISupportPropertyChanged.PropertyChanged(UpdateType updateType) {
			ProcessChanged(updateType);
		}
	}
	public class TreeMapPaletteColorizer : TreeMapColorizerBase {
		PaletteColorizerBehavior PaletteBehavior { get { return (PaletteColorizerBehavior)Behavior; } }
		[XtraSerializableProperty]
		public Palette Palette {
			get { return PaletteBehavior.Palette; }
			set { PaletteBehavior.Palette = value; }
		}
		bool ShouldSerializePalette() { return PaletteBehavior.ShouldSerializePalette(); }
		[XtraSerializableProperty]
		public bool VaryColorInGroup {
			get { return PaletteBehavior.VaryColorInGroup; }
			set { PaletteBehavior.VaryColorInGroup = value; }
		}
		protected override ColorizerBehavior CreateBehavior() {
			return new PaletteColorizerBehavior(this, false, true);
		}
		protected override TreeMapElement CreateObjectForClone() {
			return new TreeMapPaletteColorizer();
		}
		protected override void AssignCore(HierarchicalElement obj) {
			base.AssignCore(obj);
			TreeMapPaletteColorizer source = obj as TreeMapPaletteColorizer;
			if(source != null)
				PaletteBehavior.Assign(source.PaletteBehavior);
		}
	}
	public class TreeMapGradientColorizer : TreeMapColorizerBase {
		GradientColorizerBehavior GradientBehavior { get { return (GradientColorizerBehavior)Behavior; } }
		[XtraSerializableProperty]
		public Color StartColor {
			get { return GradientBehavior.StartColor; }
			set { GradientBehavior.StartColor = value; }
		}
		[XtraSerializableProperty]
		public Color EndColor {
			get { return GradientBehavior.EndColor; }
			set { GradientBehavior.EndColor = value; }
		}
		protected override ColorizerBehavior CreateBehavior() {
			return new GradientColorizerBehavior(this, false);
		}
		protected override TreeMapElement CreateObjectForClone() {
			return new TreeMapGradientColorizer();
		}
		protected override void AssignCore(HierarchicalElement obj) {
			base.AssignCore(obj);
			TreeMapGradientColorizer source = obj as TreeMapGradientColorizer;
			if(source != null)
				GradientBehavior.Assign(source.GradientBehavior);
		}
	}
	public class TreeMapRangeColorizer : TreeMapColorizerBase {
		RangeColorizerBehavior RangeBehavior { get { return (RangeColorizerBehavior)Behavior; } }
		[XtraSerializableProperty]
		public Palette Palette {
			get { return RangeBehavior.Palette; }
			set { RangeBehavior.Palette = value; }
		}
		bool ShouldSerializePalette() { return RangeBehavior.ShouldSerializePalette(); }
		[XtraSerializableProperty]
		public Color GroupColor {
			get { return RangeBehavior.GroupColor; }
			set { RangeBehavior.GroupColor = value; }
		}
		public DoubleCollection RangeStops { get { return RangeBehavior.RangeStops; } }
		[XtraSerializableProperty]
		public string RangeStopsSerializable {
			get { return RangeBehavior.RangeStopsSerializable; }
			set { RangeBehavior.RangeStopsSerializable = value; }
		}
		protected override ColorizerBehavior CreateBehavior() {
			return new RangeColorizerBehavior(this, true);
		}
		protected override TreeMapElement CreateObjectForClone() {
			return new TreeMapRangeColorizer();
		}
		protected override void AssignCore(HierarchicalElement obj) {
			base.AssignCore(obj);
			TreeMapRangeColorizer source = obj as TreeMapRangeColorizer;
			if(source != null)
				RangeBehavior.Assign(source.RangeBehavior);
		}
	}
	public class TreeMapGroupGradientColorizer : TreeMapColorizerBase {
		GroupGradientColorizerBehavior GroupGradientBehavior { get { return (GroupGradientColorizerBehavior)Behavior; } }
		[XtraSerializableProperty]
		public Palette Palette {
			get { return GroupGradientBehavior.Palette; }
			set { GroupGradientBehavior.Palette = value; }
		}
		bool ShouldSerializePalette() { return GroupGradientBehavior.ShouldSerializePalette(); }
		[XtraSerializableProperty]
		public double Min {
			get { return GroupGradientBehavior.Min; }
			set { GroupGradientBehavior.Min = value; }
		}
		[XtraSerializableProperty]
		public double Max {
			get { return GroupGradientBehavior.Max; }
			set { GroupGradientBehavior.Max = value; }
		}
		[XtraSerializableProperty]
		public Color GradientColor {
			get { return GroupGradientBehavior.GradientColor; }
			set { GroupGradientBehavior.GradientColor = value; }
		}
		protected override ColorizerBehavior CreateBehavior() {
			return new GroupGradientColorizerBehavior(this, false, 0);
		}
		protected override TreeMapElement CreateObjectForClone() {
			return new TreeMapGroupGradientColorizer();
		}
		protected override void AssignCore(HierarchicalElement obj) {
			base.AssignCore(obj);
			TreeMapGroupGradientColorizer source = obj as TreeMapGroupGradientColorizer;
			if(source != null)
				GroupGradientBehavior.Assign(source.GroupGradientBehavior);
		}
	}
}
namespace DevExpress.XtraTreeMap.Native {
	public interface IItemGroupInfo {
		double MinValue { get; }
		double MaxValue { get; }
		int GroupIndex { get; }
		int ItemIndex { get; }
	}
	public interface IColorizerElement {
		IHierarchicalItem Item { get; }
		bool IsGroup { get; }
		Color Color { get; set; }
		ICollection<IColorizerElement> Children { get; }
	}
	public interface IColorizerController {
		Color GetItemColor(IColorizerElement item, int groupLevel, int maxGroupLevel, int groupIndex, int index, int itemCount, double minValue, double maxValue);
		void ColorizeItems(ICollection<IColorizerElement> items, int maxGroupLevel);
	}
	/// <summary>
	/// Where an item stands: its level, its parent's index among the parent's siblings (GroupIndex), its own index
	/// and the item count in its group, and the least and greatest value in the group.
	/// </summary>
	public abstract class ItemGroupInfo : IItemGroupInfo {
		protected ItemGroupInfo(int groupLevel, int maxGroupLevel, int groupIndex, int index, int itemCount, double minValue, double maxValue) {
			GroupLevel = groupLevel;
			MaxGroupLevel = maxGroupLevel;
			GroupIndex = groupIndex;
			ItemIndex = index;
			ItemCount = itemCount;
			MinValue = minValue;
			MaxValue = maxValue;
		}
		public int GroupLevel { get; private set; }
		public int MaxGroupLevel { get; private set; }
		public int GroupIndex { get; private set; }
		public int ItemIndex { get; private set; }
		public int ItemCount { get; private set; }
		public double MinValue { get; private set; }
		public double MaxValue { get; private set; }
	}
	public static class ColorizerCalculator {
		/// <summary>
		/// Channel by channel: alpha 1 gives color1, alpha 0 gives color2.
		/// </summary>
		public static Color MixColors(Color color1, Color color2, double alpha) {
			return Color.FromArgb(Mix(color1.A, color2.A, alpha), Mix(color1.R, color2.R, alpha), Mix(color1.G, color2.G, alpha), Mix(color1.B, color2.B, alpha));
		}
		static int Mix(int channel1, int channel2, double alpha) {
			return (int)Math.Round(channel1 * alpha + channel2 * (1 - alpha));
		}
		/// <summary>
		/// Palette color i for a value in [stop i, stop i + 1); Color.Empty outside the stops.
		/// </summary>
		public static Color GetItemColor(double value, DoubleCollection rangeStops, Palette palette) {
			for(int i = 0; i < rangeStops.Count - 1; i++)
				if(value >= rangeStops[i] && value < rangeStops[i + 1])
					return palette.GetColor(i);
			return Color.Empty;
		}
	}
	/// <summary>
	/// Walks the view items level by level and gives each the color its controller returns for its group info.
	/// </summary>
	public class ColorizerControllerBehavior {
		public void ColorizeItems(IColorizerController controller, ICollection<IColorizerElement> items, int maxGroupLevel, int groupLevel, int groupIndex) {
			double minValue = double.MaxValue;
			double maxValue = double.MinValue;
			foreach(IColorizerElement item in items) {
				minValue = Math.Min(minValue, item.Item.Value);
				maxValue = Math.Max(maxValue, item.Item.Value);
			}
			int index = 0;
			foreach(IColorizerElement item in items) {
				item.Color = controller.GetItemColor(item, groupLevel, maxGroupLevel, groupIndex, index, items.Count, minValue, maxValue);
				if(item.Children != null && item.Children.Count > 0)
					ColorizeItems(controller, item.Children, maxGroupLevel, groupLevel + 1, index);
				index++;
			}
		}
		public void ResetItemsColorizerColor(ICollection<IColorizerElement> items) {
			if(items == null)
				return;
			foreach(IColorizerElement item in items) {
				item.Color = Color.Empty;
				ResetItemsColorizerColor(item.Children);
			}
		}
	}
}
