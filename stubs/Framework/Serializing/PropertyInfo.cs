// Stand-in for the outside serialization framework (DevExpress.Utils.Serializing.Helpers): the tree of property values
// a serializer writes and reads, and the conversion of values to and from strings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.Utils.Serializing.Helpers {
	/// <summary>
	/// One property: a plain value, or (IsKey) a nested object or collection whose parts are ChildProperties.
	/// </summary>
	public class XtraPropertyInfo {
		public XtraPropertyInfo(string name, Type propertyType, object val, bool isKey) {
			Name = name;
			PropertyType = propertyType;
			IsKey = isKey;
			Value = val;
			ChildProperties = new XtraPropertyCollection();
		}
		public string Name { get; private set; }
		public object Value { get; set; }
		public Type PropertyType { get; private set; }
		public bool IsKey { get; private set; }
		public IXtraPropertyCollection ChildProperties { get; private set; }
		/// <summary>
		/// The value as the given type: PropertyType when the given one is object; a string goes through the converter.
		/// </summary>
		public virtual object ValueToObject(Type type) {
			return ValueToObject(type, ObjectConverterImplementation.Default);
		}
		protected object ValueToObject(Type type, ObjectConverterImplementation converter) {
			if(type == typeof(object) && PropertyType != null)
				type = PropertyType;
			if(Value == null || type.IsInstanceOfType(Value) || !(Value is string))
				return Value;
			return converter.StringToObject((string)Value, type);
		}
	}
	/// <summary>
	/// A property read from XML: its value is the attribute's text, turned into objects by ObjectConverterImplementation.
	/// </summary>
	public class XmlXtraPropertyInfo : XtraPropertyInfo {
		public XmlXtraPropertyInfo(string name, Type propertyType, object val, bool isKey)
			: base(name, propertyType, val, isKey) {
		}
		protected virtual ObjectConverterImplementation ObjectConverterImplementation {
			get { return ObjectConverterImplementation.Default; }
		}
		public override object ValueToObject(Type type) {
			return ValueToObject(type, ObjectConverterImplementation);
		}
	}
	public interface IXtraPropertyCollection : IEnumerable {
		bool IsSinglePass { get; }
		int Count { get; }
		void Add(XtraPropertyInfo info);
	}
	public class XtraPropertyCollection : List<XtraPropertyInfo>, IXtraPropertyCollection {
		public bool IsSinglePass { get { return false; } }
	}
	public interface IOneTypeObjectConverter {
		Type Type { get; }
		string ToString(object obj);
		object FromString(string str);
	}
	/// <summary>
	/// Values of a registered converter's type (or a type derived from it) go through that converter, others through
	/// the type's TypeConverter in the invariant culture.
	/// </summary>
	public class ObjectConverterImplementation {
		internal static readonly ObjectConverterImplementation Default = new ObjectConverterImplementation();
		readonly List<IOneTypeObjectConverter> converters = new List<IOneTypeObjectConverter>();
		public void RegisterConverter(IOneTypeObjectConverter converter) {
			converters.Insert(0, converter);
		}
		IOneTypeObjectConverter FindConverter(Type type) {
			return converters.Find(c => c.Type.IsAssignableFrom(type));
		}
		internal bool CanConvertFromString(Type type) {
			return FindConverter(type) != null || type == typeof(string) || TypeDescriptor.GetConverter(type).CanConvertFrom(typeof(string));
		}
		public string ObjectToString(object obj) {
			if(obj == null || obj is string)
				return (string)obj;
			IOneTypeObjectConverter converter = FindConverter(obj.GetType());
			if(converter != null)
				return converter.ToString(obj);
			return TypeDescriptor.GetConverter(obj).ConvertToString(null, CultureInfo.InvariantCulture, obj);
		}
		public object StringToObject(string str, Type type) {
			IOneTypeObjectConverter converter = FindConverter(type);
			if(converter != null)
				return converter.FromString(str);
			if(type == typeof(string))
				return str;
			return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, str);
		}
	}
}
