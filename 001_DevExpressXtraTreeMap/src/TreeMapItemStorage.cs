/*
 * Stores tree map items declared in code or in the designer, exposing the base adapter's inner
 * item list as a TreeMapItemCollection. During Xtra deserialization, each item is created from its
 * serialized content and then appended to Items.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraTreeMap.Native;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;

namespace DevExpress.XtraTreeMap {
	public class TreeMapItemStorage : TreeMapDataAdapterBase, IXtraSupportDeserializeCollectionItem {
		[
		DevExpressXtraTreeMapLocalizedDescription("TreeMapItemStorageItems"),
		TypeConverter(typeof(CollectionTypeConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor("DevExpress.XtraTreeMap.Design.TreeMapItemCollectionEditor,DevExpress.XtraTreeMap.v18.2.Design", typeof(UITypeEditor)),
		XtraSerializableProperty(XtraSerializationVisibility.Collection, true)
		]
		public TreeMapItemCollection Items {
			get { return (TreeMapItemCollection)InnerItems; }
		}
		#region IXtraSupportDeserializeCollectionItem
		object IXtraSupportDeserializeCollectionItem.CreateCollectionItem(string propertyName, XtraItemEventArgs e) {
			return XtraSerializingUtils.GetContentPropertyInstance(e, SerializationUtils.ExecutingAssembly, SerializationUtils.PublicNamespace);
		}
		void IXtraSupportDeserializeCollectionItem.SetIndexCollectionItem(string propertyName, XtraSetItemIndexEventArgs e) {
			// Items are appended in the order this callback runs; a value that is not a
			// TreeMapItem makes the cast throw.
			Items.Add((TreeMapItem)e.Item.Value);
		}
		#endregion
		/// <summary>
		/// Returns a new, empty storage of this type.
		/// </summary>
		protected override TreeMapElement CreateObject() {
			return new TreeMapItemStorage();
		}
	}
}
