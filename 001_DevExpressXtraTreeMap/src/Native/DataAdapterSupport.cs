/*
 * Declares the interfaces that link flat adapters to their data, and GroupController, which
 * rebuilds a flat adapter's items from its rows. The adapter hands over its items list, member
 * names and item factories; the controller reads rows through a ListSourceDataController and asks
 * the adapter to create each leaf and group. It builds the whole tree in local lists and puts the
 * top items into the adapter only at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using DevExpress.Data;
using DevExpress.Data.Helpers;
using DevExpress.TreeMap;

namespace DevExpress.XtraTreeMap.Native {
	public interface ISupportUpdateHierarchicalData<TItem> where TItem : IOwnedElement, IHierarchicalItem {
		void UpdateData(object dataSource, HierarchicalItemCollectionBase<TItem> items, int level);
	}
	public interface ISupportUpdateDataController {
		object DataSource { get; set; }
		void UpdateData();
	}
	public interface IDataSourceProvider {
		object DataSource { get; }
		string DataMember { get; }
	}
	public interface IFlatDataAdapter {
		IList<IHierarchicalItem> Items { get; }
		string DataMember { get; }
		string ValueDataMember { get; }
		string LabelDataMember { get; }
		IEnumerable<string> Groups { get; }
		IHierarchicalItem CreateItem(double value, object labelObject, object tag);
		IHierarchicalItem CreateGroupItem(int groupLevel, object labelObject, object tag);
		void UpdateData();
	}
	/// <summary>
	/// Builds a flat adapter's items from the rows of its data source: a leaf per row (value and label from the
	/// value and label members, the row as tag), nested in one group level per group member, with a group item
	/// per distinct value of that member under its parent, in the order the values first appear.
	/// </summary>
	public class GroupController : ISupportUpdateDataController {
		readonly IFlatDataAdapter adapter;
		public GroupController(IFlatDataAdapter adapter) {
			this.adapter = adapter;
		}
		public object DataSource { get; set; }
		/// <summary>
		/// The items are cleared first, so a missing data source or member leaves the adapter
		/// empty. Children are added to groups before those groups reach the adapter, so the
		/// adapter's collection sees one clear and then one add per top item.
		/// </summary>
		public void UpdateData() {
			adapter.Items.Clear();
			IList rows = MasterDetailHelper.GetDataSource(DataSource, adapter.DataMember);
			if(rows == null)
				return;
			List<string> groups = new List<string>(adapter.Groups);
			List<IHierarchicalItem> topItems = new List<IHierarchicalItem>();
			Dictionary<object, Dictionary<object, IHierarchicalItem>> groupItems = new Dictionary<object, Dictionary<object, IHierarchicalItem>>();
			using(ListSourceDataController controller = new ListSourceDataController()) {
				controller.ListSource = rows;
				for(int row = 0; row < controller.ListSourceRowCount; row++) {
					IHierarchicalItem parent = null;
					// With no group members the parent stays null and every leaf goes to the top
					// level.
					for(int level = 0; level < groups.Count; level++)
						parent = GetGroupItem(parent, level, controller.GetRowValue(row, groups[level]), topItems, groupItems);
					object value = controller.GetRowValue(row, adapter.ValueDataMember);
					// Null and DBNull count as 0; other values convert with the invariant culture,
					// so the string "12.5" gives 12.5 whatever the thread's culture.
					double doubleValue = value == null || value is DBNull ? 0 : Convert.ToDouble(value, CultureInfo.InvariantCulture);
					IHierarchicalItem leaf = adapter.CreateItem(doubleValue, controller.GetRowValue(row, adapter.LabelDataMember), controller.GetRow(row));
					if(parent == null)
						topItems.Add(leaf);
					else
						parent.Children.Add(leaf);
				}
			}
			foreach(IHierarchicalItem item in topItems)
				adapter.Items.Add(item);
		}
		/// <summary>
		/// Groups are looked up first by parent, with the controller itself as key for the top
		/// level, then by group value. Rows (East, A), (East, B), (West, A) under members Region
		/// and City give East with A and B, and West with its own A. Null values use DBNull as the
		/// key because dictionaries reject null keys.
		/// </summary>
		IHierarchicalItem GetGroupItem(IHierarchicalItem parent, int level, object groupValue, List<IHierarchicalItem> topItems, Dictionary<object, Dictionary<object, IHierarchicalItem>> groupItems) {
			object key = groupValue ?? DBNull.Value;
			Dictionary<object, IHierarchicalItem> siblings;
			object parentKey = (object)parent ?? this;
			if(!groupItems.TryGetValue(parentKey, out siblings))
				groupItems.Add(parentKey, siblings = new Dictionary<object, IHierarchicalItem>());
			IHierarchicalItem group;
			if(!siblings.TryGetValue(key, out group)) {
				// The raw value, which may be null, goes to the adapter as the label, and the tag
				// is null.
				group = adapter.CreateGroupItem(level, groupValue, null);
				siblings.Add(key, group);
				if(parent == null)
					topItems.Add(group);
				else
					parent.Children.Add(group);
			}
			return group;
		}
	}
}
