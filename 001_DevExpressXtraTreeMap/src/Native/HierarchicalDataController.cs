/*
 * Turns a hierarchical data source into item trees. UpdateData clears the target collection,
 * converts the source to a list, makes it this controller's ListSource and loads it: each non-null
 * row whose runtime type has a mapping becomes an item built from the mapped value and label
 * members. Rows whose mapping names a children member are recursed into afterwards to fill that
 * item's Children. Subclasses create the treemap or sunburst items and expose their children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data.Helpers;
using System.Globalization;
using DevExpress.Data;
using DevExpress.TreeMap;

namespace DevExpress.XtraTreeMap.Native {
	public abstract class HierarchicalDataController<T> : ListSourceDataController, IDataControllerData where T : class, IOwnedElement, IHierarchicalItem, new() {
		Type previousDataType;
		public HierarchicalDataController() {
			base.DataClient = this;
		}
		#region IDataControllerData implementation
		UnboundColumnInfoCollection IDataControllerData.GetUnboundColumns() {
			return null;
		}
		object IDataControllerData.GetUnboundData(int row, DataColumnInfo col, object value) {
			return null;
		}
		void IDataControllerData.SetUnboundData(int row, DataColumnInfo col, object value) {
		}
		#endregion
		protected abstract T CreateItem(double value, object labelObject, object sourceObject, IOwnedElement ownedCollection);
		protected abstract HierarchicalItemCollectionBase<T> GetChildren(T item);
		/// <summary>
		/// Child sources are collected first and loaded only after the loop, because the recursive
		/// UpdateData replaces ListSource on this same controller and would change the rows the
		/// loop is reading.
		/// </summary>
		void LoadItems(ISupportUpdateHierarchicalData<T> behavior, HierarchicalItemCollectionBase<T> items, IEnumerable<HierarchicalDataMapping> mappings, int level) {
			Dictionary<T, object> children = new Dictionary<T, object>();
			level++;
			for (int index = 0; index < ListSourceRowCount; index++) {
				object row = GetRow(index);
				if (row == null)
					continue;
				// Only an exact runtime type match counts; rows of derived or unmapped types are
				// skipped, and the first matching mapping wins.
				HierarchicalDataMapping mapping = GetMappingByType(row.GetType(), mappings);
				if (mapping == null)
					continue;
				object value = GetRowValue(index, mapping.ValueDataMember);
				// Invariant culture makes the string "1.5" read as 1.5 under any current culture;
				// a null value becomes 0.
				double doubleValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
				object labelObject = GetRowValue(index, mapping.LabelDataMember);
				T item = CreateItem(doubleValue, labelObject, row, items);
				items.AddInternal(item);
				// A blank or whitespace children member marks the mapping's items as leaves.
				if (!String.IsNullOrWhiteSpace(mapping.ChildrenDataMember)) {
					object dataMember = GetRowValue(index, mapping.ChildrenDataMember);
					children.Add(item, dataMember);
				}
			}
			foreach (KeyValuePair<T, object> child in children)
				UpdateData(behavior, child.Value, GetChildren(child.Key), mappings, level);
		}
		HierarchicalDataMapping GetMappingByType(Type type, IEnumerable<HierarchicalDataMapping> mappings) {
			foreach (HierarchicalDataMapping mapping in mappings) {
				if(type == mapping.Type)
					return mapping;
			}
			return null;
		}
		/// <summary>
		/// Reads the first element, which exists for every call from UpdateData since it assigns
		/// only non-empty lists; base processing is skipped when the new list's first row has the
		/// same type as the previous list's.
		/// </summary>
		protected override void OnListSourceChanged() {
			Type type = ListSource[0].GetType();
			if (previousDataType == type)
				return;
			this.previousDataType = type;
			base.OnListSourceChanged();
		}
		/// <summary>
		/// Items are cleared before the source is checked, so a null or empty source leaves the
		/// collection empty; a null collection leaves everything untouched.
		/// </summary>
		public void UpdateData(ISupportUpdateHierarchicalData<T> behavior, object dataSource, HierarchicalItemCollectionBase<T> items, IEnumerable<HierarchicalDataMapping> mappings, int level) {
			if (items == null)
				return;
			items.Clear();
			if (dataSource == null)
				return;
			IList collection = MasterDetailHelper.GetDataSource(dataSource, null);
			if (collection != null && collection.Count > 0) {
				ListSource = collection;
				LoadItems(behavior, items, mappings, level);
			}
		}
	}
	public class TreeMapHierarchicalDataController : HierarchicalDataController<TreeMapItem> {
		protected override TreeMapItem CreateItem(double value, object labelObject, object sourceObject, IOwnedElement ownedCollection) {
			return new TreeMapItem(value, labelObject, sourceObject, sourceObject) { Owner = ownedCollection.Owner };
		}
		protected override HierarchicalItemCollectionBase<TreeMapItem> GetChildren(TreeMapItem item) {
			return item.Children;
		}
	}
	public class SunburstHierarchicalDataController : HierarchicalDataController<SunburstItem> {
		protected override SunburstItem CreateItem(double value, object labelObject, object sourceObject, IOwnedElement ownedCollection) {
			return new SunburstItem(value, labelObject, sourceObject, sourceObject) { Owner = ownedCollection.Owner };
		}
		protected override HierarchicalItemCollectionBase<SunburstItem> GetChildren(SunburstItem item) {
			return item.Children;
		}
	}
}
