/*
 * Saves and loads a hierarchical control's layout as XML through TreeMapXmlSerializer, passing the
 * control as the single object named "TreeMap" with an empty application name. IsValidXml gives a
 * quick check of a stream's opening before loading it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using DevExpress.Utils.Serializing;
using DevExpress.Utils;

namespace DevExpress.XtraTreeMap.Native {
	public static class XtraSerializingHelper {
		/// <summary>
		/// Each thread has its own copy of this flag.
		/// </summary>
		[ThreadStatic]
		public static bool XtraSerializing = false;
		static List<XtraObjectInfo> CreateSerializeInfo(InnerHierarchicalControlBase hierarchicalControl) {
			List<XtraObjectInfo> objectsInfo = new List<XtraObjectInfo>();
			objectsInfo.Add(new XtraObjectInfo("TreeMap", hierarchicalControl));
			return objectsInfo;
		}
		/// <summary>
		/// A malformed document surfaces as XmlException and is reported as false instead of
		/// thrown.
		/// </summary>
		static bool TryReadXml(XmlReader reader) {
			try {
				return reader.Read();
			}
			catch(XmlException) {
				return false;
			}
		}
		/// <summary>
		/// Skips only whitespace nodes, so a leading comment or processing instruction makes the
		/// checks below fail.
		/// </summary>
		static bool TryReadAndOmitWhitespace(XmlReader reader) {
			do {
				if(!TryReadXml(reader))
					return false;
			} while(reader.NodeType == XmlNodeType.Whitespace);
			return true;
		}
		public static void LoadLayoutFromStream(InnerHierarchicalControlBase hierarchicalControl, Stream stream) {
			List<XtraObjectInfo> objectsInfo = CreateSerializeInfo(hierarchicalControl);
			XtraSerializer serializer = new TreeMapXmlSerializer();
			serializer.DeserializeObjects(hierarchicalControl, objectsInfo.ToArray(), stream, "", null);
		}
		public static void SaveLayoutToStream(InnerHierarchicalControlBase hierarchicalControl, Stream stream) {
			List<XtraObjectInfo> objectsInfo = CreateSerializeInfo(hierarchicalControl);
			XtraSerializer serializer = new TreeMapXmlSerializer();
			serializer.SerializeObjects(hierarchicalControl, objectsInfo.ToArray(), stream, "", null);
		}
		/// <summary>
		/// Reads from the stream's current position and leaves it advanced. Any DTD makes the
		/// reader throw, which counts as invalid. Only the declaration and root element name are
		/// checked, not the rest of the document.
		/// </summary>
		public static bool IsValidXml(Stream stream) {
			XmlReader xtraReader = new XmlTextReader(stream) { DtdProcessing = DtdProcessing.Prohibit };
			if(!TryReadAndOmitWhitespace(xtraReader))
				return false;
			if(xtraReader.NodeType != XmlNodeType.XmlDeclaration)
				return false;
			if(!TryReadAndOmitWhitespace(xtraReader))
				return false;
			if(xtraReader.NodeType != XmlNodeType.Element || xtraReader.Name != TreeMapXmlSerializer.Name)
				return false;
			return true;
		}
	}
}
