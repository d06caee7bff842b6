// Stand-in for the outside serialization framework (DevExpress.Utils.Serializing): walks an object's
// [XtraSerializableProperty] properties by reflection into an XtraPropertyInfo tree and loads such a tree back.
// XmlXtraSerializer writes and reads the tree as XML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DevExpress.Utils.Serializing.Helpers;

namespace DevExpress.Utils.Serializing {
	public static class XtraSerializingUtils {
		/// <summary>
		/// Creates the type named by the item's TypeNameSerializable child in the given assembly and namespace
		/// (the namespace ends with a dot); null when the name is absent or unknown.
		/// </summary>
		public static object GetContentPropertyInstance(XtraItemEventArgs e, Assembly assembly, string publicNamespace) {
			foreach(XtraPropertyInfo info in e.Item.ChildProperties) {
				if(info.Name != "TypeNameSerializable" || info.Value == null)
					continue;
				Type type = assembly.GetType(publicNamespace + info.Value, false);
				return type == null ? null : Activator.CreateInstance(type, true);
			}
			return null;
		}
	}
	public abstract class XtraSerializer {
		const string itemPrefix = "Item";

		/// <summary>
		/// Writes each object (null instances are skipped) as a key under its name.
		/// </summary>
		public void SerializeObjects(object root, XtraObjectInfo[] objects, Stream stream, string appName, object options) {
			XtraPropertyCollection props = new XtraPropertyCollection();
			foreach(XtraObjectInfo info in objects) {
				if(info.Instance != null)
					props.Add(CreateKey(info.Name, info.Instance.GetType(), info.Instance));
			}
			SerializeCore(stream, props, appName);
		}
		/// <summary>
		/// Loads each object from the key of its name under the document's root.
		/// </summary>
		public void DeserializeObjects(object root, XtraObjectInfo[] objects, Stream stream, string appName, object options) {
			foreach(XtraPropertyInfo top in DeserializeCore(stream, appName, objects))
				foreach(XtraObjectInfo obj in objects) {
					XtraPropertyInfo info = obj.Instance == null ? null : FindKey(top.ChildProperties, obj.Name);
					if(info != null)
						DeserializeProperties(obj.Instance, info.ChildProperties);
				}
		}
		/// <summary>
		/// Writes the object's properties at the top level of the document.
		/// </summary>
		public void SerializeObject(object obj, Stream stream, string appName) {
			SerializeCore(stream, GetProperties(obj), appName);
		}
		/// <summary>
		/// Loads the object's properties from the top level of the document.
		/// </summary>
		public void DeserializeObject(object obj, Stream stream, string appName) {
			foreach(XtraPropertyInfo top in DeserializeCore(stream, appName, new XtraObjectInfo[] { new XtraObjectInfo("", obj) })) {
				if(top.IsKey) {
					DeserializeProperties(obj, top.ChildProperties);
					break;
				}
			}
		}
		protected abstract void SerializeCore(Stream stream, IXtraPropertyCollection props, string appName);
		protected abstract IXtraPropertyCollection DeserializeCore(Stream stream, string appName, IList objects);

