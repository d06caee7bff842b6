// Stand-in for the outside data-binding framework (DevExpress.Data, DevExpress.Data.Helpers): a list-source data
// controller that reads rows of an IList and their field values through TypeDescriptor, and the helper that turns
// a data source (IList, IListSource such as a DataTable, DataSet with a member, or any IEnumerable) into a list.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace DevExpress.Data {
	public class DataColumnInfo {
	}
	public class UnboundColumnInfoCollection : CollectionBase {
	}
	public interface IDataControllerData {
		UnboundColumnInfoCollection GetUnboundColumns();
		object GetUnboundData(int row, DataColumnInfo col, object value);
		void SetUnboundData(int row, DataColumnInfo col, object value);
	}
	public class ListSourceDataController : IDisposable {
		IList listSource;
		public IDataControllerData DataClient { get; set; }
		public IList ListSource {
			get { return listSource; }
			set {
				if(listSource == value)
					return;
				listSource = value;
				OnListSourceChanged();
			}
		}
		public int ListSourceRowCount { get { return listSource == null ? 0 : listSource.Count; } }
		public object GetRow(int controllerRow) {
			return listSource[controllerRow];
		}
		/// <summary>
		/// The named field of the row (a column of a DataRowView, a property of an object); null for an empty name
		/// or a field the row lacks.
		/// </summary>
		public object GetRowValue(int controllerRow, string fieldName) {
			if(string.IsNullOrEmpty(fieldName))
				return null;
			object row = GetRow(controllerRow);
			if(row == null)
				return null;
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(row)[fieldName];
			return descriptor == null ? null : descriptor.GetValue(row);
		}
		protected virtual void OnListSourceChanged() {
		}
		public void Dispose() {
			listSource = null;
			DataClient = null;
		}
	}
}
namespace DevExpress.Data.Helpers {
	public static class MasterDetailHelper {
		/// <summary>
		/// The list of rows that dataSource (narrowed by dataMember when given) holds, or null when it holds none.
		/// </summary>
		public static IList GetDataSource(object dataSource, string dataMember) {
			object source = dataSource;
			if(!string.IsNullOrEmpty(dataMember) && source != null) {
				DataSet dataSet = source as DataSet;
				if(dataSet != null)
					source = dataSet.Tables.Contains(dataMember) ? dataSet.Tables[dataMember] : null;
				else {
					PropertyDescriptor descriptor = TypeDescriptor.GetProperties(source)[dataMember];
					source = descriptor == null ? null : descriptor.GetValue(source);
				}
			}
			IListSource listSource = source as IListSource;
			if(listSource != null)
				return listSource.GetList();
			if(source is IList)
				return (IList)source;
			if(!(source is IEnumerable) || source is string)
				return null;
			ArrayList list = new ArrayList();
			foreach(object item in (IEnumerable)source)
				list.Add(item);
			return list;
		}
	}
}
