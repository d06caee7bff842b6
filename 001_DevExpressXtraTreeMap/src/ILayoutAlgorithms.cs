/*
 * Contract for placing tree map items. TreeMapView calls Calculate once for each collection of
 * siblings, with the available width and height and a nesting level starting at 0.
 */
using System.Collections.Generic;
using DevExpress.TreeMap;
namespace DevExpress.XtraTreeMap {
	public delegate void LayoutAlgorithmChangedEventHandler(object sender, LayoutAlgorithmChangedEventArgs e);
	public interface ITreeMapLayoutAlgorithm {
		void Calculate(IEnumerable<ITreeMapItemLayout> items, double width, double height, int groupLevel);
		event LayoutAlgorithmChangedEventHandler LayoutAlgorithmChanged;
	}
}
