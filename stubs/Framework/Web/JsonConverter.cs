// Stand-in for the web client UI's layout converter (DevExpress.XtraPrinting.Native.WebClientUIControl.JsonConverter).
using System;
using System.IO;

namespace DevExpress.XtraPrinting.Native.WebClientUIControl {
	public static class JsonConverter {
		public static string XmlToJson(Stream xmlStream, bool flag) {
			throw new NotImplementedException("Part 002: layout JSON, the designer's HTTP handler, and a host example");
		}
		public static byte[] JsonToXml(string json, bool flag) {
			throw new NotImplementedException("Part 002: layout JSON, the designer's HTTP handler, and a host example");
		}
	}
}
