/*
 * Fills an items holder from a hierarchical data source, using a collection of mappings that each
 * describe one row type. UpdateData hands the source, the holder's top-level items and level 0 to
 * a freshly created data controller, disposes it, and then tells the holder its data changed.
 * Changing the data source or the mappings, including a property of any mapping, reruns this. The
 * two subclasses supply the treemap or sunburst controller and mapping collection.
 */
using System.Collections.Generic;
using DevExpress.TreeMap;

namespace DevExpress.XtraTreeMap.Native {
	public abstract class HierarchicalDataAdapterBehavior<TItem, TMapping> : ISupportUpdateHierarchicalData<TItem>
		where TItem : class, IOwnedElement, IHierarchicalItem, new()
		where TMapping : HierarchicalDataMapping
	{
		object dataSource;
		IItemsHolder<TItem> dataAdapter;
		DataMappingCollection<TMapping> mappings;
		public object DataSource {
			get { return dataSource; }
			set {
				if (dataSource == value) return;
				dataAdapter.PropertyChanging();
				dataSource = value;
				UpdateData();
			}
		}
		public DataMappingCollection<TMapping> Mappings {
			get { return mappings; }
		}
		/// <summary>
		/// CreateMappings is a virtual call made from this constructor, so overrides must not
		/// depend on fields a subclass constructor sets.
		/// </summary>
		public HierarchicalDataAdapterBehavior(IItemsHolder<TItem> dataAdapter) {
			this.dataAdapter = dataAdapter;
			this.mappings = CreateMappings();
			this.mappings.CollectionChanged += (s, e) => UpdateData();
		}
		/// <summary>
		/// Fills the given collection at the given level; unlike the public UpdateData it does not
		/// notify the holder.
		/// </summary>
		void ISupportUpdateHierarchicalData<TItem>.UpdateData(object dataSource, HierarchicalItemCollectionBase<TItem> items, int level) {
			UpdateDataCore(dataSource, items, level);
		}
		/// <summary>
		/// A new controller per call, disposed afterwards, so no state such as the last row type
		/// carries over between loads.
		/// </summary>
		void UpdateDataCore(object dataSource, HierarchicalItemCollectionBase<TItem> items, int level) {	
			using(HierarchicalDataController<TItem> controller = CreateDataController()) {
				controller.UpdateData(this, dataSource, items, mappings, level);
			}
		}
		protected abstract HierarchicalDataController<TItem> CreateDataController();
		protected abstract DataMappingCollection<TMapping> CreateMappings();
		public void UpdateData() {
			UpdateDataCore(dataSource, dataAdapter.Items, 0);
			dataAdapter.PropertyChanged(UpdateType.Data);
		}
		public bool ShouldSerializeMappings() {
			return mappings.Count > 0;
		}
		public void ResetMappings() {
			mappings.Clear();
		}
		/// <summary>
		/// Both behaviors then share the same mapping objects, and the clear and refill raise
		/// collection events that rebuild data; DataSource is not copied.
		/// </summary>
		public void Assign(HierarchicalDataAdapterBehavior<TItem, TMapping> behavior) {
			mappings.Clear();
			mappings.AddRange(behavior.mappings);			
		}
	}
	public class TreeMapHierarchicalDataAdapterBehavior : HierarchicalDataAdapterBehavior<TreeMapItem, TreeMapHierarchicalDataMapping> {
		public TreeMapHierarchicalDataAdapterBehavior(IItemsHolder<TreeMapItem> dataAdapter)
			: base(dataAdapter) {
		}
		protected override HierarchicalDataController<TreeMapItem> CreateDataController() {
			return new TreeMapHierarchicalDataController();
		}
		protected override DataMappingCollection<TreeMapHierarchicalDataMapping> CreateMappings() {
			return new TreeMapDataMappingCollection();
		}
	}
	public class SunburstHierarchicalDataAdapterBehavior : HierarchicalDataAdapterBehavior<SunburstItem, SunburstHierarchicalDataMapping> {
		public SunburstHierarchicalDataAdapterBehavior(IItemsHolder<SunburstItem> dataAdapter)
			: base(dataAdapter) {
		}
		protected override HierarchicalDataController<SunburstItem> CreateDataController() {
			return new SunburstHierarchicalDataController();
		}
		protected override DataMappingCollection<SunburstHierarchicalDataMapping> CreateMappings() {
			return new SunburstDataMappingCollection();
		}
	}
}