		static XtraPropertyInfo FindKey(IEnumerable props, string name) {
			foreach(XtraPropertyInfo info in props) {
				if(info.IsKey && info.Name == name)
					return info;
			}
			return null;
		}
		static XtraSerializablePropertyAttribute GetAttribute(PropertyInfo p) {
			XtraSerializablePropertyAttribute attr = (XtraSerializablePropertyAttribute)Attribute.GetCustomAttribute(p, typeof(XtraSerializablePropertyAttribute), true);
			return attr == null || attr.Visibility == XtraSerializationVisibility.Hidden || p.GetIndexParameters().Length != 0 ? null : attr;
		}
		static bool ShouldSerialize(object obj, PropertyInfo p) {
			MethodInfo method = p.DeclaringType.GetMethod("ShouldSerialize" + p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return method == null || method.ReturnType != typeof(bool) || (bool)method.Invoke(obj, null);
		}
		static XtraPropertyInfo CreateKey(string name, Type type, object value) {
			XtraPropertyInfo key = new XtraPropertyInfo(name, type, value, true);
			foreach(XtraPropertyInfo info in GetProperties(value))
				key.ChildProperties.Add(info);
			return key;
		}
		static XtraPropertyCollection GetProperties(object obj) {
			XtraPropertyCollection props = new XtraPropertyCollection();
			foreach(PropertyInfo p in obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
				XtraSerializablePropertyAttribute attr = GetAttribute(p);
				if(attr == null || !p.CanRead || !ShouldSerialize(obj, p))
					continue;
				object value = p.GetValue(obj, null);
				if(attr.Visibility == XtraSerializationVisibility.Content) {
					if(value != null)
						props.Add(CreateKey(p.Name, p.PropertyType, value));
				}
				else if(attr.Visibility == XtraSerializationVisibility.Collection) {
					XtraPropertyInfo key = new XtraPropertyInfo(p.Name, p.PropertyType, value, true);
					int index = 0;
					foreach(object item in (IEnumerable)value ?? new object[0])
						key.ChildProperties.Add(CreateKey(itemPrefix + index++, item.GetType(), item));
					props.Add(key);
				}
				else
					props.Add(new XtraPropertyInfo(p.Name, p.PropertyType, value, false));
			}
			return props;
		}
		static PropertyInfo FindProperty(Type type, string name) {
			foreach(PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
				if(p.Name == name)
					return p;
			}
			return null;
		}
		static void DeserializeProperties(object obj, IXtraPropertyCollection props) {
			foreach(XtraPropertyInfo info in props) {
				PropertyInfo p = FindProperty(obj.GetType(), info.Name);
				XtraSerializablePropertyAttribute attr = p == null ? null : GetAttribute(p);
				if(attr == null)
					continue;
				if(attr.Visibility == XtraSerializationVisibility.Content)
					DeserializeContent(obj, p, info);
				else if(attr.Visibility == XtraSerializationVisibility.Collection)
					DeserializeCollection(obj, p, info);
				else if(p.GetSetMethod() != null) {
					info.Value = info.ValueToObject(p.PropertyType);
					p.SetValue(obj, info.Value, null);
				}
				IXtraSupportAfterDeserialize after = obj as IXtraSupportAfterDeserialize;
				if(after != null)
					after.AfterDeserialize(new XtraItemEventArgs(info));
			}
		}
		/// <summary>
		/// The owner may create the value (its Create gives null to keep the current one); a created value replaces the current one: it is handed over through AfterDeserialize, or set
		/// through the property's setter when the owner has no such callback.
		/// </summary>
		static void DeserializeContent(object obj, PropertyInfo p, XtraPropertyInfo info) {
			IXtraSupportCreateContentPropertyValue creator = obj as IXtraSupportCreateContentPropertyValue;
			object value = creator != null ? creator.Create(new XtraItemEventArgs(info)) : null;
			bool created = value != null;
			if(!created)
				value = p.GetValue(obj, null);
			if(value == null)
				return;
			DeserializeProperties(value, info.ChildProperties);
			info.Value = value;
			if(created && !(obj is IXtraSupportAfterDeserialize) && p.GetSetMethod() != null)
				p.SetValue(obj, value, null);
		}
		/// <summary>
		/// Empties the collection, then creates each element (through the owner, else as the type named by
		/// TypeNameSerializable in the owner's or the element type's namespace, else as the element type), loads it and adds it (through the owner, else to the collection).
		/// </summary>
		static void DeserializeCollection(object obj, PropertyInfo p, XtraPropertyInfo info) {
			object collection = p.GetValue(obj, null);
			if(collection == null)
				return;
			Type collectionType = typeof(IList);
			foreach(Type type in collection.GetType().GetInterfaces()) {
				if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ICollection<>))
					collectionType = type;
			}
			Type elementType = collectionType.IsGenericType ? collectionType.GetGenericArguments()[0] : collection.GetType().GetProperty("Item", new Type[] { typeof(int) }).PropertyType;
			collectionType.GetMethod("Clear").Invoke(collection, null);
			IXtraSupportDeserializeCollectionItem owner = obj as IXtraSupportDeserializeCollectionItem;
			foreach(XtraPropertyInfo itemInfo in info.ChildProperties) {
				XtraItemEventArgs e = new XtraItemEventArgs(itemInfo);
				object item = owner != null ? owner.CreateCollectionItem(p.Name, e) : null;
				if(item == null)
					item = XtraSerializingUtils.GetContentPropertyInstance(e, obj.GetType().Assembly, obj.GetType().Namespace + ".") ??
						XtraSerializingUtils.GetContentPropertyInstance(e, elementType.Assembly, elementType.Namespace + ".") ?? Activator.CreateInstance(elementType, true);
				DeserializeProperties(item, itemInfo.ChildProperties);
				itemInfo.Value = item;
				if(owner != null)
					owner.SetIndexCollectionItem(p.Name, new XtraSetItemIndexEventArgs(itemInfo));
				else
					collectionType.GetMethod("Add").Invoke(collection, new object[] { item });
			}
		}
	}
}
