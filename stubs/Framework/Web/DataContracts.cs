// Stand-in for the web client UI's data contracts (DevExpress.XtraPrinting.Native.WebClientUIControl.DataContracts):
// the JSON answers of a designer's handler and the field list request; JSON names are the property names.
namespace DevExpress.XtraPrinting.Native.WebClientUIControl.DataContracts {
	public class JsonResultWrapper<T> {
		public bool Success { get; set; }
		public T Result { get; set; }
	}
	public class FieldListNode {
		public string Name { get; set; }
		public string DisplayName { get; set; }
		public bool IsList { get; set; }
		public string Specifics { get; set; }
	}
	public class FieldListRequest {
		public string Id { get; set; }
		public string DataMember { get; set; }
	}
}
