// Stand-in for the outside serialization framework (DevExpress.Utils.Serializing): the attributes that mark
// serializable properties, the event arguments and the callbacks an object implements to take part in loading.
using System;
using DevExpress.Utils.Serializing.Helpers;

namespace DevExpress.Utils.Serializing {
	public enum XtraSerializationVisibility {
		Hidden,
		Visible,
		Content,
		Collection,
	}
	/// <summary>
	/// Visible: a plain value. Content: an object whose own marked properties nest under its name. Collection: a list
	/// whose elements nest as "Item0", "Item1"... On load an owner that implements IXtraSupportCreateContentPropertyValue
	/// is asked for the value of each Content property, whether or not useCreateItem is given.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class XtraSerializablePropertyAttribute : Attribute {
		public XtraSerializablePropertyAttribute() : this(XtraSerializationVisibility.Visible) { }
		public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility) : this(visibility, false) { }
		public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, bool useCreateItem) {
			Visibility = visibility;
		}
		public XtraSerializationVisibility Visibility { get; private set; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public class SerializationContextAttribute : Attribute {
		public SerializationContextAttribute(Type contextType) { }
	}
	public class XtraItemEventArgs : EventArgs {
		public XtraItemEventArgs(XtraPropertyInfo item) {
			Item = item;
		}
		public XtraPropertyInfo Item { get; private set; }
	}
	public class XtraSetItemIndexEventArgs : XtraItemEventArgs {
		public XtraSetItemIndexEventArgs(XtraPropertyInfo item) : base(item) { }
	}
	/// <summary>
	/// Creates the value of a Content property marked with useCreateItem; null keeps the property's current value.
	/// </summary>
	public interface IXtraSupportCreateContentPropertyValue {
		object Create(XtraItemEventArgs e);
	}
	/// <summary>
	/// Called after each property is loaded; e.Item.Value holds the loaded value (a created Content value included).
	/// </summary>
	public interface IXtraSupportAfterDeserialize {
		void AfterDeserialize(XtraItemEventArgs e);
	}
	/// <summary>
	/// Creates the elements of the owner's Collection properties and adds them (e.Item.Value) once they are loaded.
	/// </summary>
	public interface IXtraSupportDeserializeCollectionItem {
		object CreateCollectionItem(string propertyName, XtraItemEventArgs e);
		void SetIndexCollectionItem(string propertyName, XtraSetItemIndexEventArgs e);
	}
	public class XtraObjectInfo {
		public XtraObjectInfo(string name, object instance) {
			Name = name;
			Instance = instance;
		}
		public string Name { get; private set; }
		public object Instance { get; private set; }
	}
}
