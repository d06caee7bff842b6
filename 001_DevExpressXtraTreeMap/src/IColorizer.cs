/*
 * Colorizer contracts for sunburst and tree map items: each returns a color for an item given its
 * group info. Each also raises ColorizerChanged, whose handlers receive ColorizerChangedEventArgs.
 */
using System.Drawing;
using DevExpress.TreeMap;
namespace DevExpress.XtraTreeMap {
	public delegate void ColorizerChangedEventHandler(object sender, ColorizerChangedEventArgs e);
	public interface ISunburstColorizer {
		Color GetItemColor(ISunburstItem item, SunburstItemGroupInfo group);
		event ColorizerChangedEventHandler ColorizerChanged;
	}
	public interface ITreeMapColorizer {
		Color GetItemColor(ITreeMapItem item, TreeMapItemGroupInfo group);
		event ColorizerChangedEventHandler ColorizerChanged;
	}
}
