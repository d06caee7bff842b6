// Stand-in for the data browsing framework's field list (DevExpress.Data.Browsing, .Design, DevExpress.XtraReports.Native.Data).
using System;
using System.Collections.Generic;

namespace DevExpress.Data.Browsing {
	public class DataContextOptions {
		public DataContextOptions(bool a, bool b) {
			throw new NotImplementedException("Part 002: layout JSON, the designer's HTTP handler, and a host example");
		}
	}
	public class DataContext {
	}
}
namespace DevExpress.Data.Browsing.Design {
	public class DataContextServiceBase {
		public DataContext CreateDataContext(DataContextOptions options) {
			throw new NotImplementedException("Part 002: layout JSON, the designer's HTTP handler, and a host example");
		}
	}
	public class PropertyItem {
		public string Name { get; set; }
		public string DisplayName { get; set; }
		public bool IsListType { get; set; }
		public bool IsComplex { get; set; }
		public object Specifics { get; set; }
	}
	public class GetPropertiesEventArgs : EventArgs {
		public IEnumerable<PropertyItem> Properties { get; set; }
	}
}
namespace DevExpress.XtraReports.Native.Data {
	using DevExpress.Data.Browsing;
	using DevExpress.Data.Browsing.Design;
	public class DataSortedPropertiesProvider : IDisposable {
		public DataSortedPropertiesProvider(DataContext dataContext, DataContextServiceBase service) {
		}
		public void GetListItemProperties(object dataSource, string dataMember, EventHandler<GetPropertiesEventArgs> callback) {
			throw new NotImplementedException("Part 002: layout JSON, the designer's HTTP handler, and a host example");
		}
		public void Dispose() {
		}
	}
}
