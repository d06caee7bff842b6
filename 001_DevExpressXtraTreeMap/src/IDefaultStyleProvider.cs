/*
 * Supplies the default leaf and group styles that TreeMapView starts from before applying each
 * item's own style.
 */
using DevExpress.Skins;
using DevExpress.TreeMap;
using DevExpress.Utils;
namespace DevExpress.XtraTreeMap {
	public interface IDefaultStyleProvider {
		TreeMapItemLeafStyle DefaultLeafStyle { get; }
		TreeMapItemGroupStyle DefaultGroupStyle { get; }
	}
}
