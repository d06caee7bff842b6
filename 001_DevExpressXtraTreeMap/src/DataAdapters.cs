/*
 * Provides the data adapters of the tree map and the sunburst, which hold a chart's top-level
 * items and report any change to them. Each base class builds its item collection with a handler
 * that turns every collection change into a Data update, and makes itself the collection's owner
 * so that items added later get the adapter as their owner. A change fires DataAdapterChanged and
 * then travels up the owner chain. The flat adapter hands its binding properties to a
 * FlatDataAdapterBehavior, whose GroupController builds items from rows through the adapter's
 * CreateItem and CreateGroupItem. The hierarchical adapter hands its properties to a
 * TreeMapHierarchicalDataAdapterBehavior, and Assign copies both the items and that behavior's
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data.Helpers;
using DevExpress.TreeMap;
using DevExpress.Utils.Design;
using DevExpress.Utils.Serializing;
using DevExpress.XtraTreeMap.Native;

namespace DevExpress.XtraTreeMap {
	/// <summary>
	/// Owns the top-level items. Any change to the adapter or its items raises DataAdapterChanged. Assign copies
	/// clones of the other adapter's items.
	/// </summary>
	public abstract class TreeMapDataAdapterBase : TreeMapElement, ITreeMapDataAdapter, IItemsHolder<TreeMapItem> {
		/// <summary>
		/// Created once and never replaced; its changes reach this adapter through the handler set
		/// in the constructor.
		/// </summary>
		readonly TreeMapItemCollection items;
		protected TreeMapDataAdapterBase() {
			// The handler ignores the event arguments, so an add, a remove, a clear or a batched
			// change each becomes one Data update.
			items = ElementHelper.CreateItemsCollection<TreeMapItemCollection, TreeMapItem>((s, e) => ProcessChanged(UpdateType.Data));
			((IOwnedElement)items).Owner = this;
		}
		/// <summary>
		/// Lets subclasses reach the concrete collection; the flat adapter hands it out as
		/// IFlatDataAdapter.Items for the group controller to fill.
		/// </summary>
		protected HierarchicalItemCollectionBase<TreeMapItem> InnerItems { get { return items; } }
		/// <summary>
		/// Gives the runtime class's short name, for example TreeMapFlatDataAdapter for a flat
		/// adapter.
		/// </summary>
		[XtraSerializableProperty]
		public string TypeNameSerializable { get { return GetType().Name; } }
		public event DataAdapterChangedEventHandler DataAdapterChanged;
		IEnumerable<ITreeMapItem> ITreeMapDataAdapter.Items { get { return items; } }
		HierarchicalItemCollectionBase<TreeMapItem> IItemsHolder<TreeMapItem>.Items { get { return items; } }
		void IItemsHolder<TreeMapItem>.PropertyChanging() {
			ApplyPropertyChanging();
		}
		void IItemsHolder<TreeMapItem>.PropertyChanged(UpdateType updateType) {
			ProcessChanged(updateType);
		}
		/// <summary>
		/// The event is raised before the base call, so listeners see the change before owners and
		/// the container do; the arguments carry no data.
		/// </summary>
		internal override void RaiseChanged(UpdateType updateType) {
			if(DataAdapterChanged != null)
				DataAdapterChanged(this, new DataAdapterChangedEventArgs());
			base.RaiseChanged(updateType);
		}
		protected abstract TreeMapElement CreateObject();
		protected override TreeMapElement CreateObjectForClone() {
			return CreateObject();
		}
		/// <summary>
		/// Items are copied only when the source is also an adapter; they are replaced by clones,
		/// in one batch that raises a single change.
		/// </summary>
		protected override void AssignCore(HierarchicalElement obj) {
			base.AssignCore(obj);
			TreeMapDataAdapterBase adapter = obj as TreeMapDataAdapterBase;
			if(adapter != null)
				items.Assign(adapter.items);
		}
	}
	/// <summary>
	/// The sunburst's twin of TreeMapDataAdapterBase.
	/// </summary>
	public abstract class SunburstDataAdapterBase : SunburstElement, ISunburstDataAdapter, IItemsHolder<SunburstItem> {
		readonly SunburstItemCollection items;
		protected SunburstDataAdapterBase() {
			// Works like the tree map constructor: any change to the collection becomes a Data
			// update, and the adapter becomes the items' owner.
			items = ElementHelper.CreateItemsCollection<SunburstItemCollection, SunburstItem>((s, e) => ProcessChanged(UpdateType.Data));
			((IOwnedElement)items).Owner = this;
		}
		protected HierarchicalItemCollectionBase<SunburstItem> InnerItems { get { return items; } }
		[XtraSerializableProperty]
		public string TypeNameSerializable { get { return GetType().Name; } }
		public event DataAdapterChangedEventHandler DataAdapterChanged;
		IEnumerable<ISunburstItem> ISunburstDataAdapter.Items { get { return items; } }
		HierarchicalItemCollectionBase<SunburstItem> IItemsHolder<SunburstItem>.Items { get { return items; } }
		void IItemsHolder<SunburstItem>.PropertyChanging() {
			ApplyPropertyChanging();
		}
		void IItemsHolder<SunburstItem>.PropertyChanged(UpdateType updateType) {
			ProcessChanged(updateType);
		}
		/// <summary>
		/// Fires DataAdapterChanged first, then passes the change to owners and the container.
		/// </summary>
		internal override void RaiseChanged(UpdateType updateType) {
			if(DataAdapterChanged != null)
				DataAdapterChanged(this, new DataAdapterChangedEventArgs());
			base.RaiseChanged(updateType);
		}
		protected abstract SunburstElement CreateObject();
		protected override SunburstElement CreateObjectForClone() {
			return CreateObject();
		}
		/// <summary>
		/// Copies base state and, when the source is a sunburst adapter, replaces the items with
		/// clones of its items.
		/// </summary>
		protected override void AssignCore(HierarchicalElement obj) {
			base.AssignCore(obj);
			SunburstDataAdapterBase adapter = obj as SunburstDataAdapterBase;
			if(adapter != null)
				items.Assign(adapter.items);
		}
	}
	/// <summary>
	/// The tree map's twin of SunburstFlatDataAdapter.
	/// </summary>
	public class TreeMapFlatDataAdapter : TreeMapDataAdapterBase, IFlatDataAdapter, IDataSourceProvider {
		/// <summary>
		/// Offers the data source's field names for the member properties of a flat adapter.
		/// </summary>
		internal class MapColumnNameConverter : StringConverter {
			/// <summary>
			/// The list of names is offered only when the edited object exposes a data source and a
			/// member.
			/// </summary>
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
				return context != null && context.Instance is IDataSourceProvider;
			}
			/// <summary>
			/// Reads field names from ITypedList when the resolved list implements it, otherwise
			/// from the properties of the first row; a missing or empty list gives an empty
			/// collection.
			/// </summary>
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				List<string> names = new List<string>();
				IDataSourceProvider provider = context == null ? null : context.Instance as IDataSourceProvider;
				IList rows = provider == null ? null : MasterDetailHelper.GetDataSource(provider.DataSource, provider.DataMember);
				if(rows != null && rows.Count > 0) {
					PropertyDescriptorCollection properties = rows is ITypedList ? ((ITypedList)rows).GetItemProperties(null) : TypeDescriptor.GetProperties(rows[0]);
					foreach(PropertyDescriptor property in properties)
						names.Add(property.Name);
				}
				return new StandardValuesCollection(names);
			}
		}
		/// <summary>
		/// Holds the binding settings; every public binding property reads and writes through it.
		/// </summary>
		readonly FlatDataAdapterBehavior<TreeMapItem> behavior;
		[DefaultValue(null), AttributeProvider(typeof(IListSource))]
		public object DataSource {
			get { return behavior.DataSource; }
			set { behavior.DataSource = value; }
		}
		[DefaultValue(""), XtraSerializableProperty]
		public string DataMember {
			get { return behavior.DataMember; }
			set { behavior.DataMember = value; }
		}
		[DefaultValue(""), XtraSerializableProperty, TypeConverter(typeof(MapColumnNameConverter))]
		public string ValueDataMember {
			get { return behavior.ValueDataMember; }
			set { behavior.ValueDataMember = value; }
		}
		[DefaultValue(""), XtraSerializableProperty, TypeConverter(typeof(MapColumnNameConverter))]
		public string LabelDataMember {
			get { return behavior.LabelDataMember; }
			set { behavior.LabelDataMember = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GroupDataMemberCollection GroupDataMembers { get { return behavior.GroupDataMembers; } }
		/// <summary>
		/// Hidden from the designer and the property grid, but serialized in place of the
		/// GroupDataMembers collection, which is not serialized by the designer.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), NonTestableProperty, XtraSerializableProperty, DefaultValue("")]
		public string GroupDataMembersSerializable {
			get { return behavior.GroupDataMembersSerializable; }
			set { behavior.GroupDataMembersSerializable = value; }
		}
		public TreeMapFlatDataAdapter() {
			// The behavior and its GroupController both get this adapter, so the controller reads
			// the members and fills InnerItems through the IFlatDataAdapter members below.
			behavior = new FlatDataAdapterBehavior<TreeMapItem>(this, new GroupController(this));
		}
		IList<IHierarchicalItem> IFlatDataAdapter.Items { get { return InnerItems; } }
		/// <summary>
		/// Leaves get no group value; the tag is what the controller passes, the source row.
		/// </summary>
		IHierarchicalItem IFlatDataAdapter.CreateItem(double value, object labelObject, object tag) {
			return new TreeMapItem(value, labelObject, tag, null);
		}
		/// <summary>
		/// Group items start at value 0.0 and carry the edited label both as their label and as
		/// their group value.
		/// </summary>
		IHierarchicalItem IFlatDataAdapter.CreateGroupItem(int groupLevel, object labelObject, object tag) {
			object group = EditGroupLabel(groupLevel, labelObject);
			return new TreeMapItem(0.0, group, tag, group);
		}
		void IFlatDataAdapter.UpdateData() {
			behavior.UpdateData();
		}
		IEnumerable<string> IFlatDataAdapter.Groups { get { return behavior.GroupDataMembers; } }
		protected override TreeMapElement CreateObject() {
			return new TreeMapFlatDataAdapter();
		}
		/// <summary>
		/// Hook for subclasses to change a group's label per level; by default the label passes
		/// through unchanged.
		/// </summary>
		protected virtual object EditGroupLabel(int groupLevel, object labelObject) {
			return labelObject;
		}
		/// <summary>
		/// base.Assign copies the items; the binding settings are copied only when the source is
		/// also a flat adapter.
		/// </summary>
		public override void Assign(TreeMapElement obj) {
			base.Assign(obj);
			TreeMapFlatDataAdapter flatObj = obj as TreeMapFlatDataAdapter;
			if(flatObj != null)
				behavior.Assign(flatObj.behavior);
		}
	}
	/// <summary>
	/// The tree map's twin of SunburstHierarchicalDataAdapter.
	/// </summary>
	public class TreeMapHierarchicalDataAdapter : TreeMapDataAdapterBase {
		readonly TreeMapHierarchicalDataAdapterBehavior behavior;
		[DefaultValue(null), AttributeProvider(typeof(IListSource))]
		public object DataSource {
			get { return behavior.DataSource; }
			set { behavior.DataSource = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
		public IList<TreeMapHierarchicalDataMapping> Mappings { get { return behavior.Mappings; } }
		/// <summary>
		/// Found by name by the component model to decide whether Mappings is serialized and how it
		/// is reset.
		/// </summary>
		bool ShouldSerializeMappings() { return behavior.ShouldSerializeMappings(); }
		void ResetMappings() { behavior.ResetMappings(); }
		public TreeMapHierarchicalDataAdapter() {
			behavior = new TreeMapHierarchicalDataAdapterBehavior(this);
		}
		protected override TreeMapElement CreateObject() {
			return new TreeMapHierarchicalDataAdapter();
		}
		/// <summary>
		/// Mapping settings are copied only from another hierarchical tree map adapter.
		/// </summary>
		public override void Assign(TreeMapElement obj) {
			base.Assign(obj);
			TreeMapHierarchicalDataAdapter hierObj = obj as TreeMapHierarchicalDataAdapter;
			if(hierObj != null)
				behavior.Assign(hierObj.behavior);
		}
	}
}
