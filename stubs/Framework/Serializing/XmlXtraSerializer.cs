// Stand-in for the outside serialization framework (DevExpress.Utils.Serializing): the XML form of a property tree.
// A document is a root element named SerializerName (attributes version and, when given, application) holding
// plain values as attributes and keys (nested objects, collections, their "ItemN" elements) as child elements.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using DevExpress.Utils.Serializing.Helpers;

namespace DevExpress.Utils.Serializing {
	public class XmlXtraSerializer : XtraSerializer {
		const string typeSuffix = "_type";

		protected virtual string SerializerName { get { return "XtraSerializer"; } }
		protected virtual string Version { get { return "1.0"; } }
		protected virtual XmlWriterSettings CreateXmlWriterSettings() {
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = Encoding.UTF8;
			return settings;
		}
		protected virtual void WriteStartDocument(XmlWriter tw) {
			tw.WriteStartDocument();
		}
		protected virtual void WriteApplicationAttribute(string appName, XmlWriter tw) {
			if(!string.IsNullOrEmpty(appName))
				tw.WriteAttributeString("application", appName);
		}
		protected override void SerializeCore(Stream stream, IXtraPropertyCollection props, string appName) {
			using(XmlWriter tw = XmlWriter.Create(stream, CreateXmlWriterSettings())) {
				WriteStartDocument(tw);
				tw.WriteStartElement(SerializerName);
				tw.WriteAttributeString("version", Version);
				WriteApplicationAttribute(appName, tw);
				SerializeLevel(tw, props);
				tw.WriteEndElement();
				tw.WriteEndDocument();
			}
		}
		protected void SerializeLevel(XmlWriter tw, IXtraPropertyCollection props) {
			SerializeLevelCore(tw, props);
		}
		/// <summary>
		/// Non-null plain values that can be read back become attributes (a value of a property declared as object is preceded by
		/// "&lt;name&gt;_type" holding its type), then keys become child elements.
		/// </summary>
		protected virtual void SerializeLevelCore(XmlWriter tw, IXtraPropertyCollection props) {
			foreach(XtraPropertyInfo info in props) {
				if(info.IsKey || info.Value == null || !ObjectConverterImplementation.Default.CanConvertFromString(info.Value.GetType()))
					continue;
				if(info.PropertyType == typeof(object))
					tw.WriteAttributeString(info.Name + typeSuffix, info.Value.GetType().FullName);
				tw.WriteAttributeString(info.Name, XmlObjectToString(ObjectConverterImplementation.Default.ObjectToString(info.Value)));
			}
			foreach(XtraPropertyInfo info in props) {
				if(!info.IsKey)
					continue;
				tw.WriteStartElement(info.Name);
				SerializeLevel(tw, info.ChildProperties);
				tw.WriteEndElement();
			}
		}
		/// <summary>
		/// Numbers in the invariant culture (floating point in round-trip form); null gives an empty string.
		/// </summary>
		public static string XmlObjectToString(object val) {
			if(val is double)
				return ((double)val).ToString("R", CultureInfo.InvariantCulture);
			if(val is float)
				return ((float)val).ToString("R", CultureInfo.InvariantCulture);
			return Convert.ToString(val, CultureInfo.InvariantCulture) ?? string.Empty;
		}
		/// <summary>
		/// Refuses DTDs, keeps whitespace nodes and doesn't close the stream.
		/// </summary>
		protected XmlReader CreateReader(Stream stream) {
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Prohibit;
			return XmlReader.Create(stream, settings);
		}
		/// <summary>
		/// Gives the root element as the one key; attributes are XmlXtraPropertyInfo values, elements nested keys.
		/// </summary>
		protected override IXtraPropertyCollection DeserializeCore(Stream stream, string appName, IList objects) {
			XtraPropertyCollection props = new XtraPropertyCollection();
			using(XmlReader reader = CreateReader(stream))
				props.Add(ReadElement(XElement.Load(reader)));
			return props;
		}
		static XtraPropertyInfo ReadElement(XElement element) {
			XtraPropertyInfo info = new XmlXtraPropertyInfo(element.Name.LocalName, null, null, true);
			foreach(XAttribute attribute in element.Attributes()) {
				string name = attribute.Name.LocalName;
				if(name.EndsWith(typeSuffix))
					continue;
				XAttribute type = element.Attribute(name + typeSuffix);
				info.ChildProperties.Add(new XmlXtraPropertyInfo(name, type == null ? null : Type.GetType(type.Value, false), attribute.Value, false));
			}
			foreach(XElement child in element.Elements())
				info.ChildProperties.Add(ReadElement(child));
			return info;
		}
	}
}
