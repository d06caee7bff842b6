/*
 * Defines a tree map node that can be built in code, loaded from serialized data or created by the
 * designer. Its tag, label, value, group value and children are kept in a HierarchicalItemBehavior
 * made in the constructor, and the public properties pass through to it. Change notifications from
 * the children collection arrive as data updates through ProcessChanged. ApplyStyle merges styles,
 * and TreeMapCustomItem overrides it to add its own per-item styles.
 */
using DevExpress.TreeMap;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Serializing;
using DevExpress.XtraTreeMap.Native;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Reflection;
using System.Collections;

namespace DevExpress.XtraTreeMap {
	[
	TypeConverter(typeof(TreeMapItem.TreeMapItemTypeConverter)),
	DesignerSerializer("DevExpress.XtraTreeMap.Design.TreeMapItemSerializer,DevExpress.XtraTreeMap.v18.2.Design", "System.ComponentModel.Design.Serialization.CodeDomSerializer,System.Design")
	]
	public class TreeMapItem : TreeMapElement, ITreeMapItem, ISupportPropertyChanged, IGroupValueProvider {
		HierarchicalItemBehavior behavior;
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NonTestableProperty,
		XtraSerializableProperty
		]
		public string TypeNameSerializable { get { return behavior.TypeNameSerializable; } }
		[
		DevExpressXtraTreeMapLocalizedDescription("TreeMapItemTag"),
		TypeConverter(typeof(StringConverter)),
		DefaultValue((string)null),
		XtraSerializableProperty
		]
		public object Tag {
			get { return behavior.Tag; }
			set { behavior.Tag = value; }
		}
		[
		DevExpressXtraTreeMapLocalizedDescription("TreeMapItemLabel"),
		XtraSerializableProperty,
		DefaultValue("")
		]
		public string Label {
			// A null label reads as an empty string; a non-string label given to the internal
			// constructor reads as its ToString text.
			get { return behavior.Label == null ? string.Empty : behavior.Label.ToString(); }
			set { behavior.Label = value; }
		}
		[
		DevExpressXtraTreeMapLocalizedDescription("TreeMapItemValue"),
		XtraSerializableProperty,
		DefaultValue(0.0)
		]
		public double Value {
			get { return behavior.Value; }
			set { behavior.Value = value; }
		}
		[
		DevExpressXtraTreeMapLocalizedDescription("TreeMapItemChildren"),
		TypeConverter(typeof(CollectionTypeConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor("DevExpress.XtraTreeMap.Design.TreeMapItemCollectionEditor,DevExpress.XtraTreeMap.v18.2.Design", typeof(UITypeEditor)),
		XtraSerializableProperty(XtraSerializationVisibility.Collection, true)
		]
		public TreeMapItemCollection Children {
			get { return (TreeMapItemCollection)behavior.Children; }
		}
		/// <summary>
		/// Group status depends only on having at least one child.
		/// </summary>
		public bool IsGroup { get { return behavior.Children.Count > 0; } }
		/// <summary>
		/// The children collection gets a callback, so each change it reports becomes a
		/// ProcessChanged with UpdateType.Data on this item. The public constructors pass null for
		/// both tag and group value.
		/// </summary>
		internal TreeMapItem(double value, object label, object tag, object groupValue) {
			behavior = new HierarchicalItemBehavior(
				this,
				ElementHelper.CreateItemsCollection<TreeMapItemCollection, TreeMapItem>(
					((s, e) => ProcessChanged(UpdateType.Data))
				),
				value,
				label,
				tag,
				groupValue
			);
		}
		public TreeMapItem(double value, string label) : this(value, label, null, null) {
		}
		public TreeMapItem() : this(0, string.Empty, null, null) {
		}
		#region ISupportPropertyChanged Members
		void ISupportPropertyChanged.PropertyChanged(UpdateType updateType) {
			ProcessChanged(updateType);
		}
		void ISupportPropertyChanged.PropertyChanging() {
			ApplyPropertyChanging();
		}
		#endregion
		#region ITreeMapItem Members
		/// <summary>
		/// Layout code gets CalcTotalValue from the behavior, not the stored Value that the public
		/// property returns.
		/// </summary>
		double IHierarchicalItem.Value {
			get { return behavior.CalcTotalValue(); }
		}
		object IHierarchicalItem.Label {
			get { return behavior.Label; }
		}
		IList<IHierarchicalItem> IHierarchicalItem.Children {
			get { return Children; }
		}
		object IGroupValueProvider.GroupValue {
			get { return behavior.GroupValue; }
		}
		#endregion
		protected override TreeMapElement CreateObjectForClone() {
			return new TreeMapItem();
		}
		protected override void OnOwnerChanged(HierarchicalElement oldOwner, HierarchicalElement newOwner) {
			((IOwnedElement)Children).Owner = newOwner;
			base.OnOwnerChanged(oldOwner, newOwner);
		}
		/// <summary>
		/// Virtual so that TreeMapCustomItem can add its own leaf or group style as a third input
		/// to the merge.
		/// </summary>
		protected internal virtual void ApplyStyle(TreeMapItemStyle destination, TreeMapItemStyle source) {
			treeMapItemStyleMerger.Merge(destination, source);
		}
		TreeMapItemStyleMerger treeMapItemStyleMerger = new TreeMapItemStyleMerger();
		internal class TreeMapItemTypeConverter : TypeConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				return destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) || base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
				// The constructor is chosen by runtime type, so designer code recreates a
				// TreeMapCustomItem as that type; any other value gets TreeMapItem's parameterless
				// constructor. No arguments are passed and isComplete is false, so properties are
				// serialized separately.
				ConstructorInfo constructor = value is TreeMapCustomItem ? typeof(TreeMapCustomItem).GetConstructor(Type.EmptyTypes) : typeof(TreeMapItem).GetConstructor(Type.EmptyTypes);
				if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, null, false);
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}
