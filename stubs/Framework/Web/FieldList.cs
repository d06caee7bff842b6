// Stand-in for the data browsing framework's field list (DevExpress.Data.Browsing, DevExpress.Data.Browsing.Design,
// DevExpress.XtraReports.Native.Data): lists, sorted by name, the properties of a data source's list items (a
// DataTable's columns, a List<T>'s properties), following a dotted data member into nested lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Data.Browsing {
	public class DataContextOptions {
		public DataContextOptions(bool useDisplayNames, bool listsOnly) {
		}
	}
	/// <summary>
	/// Empty in this stub; the framework's DataContext does the property browsing that this stub's
	/// provider does itself from the data source.
	/// </summary>
	public class DataContext {
	}
}
namespace DevExpress.Data.Browsing.Design {
	public enum PropertySpecifics { String, Integer, Float, Date, Bool, List, Complex }
	public class DataContextServiceBase {
		public DataContext CreateDataContext(DataContextOptions options) {
			return new DataContext();
		}
	}
	public class PropertyItem {
		public PropertyItem(PropertyDescriptor property) {
			Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
			Name = property.Name;
			DisplayName = property.DisplayName;
			IsListType = type != typeof(string) && (typeof(IEnumerable).IsAssignableFrom(type) || typeof(IListSource).IsAssignableFrom(type));
			IsComplex = !IsListType && type.IsClass && type != typeof(string);
			Specifics = IsListType ? PropertySpecifics.List : IsComplex ? PropertySpecifics.Complex : GetSpecifics(type);
		}
		static PropertySpecifics GetSpecifics(Type type) {
			switch(Type.GetTypeCode(type)) {
				case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
					return PropertySpecifics.Integer;
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return PropertySpecifics.Float;
				case TypeCode.DateTime:
					return PropertySpecifics.Date;
				case TypeCode.Boolean:
					return PropertySpecifics.Bool;
				default:
					return PropertySpecifics.String;
			}
		}
		public string Name { get; private set; }
		public string DisplayName { get; private set; }
		public bool IsListType { get; private set; }
		public bool IsComplex { get; private set; }
		public PropertySpecifics Specifics { get; private set; }
	}
	public class GetPropertiesEventArgs : EventArgs {
		public GetPropertiesEventArgs(IEnumerable<PropertyItem> properties) {
			Properties = properties;
		}
		public IEnumerable<PropertyItem> Properties { get; private set; }
	}
}
namespace DevExpress.XtraReports.Native.Data {
	using DevExpress.Data.Browsing;
	using DevExpress.Data.Browsing.Design;
	public class DataSortedPropertiesProvider : IDisposable {
		/// <summary>
		/// Both arguments are ignored in this stub; properties come straight from the data source
		/// through ITypedList or reflection rather than through the data context as in the
		/// framework.
		/// </summary>
		public DataSortedPropertiesProvider(DataContext dataContext, DataContextServiceBase service) {
		}
		public void GetListItemProperties(object dataSource, string dataMember, EventHandler<GetPropertiesEventArgs> callback) {
			IEnumerable<PropertyItem> items = GetProperties(dataSource, dataMember).Cast<PropertyDescriptor>()
				.Select(p => new PropertyItem(p))
				.OrderBy(p => p.Name, StringComparer.Ordinal).ToList();
			callback(this, new GetPropertiesEventArgs(items));
		}
		static PropertyDescriptorCollection GetProperties(object dataSource, string dataMember) {
			object list = dataSource is IListSource ? ((IListSource)dataSource).GetList() : dataSource;
			ITypedList typedList = list as ITypedList;
			List<PropertyDescriptor> accessors = new List<PropertyDescriptor>();
			PropertyDescriptorCollection properties = typedList != null ? typedList.GetItemProperties(null) : TypeDescriptor.GetProperties(GetItemType(list.GetType()));
			foreach(string name in (dataMember ?? string.Empty).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries)) {
				PropertyDescriptor property = properties.Find(name, true);
				if(property == null)
					return PropertyDescriptorCollection.Empty;
				accessors.Add(property);
				properties = typedList != null ? typedList.GetItemProperties(accessors.ToArray()) : TypeDescriptor.GetProperties(GetItemType(property.PropertyType));
			}
			return properties;
		}
		static Type GetItemType(Type type) {
			if(type.IsArray)
				return type.GetElementType();
			Type enumerable = type.GetInterfaces().Concat(new[] { type }).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
			return enumerable != null && type != typeof(string) ? enumerable.GetGenericArguments()[0] : type;
		}
		public void Dispose() {
		}
	}
}
