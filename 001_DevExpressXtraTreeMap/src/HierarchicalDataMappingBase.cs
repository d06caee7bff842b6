/*
 * Holds the member names used to read a hierarchical data source: the item type, and the members
 * that give each item's value, label and children. Each setter stores the new value and raises
 * PropertyChanged with the property's name only when the value differs, so assigning the same
 * value twice notifies once. The tree map and sunburst subclasses add only a type converter, which
 * lets designer code serialization recreate them through their parameterless constructors.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using DevExpress.Utils.Serializing;
using System.Reflection;
using DevExpress.Utils;

namespace DevExpress.XtraTreeMap {
	[
	DesignerSerializer("DevExpress.XtraTreeMap.Design.TreeMapItemSerializer,DevExpress.XtraTreeMap.v18.2.Design", "System.ComponentModel.Design.Serialization.CodeDomSerializer,System.Design")
	]
	public class HierarchicalDataMapping : INotifyPropertyChanged {
		[
		DevExpressXtraTreeMapLocalizedDescription("HierarchicalDataMappingType"),
		Category("Data"),
		DefaultValue((string)null),
		XtraSerializableProperty
		]
		public Type Type {
			get { return type; }
			set {
				if(type != value) {
					type = value;
					NotifyPropertyChanged("Type");
				}
			}
		}
		[
		DevExpressXtraTreeMapLocalizedDescription("HierarchicalDataMappingValueDataMember"),
		Category("Data"),
		DefaultValue((string)null),
		XtraSerializableProperty
		]
		public string ValueDataMember {
			get { return valueDataMember; }
			set {
				// Strings compare by value here, so assigning an equal string built elsewhere
				// raises no event.
				if(valueDataMember != value) {
					valueDataMember = value;
					NotifyPropertyChanged("ValueDataMember");
				}
			}
		}
		[
		DevExpressXtraTreeMapLocalizedDescription("HierarchicalDataMappingLabelDataMember"),
		Category("Data"),
		DefaultValue((string)null),
		XtraSerializableProperty
		]
		public string LabelDataMember {
			get { return labelDataMember; }
			set {
				if(labelDataMember != value) {
					labelDataMember = value;
					NotifyPropertyChanged("LabelDataMember");
				}
			}
		}
		[
		DevExpressXtraTreeMapLocalizedDescription("HierarchicalDataMappingChildrenDataMember"),
		Category("Data"),
		DefaultValue((string)null),
		XtraSerializableProperty
		]
		public string ChildrenDataMember {
			get { return childrenDataMember; }
			set {
				if(childrenDataMember != value) {
					childrenDataMember = value;
					NotifyPropertyChanged("ChildrenDataMember");
				}
			}
		}
		Type type;
		string valueDataMember;
		string labelDataMember;
		string childrenDataMember;
		#region INotifyPropertyChanged Members
		/// <summary>
		/// Backing event for the explicitly implemented interface event; handlers can subscribe
		/// only through an INotifyPropertyChanged reference, because the class exposes no public
		/// event.
		/// </summary>
		event PropertyChangedEventHandler propertyChanged;
		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged {
			add { propertyChanged += value; }
			remove { propertyChanged -= value; }
		}
		/// <summary>
		/// Does nothing when no handler has subscribed, so changes made before any listener
		/// attaches are not reported.
		/// </summary>
		void NotifyPropertyChanged(string propertyName) {
			if(propertyChanged != null)
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
		/// <summary>
		/// Returns the runtime class name, so a subclass shows as TreeMapHierarchicalDataMapping or
		/// SunburstHierarchicalDataMapping rather than as its member values.
		/// </summary>
		public override string ToString() {
			return string.Format("{0}", GetType().Name);
		}
	}
	[TypeConverter(typeof(TreeMapHierarchicalDataMapping.TreeMapHierarchicalDataMappingConverter))]
	public class TreeMapHierarchicalDataMapping : HierarchicalDataMapping {
		internal class TreeMapHierarchicalDataMappingConverter : TypeConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
			}
			/// <summary>
			/// Any target other than InstanceDescriptor goes to the base converter. Otherwise it
			/// describes the parameterless constructor with no arguments and isComplete set to
			/// false, so the code serializer emits a constructor call and then serializes the
			/// properties separately.
			/// </summary>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
				if(destinationType != typeof(InstanceDescriptor))
					return base.ConvertTo(context, culture, value, destinationType);
				ConstructorInfo method = typeof(TreeMapHierarchicalDataMapping).GetConstructor(Type.EmptyTypes);
				return new InstanceDescriptor(method, null, false);
			}
		}
	}
	[TypeConverter(typeof(SunburstHierarchicalDataMapping.SunburstHierarchicalDataMappingConverter))]
	public class SunburstHierarchicalDataMapping : HierarchicalDataMapping {
		internal class SunburstHierarchicalDataMappingConverter : TypeConverter {
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
			}
			/// <summary>
			/// Same scheme as the tree map converter, pointing at this class's parameterless
			/// constructor.
			/// </summary>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
				if(destinationType != typeof(InstanceDescriptor))
					return base.ConvertTo(context, culture, value, destinationType);
				ConstructorInfo method = typeof(SunburstHierarchicalDataMapping).GetConstructor(Type.EmptyTypes);
				return new InstanceDescriptor(method, null, false);
			}
		}
	}
}
