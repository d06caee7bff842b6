/*
 * Runs each tree map and sunburst colorizer through its controller on small element trees and
 * compares the resulting ARGB colors. Element wraps a hierarchical item and its children
 * recursively, and Host is a minimal skinless control for the controllers. Colorize uses two fixed
 * groups, "a" with values 1, 2 and 4 and "b" with value 3, and returns the leaf colors followed by
 * the two group colors. Further tests cover the predefined palette names and how often
 * ColorizerChanged fires.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.TreeMap;
using DevExpress.XtraTreeMap;
using DevExpress.XtraTreeMap.Native;
using Xunit;

namespace TreeMap.Tests {
	public class ColorizerTests {
		/// <summary>
		/// Colorizers write the result into Color. An element counts as a group exactly when it has
		/// children.
		/// </summary>
		class Element : IColorizerElement {
			public Element(IHierarchicalItem item) {
				Item = item;
				foreach(IHierarchicalItem child in item.Children)
					Children.Add(new Element(child));
			}
			public IHierarchicalItem Item { get; private set; }
			public bool IsGroup { get { return Children.Count > 0; } }
			public Color Color { get; set; }
			public ICollection<IColorizerElement> Children { get; } = new List<IColorizerElement>();
		}
		class Host : HierarchicalElement, IHierarchicalControlSkinProvider {
			public bool IsSkinActive { get { return false; } }
			public string SkinName { get { return null; } }
		}
		static Palette RGB() { return new Palette { Color.Red, Color.Green, Color.Blue }; }
		/// <summary>
		/// The group's own value is 0, and each child is labelled with the group label followed by
		/// its value, for example "a4".
		/// </summary>
		static TreeMapItem Group(string label, params double[] values) {
			TreeMapItem group = new TreeMapItem(0, label);
			foreach(double value in values)
				group.Children.Add(new TreeMapItem(value, label + value));
			return group;
		}
		// Groups A (1, 2, 4) and B (3): the leaf colors a1, a2, a4, b3 and the groups' colors, as ARGB.
		static int[] Colorize(TreeMapColorizerController controller, ITreeMapColorizer colorizer) {
			List<IColorizerElement> items = new List<IColorizerElement> { new Element(Group("a", 1, 2, 4)), new Element(Group("b", 3)) };
			controller.Colorizer = colorizer;
			controller.ColorizeItems(items, 0);
			// The leaves a1, a2, a4 and b3 come first, then the groups a and b, six colors in all.
			return items.SelectMany(g => g.Children).Concat(items).Select(e => e.Color.ToArgb()).ToArray();
		}
		static int[] Colorize(ITreeMapColorizer colorizer) {
			return Colorize(new TreeMapColorizerController(new Host()), colorizer);
		}
		static int[] Argb(params Color[] colors) {
			return colors.Select(c => c.ToArgb()).ToArray();
		}
		[Fact]
		public void PaletteColorizerColorsByItemOrByGroup() {
			Color none = Color.Empty;
			// With colors varied inside groups, the palette restarts in each group, so b3 gets Red
			// again. Groups keep Color.Empty.
			Assert.Equal(Argb(Color.Red, Color.Green, Color.Blue, Color.Red, none, none), Colorize(new TreeMapPaletteColorizer { Palette = RGB() }));
			// Without variation, each group takes one palette color for all its leaves: a gets Red
			// and b gets Green.
			Assert.Equal(Argb(Color.Red, Color.Red, Color.Red, Color.Green, none, none), Colorize(new TreeMapPaletteColorizer { Palette = RGB(), VaryColorInGroup = false }));
		}
		[Fact]
		public void GradientColorizerMixesByValueAmongSiblings() {
			TreeMapColorizerController controller = new TreeMapColorizerController(new Host());
			int[] colors = Colorize(controller, new TreeMapGradientColorizer { StartColor = Color.Black, EndColor = Color.White });
			// Siblings are spread from StartColor to EndColor by value. In group a the values span
			// 1 to 4, so value 2 sits at (2 - 1) / (4 - 1) = 1/3, giving 85 per channel. The only
			// leaf in b gets StartColor.
			Assert.Equal(Argb(Color.Black, Color.FromArgb(85, 85, 85), Color.White, Color.Black), colors.Take(4));
			// A gradient colorizer with default colors yields ARGB 0 for every element, even on a
			// controller used before.
			Assert.All(Colorize(controller, new TreeMapGradientColorizer()), c => Assert.Equal(0, c));
		}
		[Fact]
		public void RangeColorizerGivesThePaletteColorOfTheRange() {
			TreeMapRangeColorizer colorizer = new TreeMapRangeColorizer { Palette = RGB() };
			colorizer.RangeStops.AddRange(new double[] { 1, 3, 4 });
			// The stops 1, 3 and 4 form the ranges [1,3) and [3,4), which take Red and Green.
			// Value 4 lies outside every range and gets Color.Empty, as do the groups.
			Assert.Equal(Argb(Color.Red, Color.Red, Color.Empty, Color.Green, Color.Empty, Color.Empty), Colorize(colorizer));
			colorizer.GroupColor = Color.Yellow;
			// GroupColor fills the groups and leaves the leaf colors unchanged.
			Assert.Equal(Argb(Color.Red, Color.Red, Color.Empty, Color.Green, Color.Yellow, Color.Yellow), Colorize(colorizer));
			// A value below the first stop matches no range.
			Assert.Equal(Color.Empty, ColorizerCalculator.GetItemColor(0.5, colorizer.RangeStops, RGB()));
		}
		[Fact]
		public void GroupGradientColorizerCoercesMinMaxAndFadesToTheGradientColor() {
			TreeMapGroupGradientColorizer colorizer = new TreeMapGroupGradientColorizer { Palette = RGB(), Min = 2, Max = -1, GradientColor = Color.White };
			Assert.Equal(1, colorizer.Min);
			Assert.Equal(0, colorizer.Max);
			// Leaves fade from GradientColor to their group's palette color by value. Value 2 in
			// group a sits at 1/3, so G and B are 255 - 85 = 170. The only leaf in b gets Green in
			// full.
			Assert.Equal(Argb(Color.White, Color.FromArgb(255, 170, 170), Color.Red, Color.Green), Colorize(colorizer).Take(4));
		}
		[Fact]
		public void SunburstPaletteColorizerColorsGroupsToo() {
			SunburstItem group = new SunburstItem(0, "g");
			group.Children.Add(new SunburstItem(1, "x"));
			List<IColorizerElement> items = new List<IColorizerElement> { new Element(new SunburstItem(2, "y")), new Element(group) };
			SunburstColorizerController controller = new SunburstColorizerController(new Host());
			controller.Colorizer = new SunburstPaletteColorizer { Palette = RGB() };
			controller.ColorizeItems(items, 0);
			// The top-level item y and group g take Red and Green, and the palette restarts at Red
			// for g's child x.
			Assert.Equal(Argb(Color.Red, Color.Green, Color.Red), items.Concat(items[1].Children).Select(e => e.Color.ToArgb()));
		}
		[Fact]
		public void PredefinedPalettesRoundTripByName() {
			List<string> names = Palettes.GetNames();
			// Distinct guards against duplicate names making up the count of 29.
			Assert.Equal(29, names.Distinct().Count());
			foreach(string name in names) {
				Palette palette = Palettes.GetPalette(name);
				Assert.True(palette.IsPredefined && !palette.IsEmpty);
				// ToString returns the palette's name, so the name finds the palette again.
				Assert.Equal(name, palette.ToString());
			}
			Assert.False(RGB().IsPredefined);
		}
		[Fact]
		public void AChangeRaisesColorizerChangedOnce() {
			TreeMapPaletteColorizer colorizer = new TreeMapPaletteColorizer();
			int count = 0;
			colorizer.ColorizerChanged += (s, e) => count++;
			colorizer.Palette = RGB();
			// Assigning a palette raises the event once.
			Assert.Equal(1, count);
			colorizer.Palette.Add(Color.Black);
			// Changes inside the assigned palette also reach the colorizer.
			Assert.Equal(2, count);
			colorizer.VaryColorInGroup = false;
			colorizer.VaryColorInGroup = false;
			// Setting the same value a second time raises nothing more.
			Assert.Equal(3, count);
		}
	}
}
