/*
 * Mapping collections that report a property change of any contained mapping as a Changed
 * collection event, so CollectionChanged listeners also see edits inside mappings. Items must
 * implement INotifyPropertyChanged, or the casts throw.
 */
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Serialization;

namespace DevExpress.XtraTreeMap.Native {
	public abstract class DataMappingCollection<T> : NotificationCollection<T> where T : HierarchicalDataMapping {
		protected override void OnInsertComplete(int index, T value) {
			((INotifyPropertyChanged)value).PropertyChanged += ValuePropertyChanged;
			base.OnInsertComplete(index, value);
		}
		void ValuePropertyChanged(object sender, PropertyChangedEventArgs e) {
			RaiseCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangedAction.Changed, (T)sender));
		}
		protected override void OnRemoveComplete(int index, T value) {
			((INotifyPropertyChanged)value).PropertyChanged -= ValuePropertyChanged;
			base.OnRemoveComplete(index, value);
		}
		/// <summary>
		/// Detaches from every item before the base clears, so cleared mappings stop raising
		/// collection events.
		/// </summary>
		protected override bool OnClear() {
			foreach (T item in this) {
				((INotifyPropertyChanged)item).PropertyChanged -= ValuePropertyChanged;
			}
			return base.OnClear();
		}
	}
	public class TreeMapDataMappingCollection : DataMappingCollection<TreeMapHierarchicalDataMapping> {
	}
	public class SunburstDataMappingCollection : DataMappingCollection<SunburstHierarchicalDataMapping> {
	}
}
