/*
 * Saves each control's layout to XML, loads it into a new control, and requires the reloaded
 * control to save identical text and draw identical pixels. Other tests check what the XML
 * validator rejects and the message shown for a damaged file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using DevExpress.Utils;
using DevExpress.XtraTreeMap;
using DevExpress.XtraTreeMap.Native;
using Xunit;

namespace TreeMap.Tests {
	public class LayoutTests {
		static readonly Palette Custom = new Palette { Color.Red, Color.Lime, Color.Blue };
		static string Save(HierarchicalChartControlBase control) {
			MemoryStream stream = new MemoryStream();
			control.SaveLayout(stream);
			return Encoding.UTF8.GetString(stream.ToArray());
		}
		/// <summary>
		/// The loaded control saves the same layout and draws the same pixels.
		/// </summary>
		static void AssertRoundTrip<T>(T control) where T : HierarchicalChartControlBase, new() {
			// The file overload saves and loads; the stream overload then re-saves both controls,
			// so any setting lost on load shows up as a text difference.
			string path = Path.GetTempFileName();
			control.SaveLayout(path);
			T loaded = new T();
			loaded.LoadLayout(path);
			File.Delete(path);
			Assert.Equal(Save(control), Save(loaded));
			Bitmap expected = new Bitmap(300, 200), actual = new Bitmap(300, 200);
			control.Size = loaded.Size = expected.Size;
			control.DrawToBitmap(expected, new Rectangle(Point.Empty, expected.Size));
			loaded.DrawToBitmap(actual, new Rectangle(Point.Empty, actual.Size));
			// i walks the bitmap row by row: i = 301 is pixel (1, 1).
			for(int i = 0; i < 300 * 200; i++)
				Assert.Equal(expected.GetPixel(i % 300, i / 300), actual.GetPixel(i % 300, i / 300));
		}
		/// <summary>
		/// Sets many non-default values, including a fill on item d, so the round trip covers item
		/// styles as well as control properties.
		/// </summary>
		static SunburstControl Sunburst() {
			SunburstItem group = new SunburstItem(0, "g") { Children = { new SunburstItem(2, "c"), new SunburstItem(3, "d") { Style = { Fill = Color.Yellow } } } };
			return new SunburstControl { DataAdapter = new SunburstItemStorage { Items = { group, new SunburstItem(4, "e") } }, Colorizer = new SunburstPaletteColorizer { Palette = Custom },
				HoleRadiusPercent = 40, StartAngle = 30, LabelTextPattern = "{V}", SelectionMode = ElementSelectionMode.None, CenterLabel = { TextPattern = "x" }, ItemStyle = { BorderColor = Color.Black } };
		}

		[Fact]
		public void TreeMapLayoutRoundTrips() {
			TreeMapItem group = new TreeMapItem(0, "g") { Children = { new TreeMapCustomItem { Value = 2, Label = "c", LeafStyle = { Fill = Color.Yellow } }, new TreeMapItem(3, "d") } };
			AssertRoundTrip(new TreeMapControl { DataAdapter = new TreeMapItemStorage { Items = { group, new TreeMapItem(4, "e") } },
				Colorizer = new TreeMapPaletteColorizer { Palette = Custom }, GroupTextPattern = "{L}!", LeafBorderVisible = DefaultBoolean.False,
				SelectionMode = ElementSelectionMode.Multiple, BackColor = Color.Navy, BorderOptions = { Color = Color.Green, Visible = true } });
		}
		[Fact]
		public void SunburstLayoutRoundTrips() {
			AssertRoundTrip(Sunburst());
		}
		[Fact]
		public void FlatAdapterMembersAndHierarchicalMappingsRoundTrip() {
			// Neither adapter has a data source; only the member names and the mapped type (Point,
			// member X) must survive the round trip.
			TreeMapFlatDataAdapter flat = new TreeMapFlatDataAdapter { ValueDataMember = "V", LabelDataMember = "L", GroupDataMembers = { "G" } };
			AssertRoundTrip(new TreeMapControl { DataAdapter = flat, Colorizer = new TreeMapPaletteColorizer { Palette = Palette.OfficePalette } });
			SunburstHierarchicalDataAdapter hierarchical = new SunburstHierarchicalDataAdapter { Mappings = { new SunburstHierarchicalDataMapping { Type = typeof(Point), ValueDataMember = "X" } } };
			AssertRoundTrip(new SunburstControl { DataAdapter = hierarchical });
		}
		[Fact]
		public void IsValidXmlWantsTheDeclarationFirstThenTheSerializersRootAndNoDtd() {
			// Any leading byte order mark is dropped; the declaration is the first line, newline
			// included.
			string xml = Save(Sunburst()).TrimStart('\uFEFF'), declaration = xml.Substring(0, xml.IndexOf('\n') + 1);
			Func<string, bool> isValid = s => XtraSerializingHelper.IsValidXml(new MemoryStream(Encoding.UTF8.GetBytes(s)));
			// The layout passes as saved. A blank line before the declaration, a missing
			// declaration, another root name and a DOCTYPE each make it fail.
			Assert.True(isValid(xml));
			Assert.False(isValid(" \n" + xml));
			Assert.False(isValid(xml.Substring(declaration.Length)));
			// Replace renames the opening and closing root tags alike, so the document stays well
			// formed but has the wrong root.
			Assert.False(isValid(xml.Replace("TreeMapXmlSerializer", "Other")));
			Assert.False(isValid(declaration + "<!DOCTYPE TreeMapXmlSerializer []>" + xml.Substring(declaration.Length)));
		}
		[Fact]
		public void LoadLayoutOfATruncatedFileGivesTheDamagedFileMessage() {
			string path = Path.GetTempFileName(), xml = Save(Sunburst());
			// Keeping half the text cuts the XML off mid-document.
			File.WriteAllText(path, xml.Substring(0, xml.Length / 2));
			// Assert.Throws passes only for exactly Exception, not for a derived type.
			Exception e = Assert.Throws<Exception>(() => new SunburstControl().LoadLayout(path));
			File.Delete(path);
			Assert.Equal("The specified XML file can't be opened,\nbecause it is either not a supported file type,\nor because the file has been damaged.", e.Message);
		}
	}
}
