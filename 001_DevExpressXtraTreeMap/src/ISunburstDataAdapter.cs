/*
 * Supplies sunburst items and a change event, using the handler delegate declared beside the tree
 * map adapter contract.
 */
using System.Collections.Generic;
using DevExpress.TreeMap;
namespace DevExpress.XtraTreeMap {
	public interface ISunburstDataAdapter {
		IEnumerable<ISunburstItem> Items { get; }
		event DataAdapterChangedEventHandler DataAdapterChanged;
	}
}
