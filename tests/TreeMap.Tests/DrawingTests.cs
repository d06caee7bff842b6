/*
 * Draws tree map and sunburst controls into a 300x200 bitmap and checks them by counting or
 * sampling pixel colors. Area shares, group headers, style precedence, sunburst rings and levels,
 * resetting the colorizer and the empty case are all covered. The palette uses Lime, not Green, so
 * the drawn pixels are pure (0,255,0) and match exactly. The last test runs the squarified layout
 * directly and checks that each rectangle's area is proportional to its weight and stays within
 * the bounds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.TreeMap;
using DevExpress.Utils;
using DevExpress.XtraTreeMap;
using Xunit;

namespace TreeMap.Tests {
	public class DrawingTests {
		static readonly Palette RGB = new Palette { Color.Red, Color.Lime, Color.Blue };
		/// <summary>
		/// The control is resized first so that its drawing fills the whole bitmap.
		/// </summary>
		static Bitmap Draw(Control control) {
			control.Size = new Size(300, 200);
			Bitmap bitmap = new Bitmap(300, 200);
			control.DrawToBitmap(bitmap, new Rectangle(0, 0, 300, 200));
			return bitmap;
		}
		/// <summary>
		/// Pixels are compared by ARGB, so only an exact color match counts.
		/// </summary>
		static int Count(Bitmap bitmap, Color color, Rectangle area) {
			int count = 0;
			for(int x = area.Left; x < area.Right; x++)
				for(int y = area.Top; y < area.Bottom; y++)
					if(bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
						count++;
			return count;
		}
		static TreeMapItem Item(string label, params double[] values) {
			// With one value the item is a leaf of that value. With several values it is a group
			// of value 0 with one child per value.
			TreeMapItem item = new TreeMapItem(values.Length == 1 ? values[0] : 0, label);
			if(values.Length > 1)
				foreach(double value in values)
					item.Children.Add(new TreeMapItem(value, label + value));
			return item;
		}
		static TreeMapControl TreeMap(params TreeMapItem[] items) {
			TreeMapItemStorage storage = new TreeMapItemStorage();
			foreach(TreeMapItem item in items)
				storage.Items.Add(item);
			return new TreeMapControl { DataAdapter = storage, Colorizer = new TreeMapPaletteColorizer { Palette = RGB } };
		}
		static SunburstControl Sunburst(params SunburstItem[] items) {
			SunburstItemStorage storage = new SunburstItemStorage();
			foreach(SunburstItem item in items)
				storage.Items.Add(item);
			// The empty label pattern and the hidden center label keep text pixels out of the
			// sector color counts.
			return new SunburstControl { DataAdapter = storage, Colorizer = new SunburstPaletteColorizer { Palette = RGB }, LabelTextPattern = "", ShowCenterLabel = false };
		}

		[Fact]
		public void TreeMapLeafAreasFollowTheValuesInTheColorizersColours() {
			TreeMapControl treeMap = TreeMap(Item("a", 6), Item("b", 3), Item("c", 1));
			treeMap.LeafBorderVisible = DefaultBoolean.False;
			treeMap.LeafTextPattern = "";
			Bitmap bitmap = Draw(treeMap);
			Rectangle all = new Rectangle(0, 0, 300, 200);
			// With borders and text off, the values 6, 3 and 1 out of 10 should fill 60%, 30% and
			// 10% of the 60000 pixels, to two decimals.
			Assert.Equal(0.6, Count(bitmap, Color.Red, all) / 60000.0, 2);
			Assert.Equal(0.3, Count(bitmap, Color.Lime, all) / 60000.0, 2);
			Assert.Equal(0.1, Count(bitmap, Color.Blue, all) / 60000.0, 2);
		}
		[Fact]
		public void GroupShowsItsHeaderLabel() {
			TreeMapControl treeMap = TreeMap(Item("Fruits", 1, 2));
			treeMap.GroupStyle.TextColor = Color.Black;
			Func<int> darkPixelsInHeader = () => {
				Bitmap bitmap = Draw(treeMap);
				Rectangle header = new Rectangle(0, 0, 150, 12);
				// Counts pixels with brightness below 0.3 in the top-left 150x12 strip, where the
				// group header is drawn.
				return Enumerable.Range(0, header.Width * header.Height).Count(i => bitmap.GetPixel(i % header.Width, i / header.Width).GetBrightness() < 0.3);
			};
			Assert.True(darkPixelsInHeader() > 10);
			treeMap.GroupTextPattern = "";
			// An empty text pattern removes the header text entirely.
			Assert.Equal(0, darkPixelsInHeader());
		}
		[Fact]
		public void ItemStyleOverridesTheControlsWhichOverridesTheDefaultsOnlyWhereSet() {
			TreeMapCustomItem own = new TreeMapCustomItem { Value = 1 }, textOnly = new TreeMapCustomItem { Value = 1 };
			own.LeafStyle.Fill = Color.Blue;
			textOnly.LeafStyle.TextColor = Color.Yellow;
			TreeMapControl treeMap = TreeMap(own, textOnly, Item("plain", 1));
			// An empty palette keeps the colorizer from coloring the leaves, so only the styles
			// decide the fill.
			treeMap.Colorizer = new TreeMapPaletteColorizer { Palette = new Palette() };
			treeMap.LeafStyle.Fill = Color.Red;
			Bitmap bitmap = Draw(treeMap);
			// The pixels sampled at x = 50, 150 and 250 on row 150 are expected to fall in the
			// three leaves. Only the first leaf set its own fill. The leaf that set only a text
			// color, and the plain leaf, both fall back to the control's Red.
			Assert.Equal(new[] { Color.Blue, Color.Red, Color.Red }.Select(c => c.ToArgb()), new[] { 50, 150, 250 }.Select(x => bitmap.GetPixel(x, 150).ToArgb()));
		}
		[Fact]
		public void SunburstSectorsFollowTheValuesAndMaxVisibleLevelDropsTheOuterRing() {
			Bitmap bitmap = Draw(Sunburst(new SunburstItem(3, "a"), new SunburstItem(1, "b")));
			Rectangle all = new Rectangle(0, 0, 300, 200);
			// Values 3 and 1 should give sector areas in a ratio of 3, checked to one decimal.
			Assert.Equal(3.0, Count(bitmap, Color.Red, all) / (double)Count(bitmap, Color.Lime, all), 1);
			SunburstItem group = new SunburstItem(0, "g");
			group.Children.Add(new SunburstItem(1, "x"));
			group.Children.Add(new SunburstItem(1, "y"));
			SunburstControl sunburst = Sunburst(new SunburstItem(2, "a"), group);
			// This point lies in the outer ring over child x, which the palette colors Red.
			Point outerRingOfX = new Point(150 - 60, 100 - 60);
			Assert.Equal(Color.Red.ToArgb(), Draw(sunburst).GetPixel(outerRingOfX.X, outerRingOfX.Y).ToArgb());
			sunburst.MaxVisibleLevel = 1;
			// With one visible level the outer ring is gone, and the point shows group g's Lime.
			Assert.Equal(Color.Lime.ToArgb(), Draw(sunburst).GetPixel(outerRingOfX.X, outerRingOfX.Y).ToArgb());
		}
		[Fact]
		public void ResetColorizerRedrawsWithTheDefaultColorizerAndFollowsItsChanges() {
			SunburstControl sunburst = Sunburst(new SunburstItem(1, "a"));
			sunburst.Colorizer = new SunburstPaletteColorizer { Palette = new Palette { Color.Red } };
			Assert.Equal(Color.Red.ToArgb(), Draw(sunburst).GetPixel(150, 30).ToArgb());
			// Resetting through the property descriptor installs the default colorizer, so the
			// sampled pixel is no longer the custom Red.
			TypeDescriptor.GetProperties(sunburst)["Colorizer"].ResetValue(sunburst);
			Assert.NotEqual(Color.Red.ToArgb(), Draw(sunburst).GetPixel(150, 30).ToArgb());
			((SunburstPaletteColorizer)sunburst.Colorizer).Palette = new Palette { Color.Blue };
			Assert.Equal(Color.Blue.ToArgb(), Draw(sunburst).GetPixel(150, 30).ToArgb());
		}
		[Fact]
		public void HoleRadiusPercentOutsideZeroToHundredThrows() {
			Assert.Throws<ArgumentException>(() => new SunburstControl().HoleRadiusPercent = 101);
			Assert.Throws<ArgumentException>(() => new SunburstControl().HoleRadiusPercent = -1);
		}
		[Fact]
		public void EmptyAdapterDrawsOnlyTheBackground() {
			TreeMapControl treeMap = TreeMap();
			treeMap.BackColor = Color.White;
			// All 300 x 200 = 60000 pixels must be the background color.
			Assert.Equal(60000, Count(Draw(treeMap), Color.White, new Rectangle(0, 0, 300, 200)));
		}
		class Box : ITreeMapItemLayout {
			public double Weight { get; set; }
			public TreeMapRect Layout { get; set; }
		}
		[Fact]
		public void SquarifiedLayoutKeepsAreasProportionalInsideTheBounds() {
			// The weights sum to 24, so for example weight 6 should get 600 x 400 x 6 / 24 =
			// 60000. The zero weight should get no area.
			List<Box> items = new[] { 1, 6, 2, 4, 6, 3, 2, 0 }.Select(w => new Box { Weight = w }).ToList();
			new TreeMapSquarifiedLayoutAlgorithm().Calculate(items, 600, 400, 0);
			foreach(Box item in items) {
				TreeMapRect r = item.Layout;
				Assert.Equal(600 * 400 * item.Weight / 24, r.Width * r.Height, 6);
				// The 1e-9 tolerance allows for floating-point rounding at the edges of the
				// bounds.
				Assert.True(r.X >= -1e-9 && r.Y >= -1e-9 && r.X + r.Width <= 600 + 1e-9 && r.Y + r.Height <= 400 + 1e-9);
			}
		}
	}
}
