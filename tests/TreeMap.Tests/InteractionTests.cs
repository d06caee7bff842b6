/*
 * Drives a tree map and a sunburst through hit tests, clicks, hovers and rebuilds by calling their
 * inner controls' mouse handlers directly, then checks which items are hit, selected, highlighted
 * or described. Each control is drawn at 300 x 200 first, so the positions in the comment below
 * hold.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeMap;
using DevExpress.XtraTreeMap.Native;
using Xunit;

namespace TreeMap.Tests {
	// A group g (a = 3, b = 1) fills the 300 x 200 tree map: its header on top, a on the left, b on the right.
	// The sunburst (centre 150,100, radius 100, hole 20): a (2) the lower half, g (x = 1, y = 1) the upper half.
	public class InteractionTests {
		/// <summary>
		/// Expose the protected inner control so tests can call its mouse handlers without real
		/// input.
		/// </summary>
		class TreeMap : TreeMapControl { public InnerHierarchicalControlBase Inner { get { return InnerHierarchicalControl; } } }
		class Sunburst : SunburstControl { public InnerSunburst Inner { get { return (InnerSunburst)InnerHierarchicalControl; } } }
		static MouseEventArgs At(int x, int y) { return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0); }
		static void Draw(Control control) {
			control.Size = new Size(300, 200);
			control.DrawToBitmap(new Bitmap(300, 200), new Rectangle(0, 0, 300, 200));
		}
		/// <summary>
		/// g gets its area from a and b, so a takes three quarters of the space below the header: x
		/// = 60 lands in a and x = 280 in b.
		/// </summary>
		readonly TreeMapItem a = new TreeMapItem(3, "a"), b = new TreeMapItem(1, "b"), g = new TreeMapItem(0, "g");
		readonly TreeMapItemStorage storage = new TreeMapItemStorage();
		readonly TreeMap treeMap = new TreeMap();
		/// <summary>
		/// xUnit makes a new instance for each test, so every test starts with fresh items, storage
		/// and control.
		/// </summary>
		public InteractionTests() {
			g.Children.Add(a);
			g.Children.Add(b);
			storage.Items.Add(g);
			treeMap.DataAdapter = storage;
			Draw(treeMap);
		}
		static Sunburst NewSunburst(out SunburstItem a, out SunburstItem x) {
			SunburstItemStorage storage = new SunburstItemStorage();
			SunburstItem g = new SunburstItem(0, "g");
			g.Children.Add(x = new SunburstItem(1, "x"));
			g.Children.Add(new SunburstItem(1, "y"));
			storage.Items.Add(a = new SunburstItem(2, "a"));
			storage.Items.Add(g);
			Sunburst sunburst = new Sunburst { DataAdapter = storage };
			Draw(sunburst);
			return sunburst;
		}

		[Fact]
		public void HitInfoAndItemPath() {
			Assert.Same(a, treeMap.CalcHitInfo(new Point(60, 110)).TreeMapItem);
			Assert.Same(b, treeMap.CalcHitInfo(new Point(280, 110)).TreeMapItem);
			Assert.Same(g, treeMap.CalcHitInfo(new Point(150, 5)).TreeMapItem);
			Assert.Equal(new object[] { g, b }, treeMap.GetItemPath(b));
			Assert.Empty(treeMap.GetItemPath(new TreeMapItem(1, "elsewhere")));
			SunburstItem sa, sx;
			Sunburst sunburst = NewSunburst(out sa, out sx);
			// (90, 40) is about 85 px from the centre, past the hole, in the upper half that holds
			// g's children; (150, 140) is 40 px below the centre, in a's half.
			Assert.Same(sx, sunburst.CalcHitInfo(new Point(90, 40)).SunburstItem);
			Assert.Same(sa, sunburst.CalcHitInfo(new Point(150, 140)).SunburstItem);
			// The centre lies inside the 20 px hole, so only the centre label is hit; (5, 5) is
			// about 173 px away, past the 100 px radius, so nothing is.
			SunburstHitInfo centre = sunburst.CalcHitInfo(new Point(150, 100)), outside = sunburst.CalcHitInfo(new Point(5, 5));
			Assert.True(centre.InCenterLabel && !centre.InSunburstItem);
			Assert.False(outside.InCenterLabel || outside.InSunburstItem);
		}
		/// <summary>
		/// The clicks go to a, then b, then a again, then g's header, and the header click selects
		/// both leaves. Single and Extended replace the selection. Multiple toggles, so the second
		/// click on a drops it.
		/// </summary>
		[Theory]
		[InlineData(ElementSelectionMode.None, ",,,", 0)]
		[InlineData(ElementSelectionMode.Single, "a,b,a,ab", 4)]
		[InlineData(ElementSelectionMode.Extended, "a,b,a,ab", 4)]
		[InlineData(ElementSelectionMode.Multiple, "a,ab,b,ba", 4)]
		public void ClicksSelectPerMode(ElementSelectionMode mode, string expected, int changes) {
			treeMap.SelectionMode = mode;
			int raised = 0;
			treeMap.SelectionChanged += (s, e) => raised++;
			string selected = string.Join(",", new[] { At(60, 110), At(280, 110), At(60, 110), At(150, 5) }.Select(click => {
				treeMap.Inner.OnMouseClick(click);
				return string.Concat(treeMap.SelectedItems.Cast<TreeMapItem>().Select(i => i.Label));
			}));
			Assert.Equal(expected, selected);
			Assert.Equal(changes, raised);
			// g's GroupValue is the item g itself.
			Assert.Equal(mode == ElementSelectionMode.None ? new object[0] : new object[] { g }, treeMap.SelectedGroups.Select(i => i.GroupValue));
		}
		[Fact]
		public void RebuildKeepsWhatIsStillThereSelected() {
			treeMap.SelectionMode = ElementSelectionMode.Single;
			// The header click selects a and b; once b is removed and the control redrawn, only a
			// stays selected.
			treeMap.Inner.OnMouseClick(At(150, 5));
			g.Children.Remove(b);
			Draw(treeMap);
			Assert.Equal(new object[] { a }, treeMap.SelectedItems.Cast<object>());
		}
		[Fact]
		public void PathFromRootHighlightsTheItemAndItsAncestors() {
			SunburstItem sa, sx;
			Sunburst sunburst = NewSunburst(out sa, out sx);
			sunburst.Inner.OnMouseMove(At(90, 40));
			// items[0] is a and items[1] is g, whose children are x and y. Hovering x lights the
			// path from the root, g and x, but not a or y.
			SunburstItemViewData[] items = sunburst.Inner.View.InteractiveItems.Cast<SunburstItemViewData>().ToArray();
			Assert.Equal(new[] { false, true, true, false }, new[] { items[0], items[1], items[1].Children[0], items[1].Children[1] }.Select(i => i.IsHighlighted));
			sunburst.Inner.OnMouseLeave(null);
			Assert.False(items[1].IsHighlighted || items[1].Children[0].IsHighlighted);
		}
		[Fact]
		public void HoverOverALeafGivesItsToolTip() {
			treeMap.Inner.OnMouseMove(At(60, 110));
			Assert.Equal("a: 3", treeMap.Inner.GetToolTipControlInfo(new Point(60, 110)).Text);
		}
	}
}
