using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.TreeMap;
using DevExpress.TreeMap.Native;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraTreeMap;
using DevExpress.XtraTreeMap.Native;
namespace DevExpress.XtraTreeMap {
	public class SunburstFlatDataAdapter : SunburstDataAdapterBase, IFlatDataAdapter, IDataSourceProvider {
		FlatDataAdapterBehavior<SunburstItem> behavior;
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstFlatDataAdapterDataSource"),
#endif
		Category("Data"), DefaultValue(null)]
		[AttributeProvider(typeof(IListSource))]
		public object DataSource {
			get { return behavior.DataSource; }
			set { behavior.DataSource = value; }
		}
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstFlatDataAdapterDataMember"),
#endif
		Category("Data"), DefaultValue(""), XtraSerializableProperty()]
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		public string DataMember {
			get { return behavior.DataMember; }
			set { behavior.DataMember = value; }
		}
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstFlatDataAdapterValueDataMember"),
#endif
		Category("Data"), DefaultValue(""), XtraSerializableProperty()]
		[Editor("DevExpress.XtraTreeMap.Design.DataMemberEditor,DevExpress.XtraTreeMap.v18.2.Design", typeof(UITypeEditor))]
		[TypeConverter(typeof(TreeMapFlatDataAdapter.MapColumnNameConverter))]
		public string ValueDataMember {
			get { return behavior.ValueDataMember; }
			set { behavior.ValueDataMember = value; }
		}
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstFlatDataAdapterLabelDataMember"),
#endif
		Category("Data"), DefaultValue(""), XtraSerializableProperty()]
		[Editor("DevExpress.XtraTreeMap.Design.DataMemberEditor,DevExpress.XtraTreeMap.v18.2.Design", typeof(UITypeEditor))]
		[TypeConverter(typeof(TreeMapFlatDataAdapter.MapColumnNameConverter))]
		public string LabelDataMember {
			get { return behavior.LabelDataMember; }
			set { behavior.LabelDataMember = value; }
		}
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstFlatDataAdapterGroupDataMembers"),
#endif
		Editor("DevExpress.XtraTreeMap.Design.StringCollectionEditor,DevExpress.XtraTreeMap.v18.2.Design", typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
		public GroupDataMemberCollection GroupDataMembers { get { return behavior.GroupDataMembers; } }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), NonTestableProperty, XtraSerializableProperty(), DefaultValue("")]
		public string GroupDataMembersSerializable {
			get { return behavior.GroupDataMembersSerializable; }
			set { behavior.GroupDataMembersSerializable = value; }
		}
		public SunburstFlatDataAdapter() {
			this.behavior = new FlatDataAdapterBehavior<SunburstItem>(this, new GroupController(this));
		}
		#region IFlatDataAdapter implementation
		IList<IHierarchicalItem> IFlatDataAdapter.Items { get { return InnerItems; } }
		IHierarchicalItem IFlatDataAdapter.CreateItem(double value, object labelObject, object tag) {
			return new SunburstItem(value, labelObject, tag, null);
		}
		IHierarchicalItem IFlatDataAdapter.CreateGroupItem(int groupLevel, object labelObject, object tag) {
			object group = EditGroupLabel(groupLevel, labelObject);
			return new SunburstItem(0.0, group, tag, group);
		}
		void IFlatDataAdapter.UpdateData() {
			behavior.UpdateData();
		}
		IEnumerable<string> IFlatDataAdapter.Groups { get { return behavior.GroupDataMembers; } }
		#endregion
		protected override SunburstElement CreateObject() {
			return new SunburstFlatDataAdapter();
		}
		protected virtual object EditGroupLabel(int groupLevel, object labelObject) {
			return labelObject;
		}
		public override void Assign(SunburstElement obj) {
			base.Assign(obj);
			SunburstFlatDataAdapter flatObj = obj as SunburstFlatDataAdapter;
			if(flatObj != null) {
				behavior.Assign(flatObj.behavior);
			}
		}
	}
	public class SunburstHierarchicalDataAdapter : SunburstDataAdapterBase {
		SunburstHierarchicalDataAdapterBehavior behavior;
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstHierarchicalDataAdapterDataSource"),
#endif
		Category("Data"), DefaultValue(null)]
		[AttributeProvider(typeof(IListSource))]
		public object DataSource {
			get { return behavior.DataSource; }
			set { behavior.DataSource = value; }
		}
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstHierarchicalDataAdapterMappings"),
#endif
		Editor("DevExpress.XtraTreeMap.Design.SunburstMappingEditor,DevExpress.XtraTreeMap.v18.2.Design", typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
		public IList<SunburstHierarchicalDataMapping> Mappings { get { return behavior.Mappings; } }
		bool ShouldSerializeMappings() { return behavior.ShouldSerializeMappings(); }
		void ResetMappings() { behavior.ResetMappings(); }
		public SunburstHierarchicalDataAdapter() {
			this.behavior = new SunburstHierarchicalDataAdapterBehavior(this);
		}
		protected override SunburstElement CreateObject() {
			return new SunburstHierarchicalDataAdapter();
		}
		public override void Assign(SunburstElement obj) {
			base.Assign(obj);
			SunburstHierarchicalDataAdapter hierObj = obj as SunburstHierarchicalDataAdapter;
			if(hierObj != null) {
				behavior.Assign(hierObj.behavior);
			}
		}
	}
	public class SunburstItemStorage : SunburstDataAdapterBase, IXtraSupportDeserializeCollectionItem {
		[
#if !SL
	DevExpressXtraTreeMapLocalizedDescription("SunburstItemStorageItems"),
#endif
		Editor("DevExpress.XtraTreeMap.Design.SunburstItemCollectionEditor,DevExpress.XtraTreeMap.v18.2.Design", typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
		[TypeConverter(typeof(CollectionTypeConverter))]
		public SunburstItemCollection Items { get { return (SunburstItemCollection)InnerItems; } }
		object IXtraSupportDeserializeCollectionItem.CreateCollectionItem(string propertyName, XtraItemEventArgs e) {
			return XtraSerializingUtils.GetContentPropertyInstance(e, SerializationUtils.ExecutingAssembly, SerializationUtils.PublicNamespace);
		}
		void IXtraSupportDeserializeCollectionItem.SetIndexCollectionItem(string propertyName, XtraSetItemIndexEventArgs e) {
			Items.Add((SunburstItem)e.Item.Value);
		}
		protected override SunburstElement CreateObject() {
			return new SunburstItemStorage();
		}
	}
}
