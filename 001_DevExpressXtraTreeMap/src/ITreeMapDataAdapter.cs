/*
 * Supplies tree map items and declares the DataAdapterChanged handler delegate that the sunburst
 * adapter contract also uses.
 */
using System.Collections.Generic;
using DevExpress.TreeMap;
namespace DevExpress.XtraTreeMap {
	public delegate void DataAdapterChangedEventHandler(object sender, DataAdapterChangedEventArgs e);
	public interface ITreeMapDataAdapter {
		IEnumerable<ITreeMapItem> Items { get; }
		event DataAdapterChangedEventHandler DataAdapterChanged;
	}
}
