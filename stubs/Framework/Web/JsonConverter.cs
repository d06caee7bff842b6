// Stand-in for the web client UI's layout converter (DevExpress.XtraPrinting.Native.WebClientUIControl.JsonConverter):
// turns an XML layout into JSON and back without loss for elements, attributes and text. An element is a JSON
// object: its attributes are "@name" string members, its text is "#text", each child is a member under its name
// (children sharing a name form an array). With withRoot the document is an object holding the root under its
// name; without it, the root's own object (read back as an element named "root").
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace DevExpress.XtraPrinting.Native.WebClientUIControl {
	public static class JsonConverter {
		const string attributePrefix = "@", textKey = "#text";
		public static string XmlToJson(Stream xmlStream, bool withRoot) {
			if(xmlStream.CanSeek)
				xmlStream.Position = 0;
			XElement root = XDocument.Load(xmlStream).Root;
			StringBuilder builder = new StringBuilder();
			if(withRoot) {
				builder.Append('{');
				WriteString(builder, root.Name.LocalName);
				builder.Append(':');
			}
			WriteElement(builder, root);
			if(withRoot)
				builder.Append('}');
			return builder.ToString();
		}
		public static byte[] JsonToXml(string json, bool withRoot) {
			byte[] bytes = Encoding.UTF8.GetBytes(json);
			XElement root;
			using(XmlDictionaryReader reader = JsonReaderWriterFactory.CreateJsonReader(bytes, XmlDictionaryReaderQuotas.Max)) {
				XElement document = XElement.Load(reader);
				XElement top = withRoot ? document.Elements().First() : document;
				root = ReadElement(withRoot ? GetKey(top) : "root", top);
			}
			using(MemoryStream stream = new MemoryStream()) {
				using(XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
					new XDocument(root).Save(writer);
				return stream.ToArray();
			}
		}
		static void WriteElement(StringBuilder builder, XElement element) {
			builder.Append('{');
			foreach(XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration)) {
				WriteKey(builder, attributePrefix + attribute.Name.LocalName);
				WriteString(builder, attribute.Value);
			}
			foreach(IGrouping<string, XElement> children in element.Elements().GroupBy(e => e.Name.LocalName)) {
				WriteKey(builder, children.Key);
				if(children.Count() > 1)
					builder.Append('[');
				foreach(XElement child in children) {
					if(builder[builder.Length - 1] == '}')
						builder.Append(',');
					WriteElement(builder, child);
				}
				if(children.Count() > 1)
					builder.Append(']');
			}
			string text = string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value));
			if(text.Length > 0) {
				WriteKey(builder, textKey);
				WriteString(builder, text);
			}
			builder.Append('}');
		}
		static void WriteKey(StringBuilder builder, string key) {
			if(builder[builder.Length - 1] != '{')
				builder.Append(',');
			WriteString(builder, key);
			builder.Append(':');
		}
		static void WriteString(StringBuilder builder, string value) {
			builder.Append('"');
			foreach(char c in value) {
				if(c == '"' || c == '\\')
					builder.Append('\\').Append(c);
				else if(c < ' ')
					builder.AppendFormat("\\u{0:x4}", (int)c);
				else
					builder.Append(c);
			}
			builder.Append('"');
		}
		static string GetKey(XElement member) {
			XAttribute item = member.Attribute("item");
			return item != null ? item.Value : member.Name.LocalName;
		}
		static XElement ReadElement(string name, XElement value) {
			XElement element = new XElement(name);
			foreach(XElement member in value.Elements()) {
				string key = GetKey(member);
				if(key.StartsWith(attributePrefix))
					element.SetAttributeValue(key.Substring(attributePrefix.Length), member.Value);
				else if(key == textKey)
					element.Add(new XText(member.Value));
				else if((string)member.Attribute("type") == "array")
					element.Add(member.Elements().Select(item => ReadElement(key, item)));
				else
					element.Add(ReadElement(key, member));
			}
			return element;
		}
	}
}
