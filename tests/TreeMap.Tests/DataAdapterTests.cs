/*
 * Checks how the tree map and sunburst data adapters build item trees. The item storage sums leaf
 * values into groups, the flat adapters group rows of a DataTable or a list by group members, and
 * the hierarchical adapter maps row types to labels, values and children. Describe flattens a tree
 * into "label=value(children)" text so that a whole tree is checked with one string. Set and the
 * GroupDataMembers lookup go through TypeDescriptor, so the properties are set the same way on
 * whichever adapter class is chosen. Further tests cover change events and the semicolon-separated
 * string forms of the collections.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using DevExpress.TreeMap;
using DevExpress.XtraTreeMap;
using DevExpress.XtraTreeMap.Native;
using Xunit;

namespace TreeMap.Tests {
	public class DataAdapterTests {
		public class City {
			public string Region { get; set; }
			public string Country { get; set; }
			public string Name { get; set; }
			public double Population { get; set; }
			public double Area { get; set; }
		}
		public class Region {
			public string Name { get; set; }
			/// <summary>
			/// The list holds objects of mixed types, so a region can contain rows that have no
			/// mapping.
			/// </summary>
			public List<object> Cities { get; set; }
		}
		public class Village {
			public string Name { get; set; }
			public double Population { get; set; }
		}
		static readonly City[] cities = {
			new City { Region = "Europe", Country = "France", Name = "Paris", Population = 2, Area = 10 },
			new City { Region = "Europe", Country = "France", Name = "Lyon", Population = 1, Area = 5 },
			new City { Region = "Europe", Country = "Italy", Name = "Rome", Population = 3, Area = 12 },
			new City { Region = "Asia", Country = "Japan", Name = "Tokyo", Population = 9, Area = 20 },
		};
		static string Describe(IEnumerable<IHierarchicalItem> items) {
			// Values are printed with the invariant culture, so the expected strings do not depend
			// on the machine's locale.
			return string.Join(",", items.Select(i => i.Label + "=" + i.Value.ToString(CultureInfo.InvariantCulture)
				+ (i.Children.Count > 0 ? "(" + Describe(i.Children) + ")" : "")));
		}
		static void Set(object component, string property, object value) {
			TypeDescriptor.GetProperties(component)[property].SetValue(component, value);
		}

		[Fact]
		public void ItemStorageGivesGroupsTheTotalOfTheirLeavesAndReportsChanges() {
			TreeMapItemStorage storage = new TreeMapItemStorage();
			TreeMapItem inner = new TreeMapItem(0, "B");
			inner.Children.Add(new TreeMapItem(2, "b1"));
			inner.Children.Add(new TreeMapItem(3, "b2"));
			TreeMapItem outer = new TreeMapItem(100, "A");
			outer.Children.Add(new TreeMapItem(1, "a1"));
			outer.Children.Add(inner);
			storage.Items.Add(outer);
			storage.Items.Add(new TreeMapItem(4, "C"));
			// A group's value is the sum of its leaves, and A's own value of 100 is ignored. B is
			// 2 + 3 = 5 and A is 1 + 5 = 6.
			Assert.Equal("A=6(a1=1,B=5(b1=2,b2=3)),C=4", Describe(storage.Items));
			int changes = 0;
			storage.DataAdapterChanged += (s, e) => changes++;
			inner.Children[0].Value = 7;
			Assert.Equal(1, changes);
			// After b1 changes to 7, B becomes 10 and A becomes 1 + 10 = 11. The change raises
			// exactly one event.
			Assert.Equal(11, ((IHierarchicalItem)outer).Value);
		}

		/// <summary>
		/// Both sources hold the same four cities. The flag picks the sunburst adapter for the list
		/// and the tree map adapter for the table, so each adapter is tested against one source
		/// kind.
		/// </summary>
		public static IEnumerable<object[]> FlatSources() {
			DataTable table = new DataTable();
			foreach(string column in new[] { "Region", "Country", "Name" })
				table.Columns.Add(column, typeof(string));
			table.Columns.Add("Population", typeof(double));
			table.Columns.Add("Area", typeof(double));
			foreach(City city in cities)
				table.Rows.Add(city.Region, city.Country, city.Name, city.Population, city.Area);
			yield return new object[] { table, false };
			yield return new object[] { new List<City>(cities), true };
		}
		[Theory, MemberData(nameof(FlatSources))]
		public void FlatAdapterGroupsRowsByEachGroupMemberAndRebuildsOnChange(object dataSource, bool sunburst) {
			int changes = 0;
			IFlatDataAdapter adapter;
			if(sunburst) {
				SunburstFlatDataAdapter sunburstAdapter = new SunburstFlatDataAdapter();
				sunburstAdapter.DataAdapterChanged += (s, e) => changes++;
				adapter = sunburstAdapter;
			} else {
				TreeMapFlatDataAdapter treeMapAdapter = new TreeMapFlatDataAdapter();
				treeMapAdapter.DataAdapterChanged += (s, e) => changes++;
				adapter = treeMapAdapter;
			}
			Set(adapter, "ValueDataMember", "Population");
			Set(adapter, "LabelDataMember", "Name");
			((GroupDataMemberCollection)TypeDescriptor.GetProperties(adapter)["GroupDataMembers"].GetValue(adapter)).AddRange(new[] { "Region", "Country" });
			// The data source is set after the members, so the assertion below sees the full tree.
			Set(adapter, "DataSource", dataSource);
			// Europe is 2 + 1 + 3 = 6, and France within it is 2 + 1 = 3.
			Assert.Equal("Europe=6(France=3(Paris=2,Lyon=1),Italy=3(Rome=3)),Asia=9(Japan=9(Tokyo=9))", Describe(adapter.Items));
			// The count is reset so that only the rebuild caused by the next property change is
			// counted.
			changes = 0;
			Set(adapter, "ValueDataMember", "Area");
			// With Area as the value, Europe becomes 10 + 5 + 12 = 27.
			Assert.Equal("Europe=27(France=15(Paris=10,Lyon=5),Italy=12(Rome=12)),Asia=20(Japan=20(Tokyo=20))", Describe(adapter.Items));
			Assert.Equal(1, changes);
		}

		[Fact]
		public void HierarchicalAdapterMapsEachRowTypeAndSkipsUnmappedRows() {
			TreeMapHierarchicalDataAdapter adapter = new TreeMapHierarchicalDataAdapter();
			adapter.Mappings.Add(new TreeMapHierarchicalDataMapping { Type = typeof(Region), LabelDataMember = "Name", ChildrenDataMember = "Cities" });
			adapter.Mappings.Add(new TreeMapHierarchicalDataMapping { Type = typeof(City), LabelDataMember = "Name", ValueDataMember = "Population" });
			List<object> rows = new List<object> {
				new Region { Name = "North", Cities = new List<object> { cities[0], new Village { Name = "V", Population = 50 }, cities[2] } },
				new Village { Name = "W", Population = 60 },
				new Region { Name = "South", Cities = new List<object> { cities[3] } },
			};
			int changes = 0;
			adapter.DataAdapterChanged += (s, e) => changes++;
			adapter.DataSource = rows;
			IEnumerable<ITreeMapItem> items = ((ITreeMapDataAdapter)adapter).Items;
			// The Village rows have no mapping and are dropped, both at the top level and among a
			// region's cities. That leaves North = 2 + 3 = 5.
			Assert.Equal("North=5(Paris=2,Rome=3),South=9(Tokyo=9)", Describe(items));
			// Each item's Tag holds the source row it was built from.
			Assert.Same(cities[3], items.ElementAt(1).Children[0].Tag);
			Assert.True(changes > 0);
		}

		[Fact]
		public void SerializableStringFormsRoundTrip() {
			GroupDataMemberCollection members = new GroupDataMemberCollection("Region;Country");
			Assert.Equal(new[] { "Region", "Country" }, members.ToArray());
			Assert.Equal("Region;Country", members.ToString());
			DoubleCollection stops = new DoubleCollection();
			stops.AddRange(new[] { 0.1, 10, -3.25, 1e20 });
			// Negative values and 1e20 survive the trip through the string form.
			Assert.Equal(stops.ToArray(), new DoubleCollection(stops.ToString()).ToArray());
			SunburstFlatDataAdapter adapter = new SunburstFlatDataAdapter();
			adapter.GroupDataMembersSerializable = "A;B";
			Assert.Equal("A;B", adapter.GroupDataMembersSerializable);
			// Setting the string form also fills the GroupDataMembers collection.
			Assert.Equal(new[] { "A", "B" }, adapter.GroupDataMembers.ToArray());
		}
	}
}
