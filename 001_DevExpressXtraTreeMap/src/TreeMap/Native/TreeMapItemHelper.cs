/*
 * An item counts as a group only when it has a child.
 */
namespace DevExpress.TreeMap.Native {
	public static class TreeMapItemHelper {
		public static bool IsGroupItem(IHierarchicalItem item) {
			return item.Children != null && item.Children.Count > 0;
		}
	}
}
