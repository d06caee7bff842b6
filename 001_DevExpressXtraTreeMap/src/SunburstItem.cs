/*
 * Defines a sunburst chart node that can be built in code or in the designer. Its tag, label,
 * value, group value and children are kept in a HierarchicalItemBehavior created in the
 * constructor, and the public properties read and write through it. Change notifications from the
 * children collection reach ProcessChanged as data updates. The item's style is created on first
 * use, and ApplyStyle merges it with chart-level styles.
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

namespace DevExpress.XtraTreeMap {
	public class SunburstItem : SunburstElement, ISunburstItem, ISupportPropertyChanged, IGroupValueProvider {
		SunburstItemStyle style;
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
		DevExpressXtraTreeMapLocalizedDescription("SunburstItemTag"),
		TypeConverter(typeof(StringConverter)),
		DefaultValue((string)null),
		XtraSerializableProperty
		]
		public object Tag {
			get { return behavior.Tag; }
			set { behavior.Tag = value; }
		}
		[
		DevExpressXtraTreeMapLocalizedDescription("SunburstItemLabel"),
		XtraSerializableProperty,
		DefaultValue("")
		]
		public string Label {
			// The internal constructor can store a label that is not a string; null reads as an
			// empty string and anything else reads as its ToString text.
			get { return behavior.Label == null ? string.Empty : behavior.Label.ToString(); }
			set { behavior.Label = value; }
		}
		[
		DevExpressXtraTreeMapLocalizedDescription("SunburstItemValue"),
		XtraSerializableProperty,
		DefaultValue(0.0)
		]
		public double Value {
			get { return behavior.Value; }
			set { behavior.Value = value; }
		}
		[
		DevExpressXtraTreeMapLocalizedDescription("SunburstItemChildren"),
		TypeConverter(typeof(CollectionTypeConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor("DevExpress.XtraTreeMap.Design.SunburstItemCollectionEditor,DevExpress.XtraTreeMap.v18.2.Design", typeof(UITypeEditor)),
		XtraSerializableProperty(XtraSerializationVisibility.Collection, true)
		]
		public SunburstItemCollection Children {
			get { return (SunburstItemCollection)behavior.Children; }
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter)),
		Category("Appearance"),
		DevExpressXtraTreeMapLocalizedDescription("SunburstItemStyle"),
		XtraSerializableProperty(
		XtraSerializationVisibility.Content
		)
		]
		public SunburstItemStyle Style {
			get {
				// Created lazily, so an item whose Style is never read keeps style null and
				// ApplyStyle takes its two-argument merge path.
				if(style == null)
					style = ElementHelper.CreateStyle<SunburstItemStyle>(this);
				return style;
			}
		}
		public bool IsGroup {
			// An item counts as a group as soon as it has at least one child; its stored value
			// plays no part.
			get { return behavior.Children.Count > 0; }
		}
		/// <summary>
		/// Every public constructor chains here. The children collection is built with a callback,
		/// so each change it reports calls ProcessChanged with UpdateType.Data on this item.
		/// </summary>
		internal SunburstItem(double value, object label, object tag, object groupValue) {
			behavior = new HierarchicalItemBehavior(
				this,
				ElementHelper.CreateItemsCollection<SunburstItemCollection, SunburstItem>(
					((s, e) => ProcessChanged(UpdateType.Data))
				),
				value,
				label,
				tag,
				groupValue
			);
		}
		public SunburstItem(double value, string label) : this(value, label, null, null) {
		}
		public SunburstItem() : this(0, string.Empty, null, null) {
		}
		#region ISupportPropertyChanged Members
		void ISupportPropertyChanged.PropertyChanged(UpdateType updateType) {
			ProcessChanged(updateType);
		}
		void ISupportPropertyChanged.PropertyChanging() {
			ApplyPropertyChanging();
		}
		#endregion
		#region ISunburstItem Members
		/// <summary>
		/// Layout interfaces get CalcTotalValue from the behavior, not the stored Value that the
		/// public property returns.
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
		protected override SunburstElement CreateObjectForClone() {
			return new SunburstItem();
		}
		/// <summary>
		/// The children collection receives the new owner before the base class handles the change,
		/// so the whole subtree follows the item to its new owner.
		/// </summary>
		protected override void OnOwnerChanged(HierarchicalElement oldOwner, HierarchicalElement newOwner) {
			((IOwnedElement)Children).Owner = newOwner;
			base.OnOwnerChanged(oldOwner, newOwner);
		}
		internal void ApplyStyle(SunburstItemStyle defaultStyle, SunburstItemStyle sunburstStyle) {
			// With its own style, the item passes the defaults, the chart's sunburst style and its
			// own style to the merger; without one, only the first two are passed.
			if(style != null) {
				merger.Merge(defaultStyle, sunburstStyle, style);
				return;
			}
			merger.Merge(defaultStyle, sunburstStyle);
		}
		TreeMapCustomItemStyleMerger merger = new TreeMapCustomItemStyleMerger();
		internal class SunburstTypeConverter : TypeConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				return destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) || base.CanConvertTo(context, destinationType);
			}
			/// <summary>
			/// The constructor is looked up on every call but used only when the target is
			/// InstanceDescriptor; other targets go to the base converter.
			/// </summary>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
				ConstructorInfo constructor = typeof(SunburstItem).GetConstructor(Type.EmptyTypes);
				if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, null, false);
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}
