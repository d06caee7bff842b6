/*
 * Writes and reads tree map settings as indented UTF-8 XML through the XtraSerializer framework.
 * On write, each level emits non-key properties as attributes and then key properties as child
 * elements. Values that are not primitive pass through one shared converter registry. On read, the
 * elements and attributes are rebuilt into a tree of property infos, which the base serializer
 * then applies. XtraSerializingHelper.IsValidXml expects exactly this shape: a declaration
 * followed by a root element named TreeMapXmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml;
using DevExpress.Utils.Serializing;
using System.IO;
using System.Collections;
using DevExpress.Utils.Serializing.Helpers;
using System.Xml.Xsl;

namespace DevExpress.XtraTreeMap.Native {
	#region SerializationUtils

	/// <summary>
	/// Exposes the executing assembly and a namespace prefix that includes its trailing dot.
	/// </summary>
	public static class SerializationUtils {
		public static Assembly ExecutingAssembly {
			get { return Assembly.GetExecutingAssembly(); }
		}
		public static string PublicNamespace {
			get { return "DevExpress.XtraTreeMap."; }
		}
	}

	#endregion

	/// <summary>
	/// Plain properties become attributes and nested objects become child elements. Images,
	/// palettes and types go through converters of its own.
	/// </summary>
	public class TreeMapXmlSerializer : XmlXtraSerializer {
		/// <summary>
		/// Property info created while reading, so values read back are converted with the same
		/// registry the writer uses.
		/// </summary>
		class TreeMapXmlPropertyInfo : XmlXtraPropertyInfo {
			public TreeMapXmlPropertyInfo(string name, Type propertyType, Object val, bool isKey)
				: base(name, propertyType, val, isKey) {
			}
			protected override ObjectConverterImplementation ObjectConverterImplementation {
				get { return TreeMapXmlSerializer.TreeMapObjectConverter; }
			}
		}
		static readonly ObjectConverterImplementation TreeMapObjectConverter = new ObjectConverterImplementation();

		const string collectionItemNamePrefix = "Item";
		public const string Name = "TreeMapXmlSerializer";

		/// <summary>
		/// The static constructor runs once before first use, so every instance shares these three
		/// converters.
		/// </summary>
		static TreeMapXmlSerializer() {
			TreeMapObjectConverter.RegisterConverter(ImageConverter.Instance);
			TreeMapObjectConverter.RegisterConverter(PaletteConverter.Instance);
			TreeMapObjectConverter.RegisterConverter(TypeNameConverter.Instance);
		}
		/// <summary>
		/// "Item3" matches, while "Items" and a bare "Item" do not, because the rest must parse as
		/// an int.
		/// </summary>
		static bool IsCollectionItem(string name) {
			int id;
			return name.StartsWith(collectionItemNamePrefix) && int.TryParse(name.Substring(collectionItemNamePrefix.Length), out id);
		}

		class ImageConverter : IOneTypeObjectConverter {
			public static readonly ImageConverter Instance = new ImageConverter();
			public virtual Type Type { get { return typeof(System.Drawing.Image); } }
			protected ImageConverter() { }
			public string ToString(object obj) { return null; }
			public object FromString(string str) { return null; }
		}
		/// <summary>
		/// A type (a hierarchical mapping's) is written by its assembly-qualified name; an unknown name reads as null.
		/// </summary>
		class TypeNameConverter : IOneTypeObjectConverter {
			public static readonly TypeNameConverter Instance = new TypeNameConverter();
			public Type Type { get { return typeof(Type); } }
			public string ToString(object obj) { return ((Type)obj).AssemblyQualifiedName; }
			public object FromString(string str) { return Type.GetType(str, false); }
		}
		/// <summary>
		/// Writes the palette's own string form, then, only for palettes that are not predefined,
		/// each color in HTML form with a comma before it.
		/// </summary>
		class PaletteConverter : IOneTypeObjectConverter {
			public static readonly PaletteConverter Instance = new PaletteConverter();
			private const char splitter = ',';
			public virtual Type Type {get { return typeof(Palette); }}
			protected PaletteConverter() { }
			public string ToString(object obj) {
				Palette palette = (Palette)obj;
				string str = palette.ToString();
				if (!palette.IsPredefined){
					foreach(System.Drawing.Color color in palette) {
						str += splitter + System.Drawing.ColorTranslator.ToHtml(color);
					}
				}
				return str;
			}
			/// <summary>
			/// The first token is looked up as a predefined palette, and if one is found, any
			/// colors after it are ignored. For example, "X,#FF0000", where X names no predefined
			/// palette, gives a new palette holding one color. Null or blank input gives an empty
			/// palette.
			/// </summary>
			public object FromString(string str) {
				if(!string.IsNullOrWhiteSpace(str)) {
					string[] strs = str.Split(splitter);
					if(strs.Length != 0) {
						Palette palette = Palettes.GetPalette(strs[0]);
						if(palette == null) {
							palette = new Palette();
							for(int i = 1; i < strs.Length; i++) {
								palette.Add(System.Drawing.ColorTranslator.FromHtml(strs[i]));
							}
						}
						return palette;
					}
				}
				return new Palette();
			}
		}

		protected override String SerializerName { get { return Name; } }
		/// <summary>
		/// With serializeVersion false, an empty version string is written.
		/// </summary>
		protected override string Version { get { return serializeVersion ? "18.2.4.0" : String.Empty; } }
		private bool serializeVersion = true;
		public TreeMapXmlSerializer() : this(true){}
		public TreeMapXmlSerializer(bool serializeVersion) {
			this.serializeVersion = serializeVersion;
		}
		/// <summary>
		/// Left empty so no application attribute is written.
		/// </summary>
		protected override void WriteApplicationAttribute(string appName, XmlWriter tw) {
		}
		protected override void WriteStartDocument(XmlWriter tw) {
			tw.WriteStartDocument();
		}
		/// <summary>
		/// Attributes must reach the XmlWriter before any child content of the element, so all
		/// attribute properties go out before the elements. A single-pass collection writes only
		/// its key properties.
		/// </summary>
		protected override void SerializeLevelCore(XmlWriter tw, IXtraPropertyCollection props) {
			if(!props.IsSinglePass) {
				foreach(XtraPropertyInfo info in props) {
					if(info.IsKey) continue;
					SerializeAttributeProperty(tw, info);
				}
			}
			foreach(XtraPropertyInfo info in props) {
				if(!info.IsKey) continue;
				SerializeContentProperty(tw, info);
			}
		}
		/// <summary>
		/// A null value writes no attribute at all. For properties declared as object, a
		/// "&lt;name&gt;_type" attribute is written immediately before the value; ReadInfo relies
		/// on that adjacency to pair them.
		/// </summary>
		void SerializeAttributeProperty(XmlWriter tw, XtraPropertyInfo p) {
			object val = p.Value;
			if(val != null) {
				Type type = val.GetType();
				if(!type.IsPrimitive) val = TreeMapObjectConverter.ObjectToString(val);
			}
			if(p.Value != null) {
				if(Object.Equals(p.PropertyType, typeof(object))) 
					tw.WriteAttributeString(p.Name + "_type", p.Value.GetType().FullName);
				tw.WriteAttributeString(p.Name, XmlXtraSerializer.XmlObjectToString(val));
			}
		}
		/// <summary>
		/// An element is written only when it has children or is a collection item, so an empty
		/// collection item still yields an element. '$' is removed because it is not a valid XML
		/// name character.
		/// </summary>
		void SerializeContentProperty(XmlWriter tw, XtraPropertyInfo p) {
			if(p.ChildProperties.Count > 0 || IsCollectionItem(p.Name)) {
				tw.WriteStartElement(p.Name.Replace("$", string.Empty));
				base.SerializeLevel(tw, p.ChildProperties);
				tw.WriteEndElement();
			}
		}
		/// <summary>
		/// appName and objects are not used. The result holds a single root info, and the root
		/// element's own attributes are skipped because skipZeroDepth is true.
		/// </summary>
		protected override DevExpress.Utils.Serializing.Helpers.IXtraPropertyCollection DeserializeCore(Stream stream, string appName, IList objects) {
			IXtraPropertyCollection properties = new XtraPropertyCollection();
 
			XmlReader tr = CreateReader(stream);
 
			XtraPropertyInfo info = ReadInfo(tr, true);
 
			properties.Add(info);
 
			return properties;
		}
 		/// <summary>
 		/// Each call first advances the reader one node. A start element becomes a key info whose
 		/// attributes become non-key children. Any other node, such as an end tag, text or
 		/// whitespace, returns null.
 		/// </summary>
 		static XtraPropertyInfo ReadInfo(XmlReader tr, bool skipZeroDepth) {
			tr.Read();
			if(tr.IsStartElement()) {
				XtraPropertyInfo info = new TreeMapXmlPropertyInfo(tr.Name, null, null, true);
				bool isEmptyElement = tr.IsEmptyElement;
				if(!skipZeroDepth || tr.Depth != 0) {
					while(tr.MoveToNextAttribute()) {
						Type type = null;
						// The value attribute follows its "_type" attribute, so the reader steps
						// to it and reads it with the resolved type. An unknown type name gives
						// null.
						if(tr.Name.EndsWith("_type")) {
							type = Type.GetType(tr.Value, false);
							tr.MoveToNextAttribute();
						}
						info.ChildProperties.Add(new TreeMapXmlPropertyInfo(tr.Name, type, tr.Value, false));
					}
				}
				// An empty element has no end tag to consume, so it returns at once.
				if(isEmptyElement) return info;
				// Recurses over child nodes and drops the nulls, stopping once the reader sits on
				// this element's end tag.
				do {
					XtraPropertyInfo child = ReadInfo(tr, skipZeroDepth);
					if(child != null) info.ChildProperties.Add(child);
				} while(tr.NodeType != XmlNodeType.EndElement);
				// Steps past the end tag so the parent continues with the next sibling.
				tr.Read();
				return info;
			}
			return null;
		}
 		/// <summary>
 		/// The XML declaration is kept because IsValidXml rejects a stream whose first node is not
 		/// a declaration. With CheckCharacters off, the writer does not reject characters outside
 		/// the XML character range.
 		/// </summary>
 		protected override XmlWriterSettings CreateXmlWriterSettings() {
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.CheckCharacters = false;
			settings.OmitXmlDeclaration = false;
			settings.Encoding = Encoding.UTF8;
			return settings;
		}
	}
}
