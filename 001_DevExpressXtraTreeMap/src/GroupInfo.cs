/*
 * Describes one group in a tree of groups: its value, a link to its parent, its source items and
 * child groups, plus the list of group values leading from the root down to it.
 */
using System.Collections.Generic;
using DevExpress.XtraTreeMap.Native;

namespace DevExpress.XtraTreeMap {
	public class GroupInfo {
		IInteractiveElement item;
		List<object> groupPath = new List<object>();
		object groupValue;
		GroupInfo parentGroup;
		List<object> sourceItems;
		List<GroupInfo> childGroups;
		internal IInteractiveElement Item { get { return item; } }
		internal List<object> GroupPath {
			get {
				// The path is built on first read and then cached; every group adds its own value,
				// even a null one, so the list is never empty afterwards.
				if(groupPath.Count == 0)
					FillGroupPath(this, groupPath);
				return groupPath;
			}
		}
		public IEnumerable<object> SourceItems { get { return sourceItems; } }
		public object GroupValue { get { return groupValue; } }
		public IEnumerable<GroupInfo> ChildGroups { get { return childGroups; } }
		internal GroupInfo(IInteractiveElement item, object groupValue, GroupInfo parentGroup) {
			this.item = item;
			this.groupValue = groupValue;
			this.parentGroup = parentGroup;
			sourceItems = new List<object>();
			childGroups = new List<GroupInfo>();
		}
		/// <summary>
		/// Each step inserts at the front, so ancestors come first: for root A, child B and
		/// grandchild C, reading C's path gives [C], then [B, C], then [A, B, C].
		/// </summary>
		void FillGroupPath(GroupInfo group, List<object> result) {
			result.Insert(0, group.GroupValue);
			if(group.parentGroup != null)
				FillGroupPath(group.parentGroup, result);
		}
	}
}
