using System.Collections.Generic;
using System.Drawing;
using DevExpress.TreeMap;
using DevExpress.Utils;
using DevExpress.XtraTreeMap.Native;

namespace DevExpress.XtraTreeMap {
	public class Palette : NotificationCollection<Color> {
		public bool IsEmpty { get { return Count == 0; } }
		public bool IsFromSkin { get { throw Pending.Colorizers(); } }
		public bool IsPredefined { get { throw Pending.Colorizers(); } }
		public bool ShouldSerialize() { throw Pending.Colorizers(); }
		public Color GetColor(int index) { throw Pending.Colorizers(); }
		public static Palette GetSkinPalette(IHierarchicalControlSkinProvider skinProvider) { throw Pending.Colorizers(); }
		static Palette Predefined(string name) { throw Pending.Colorizers(); }
		public static Palette OfficePalette { get { return Predefined("Office"); } }
		public static Palette Office2013Palette { get { return Predefined("Office 2013"); } }
		public static Palette Office2016Palette { get { return Predefined("Office 2016"); } }
		public static Palette Office2019Palette { get { return Predefined("Office 2019"); } }
		public static Palette DXTreeMapPalette { get { return Predefined("DXTreeMap"); } }
		public static Palette ChameleonPalette { get { return Predefined("Chameleon"); } }
		public static Palette InAFogPalette { get { return Predefined("In A Fog"); } }
		public static Palette NatureColorsPalette { get { return Predefined("Nature Colors"); } }
		public static Palette NorthernLightsPalette { get { return Predefined("Northern Lights"); } }
		public static Palette PastelKitPalette { get { return Predefined("Pastel Kit"); } }
		public static Palette TerracottaPiePalette { get { return Predefined("Terracotta Pie"); } }
		public static Palette TheTreesPalette { get { return Predefined("The Trees"); } }
		public static Palette BlueWarmPalette { get { return Predefined("Blue Warm"); } }
		public static Palette BluePalette { get { return Predefined("Blue"); } }
		public static Palette BlueIIPalette { get { return Predefined("Blue II"); } }
		public static Palette BlueGreenPalette { get { return Predefined("Blue Green"); } }
		public static Palette GreenPalette { get { return Predefined("Green"); } }
		public static Palette GreenYellowPalette { get { return Predefined("Green Yellow"); } }
		public static Palette YellowPalette { get { return Predefined("Yellow"); } }
		public static Palette YellowOrangePalette { get { return Predefined("Yellow Orange"); } }
		public static Palette OrangePalette { get { return Predefined("Orange"); } }
		public static Palette OrangeRedPalette { get { return Predefined("Orange Red"); } }
		public static Palette RedOrangePalette { get { return Predefined("Red Orange"); } }
		public static Palette RedPalette { get { return Predefined("Red"); } }
		public static Palette RedVioletPalette { get { return Predefined("Red Violet"); } }
		public static Palette VioletPalette { get { return Predefined("Violet"); } }
		public static Palette VioletIIPalette { get { return Predefined("Violet II"); } }
		public static Palette MarqueePalette { get { return Predefined("Marquee"); } }
		public static Palette SlipstreamPalette { get { return Predefined("Slipstream"); } }
	}
	public class SunburstItemGroupInfo {
		public SunburstItemGroupInfo(int groupLevel, int maxGroupLevel, int groupIndex, int index, int itemCount, double minValue, double maxValue) {
			throw Pending.Colorizers();
		}
	}
	public class TreeMapItemGroupInfo {
	}
	public abstract class SunburstColorizerBase : SunburstElement {
		public bool CanColorizeItems { get { throw Pending.Colorizers(); } }
		public void UpdateDefaults() { throw Pending.Colorizers(); }
	}
	public class SunburstPaletteColorizer : SunburstColorizerBase, ISunburstColorizer {
		public Palette Palette { get { throw Pending.Colorizers(); } set { throw Pending.Colorizers(); } }
		public event ColorizerChangedEventHandler ColorizerChanged;
		public Color GetItemColor(ISunburstItem item, SunburstItemGroupInfo group) { throw Pending.Colorizers(); }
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
	public static class ColorizerCalculator {
		public static Color MixColors(Color color1, Color color2, double alpha) { throw Pending.Colorizers(); }
		public static Color GetItemColor(double value, DoubleCollection rangeStops, Palette palette) { throw Pending.Colorizers(); }
	}
	public class ColorizerControllerBehavior {
		public void ColorizeItems(IColorizerController controller, ICollection<IColorizerElement> items, int maxGroupLevel, int groupLevel, int groupIndex) { throw Pending.Colorizers(); }
		public void ResetItemsColorizerColor(ICollection<IColorizerElement> items) { throw Pending.Colorizers(); }
	}
}
