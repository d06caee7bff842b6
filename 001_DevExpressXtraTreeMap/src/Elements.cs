/*
 * Defines the event argument types the control raises, a description attribute, the base model
 * classes for tree map and sunburst elements, and their item collections. Both element bases send
 * cloning to their own CreateObjectForClone and copy item state in AssignCore, so Clone on an item
 * gives a deep copy with cloned children.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeMap.Native;

namespace DevExpress.XtraTreeMap {
	/// <summary>
	/// Passes the key straight through as the description text.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class DevExpressXtraTreeMapLocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute {
		public DevExpressXtraTreeMapLocalizedDescriptionAttribute(string key) : base(key) {
		}
	}
	/// <summary>
	/// The three argument classes carry no data; handlers learn only that something changed.
	/// </summary>
	public class DataAdapterChangedEventArgs : EventArgs {
	}
	public class ColorizerChangedEventArgs : EventArgs {
	}
	public class LayoutAlgorithmChangedEventArgs : EventArgs {
	}
	/// <summary>
	/// An element of the tree map's model. Assign copies another element's state (for items: value, label, tag and
	/// clones of the children); CreateObjectForClone gives the empty object that Clone assigns.
	/// </summary>
	public abstract class TreeMapElement : HierarchicalElement {
		protected TreeMapElement() {
		}
		protected TreeMapElement(HierarchicalElement owner) : base(owner) {
		}
		public virtual void Assign(TreeMapElement obj) {
			AssignCore(obj);
		}
		/// <summary>
		/// Falls back to HierarchicalElement, which throws NotSupportedException, so each cloneable
		/// subclass must override this.
		/// </summary>
		protected virtual TreeMapElement CreateObjectForClone() {
			return (TreeMapElement)base.CreateObjectForCloneCore();
		}
		protected override HierarchicalElement CreateObjectForCloneCore() {
			return CreateObjectForClone();
		}
		/// <summary>
		/// Copies value, label and tag, then replaces the children with clones of the source's
		/// children; custom items also copy both styles.
		/// </summary>
		protected override void AssignCore(HierarchicalElement obj) {
			base.AssignCore(obj);
			TreeMapItem item = this as TreeMapItem;
			TreeMapItem source = obj as TreeMapItem;
			if(item != null && source != null) {
				item.Value = source.Value;
				item.Label = source.Label;
				item.Tag = source.Tag;
				item.Children.Assign(source.Children);
			}
			TreeMapCustomItem custom = this as TreeMapCustomItem, customSource = obj as TreeMapCustomItem;
			if(custom != null && customSource != null) {
				custom.LeafStyle.Assign(customSource.LeafStyle);
				custom.GroupStyle.Assign(customSource.GroupStyle);
			}
		}
	}
	/// <summary>
	/// The sunburst's twin of TreeMapElement.
	/// </summary>
	public abstract class SunburstElement : HierarchicalElement {
		protected SunburstElement() {
		}
		protected SunburstElement(HierarchicalElement owner) : base(owner) {
		}
		public virtual void Assign(SunburstElement obj) {
			AssignCore(obj);
		}
		protected virtual SunburstElement CreateObjectForClone() {
			return (SunburstElement)base.CreateObjectForCloneCore();
		}
		protected override HierarchicalElement CreateObjectForCloneCore() {
			return CreateObjectForClone();
		}
		/// <summary>
		/// Unlike the tree map version, items also copy their Style, and there is no custom item
		/// case.
		/// </summary>
		protected override void AssignCore(HierarchicalElement obj) {
			base.AssignCore(obj);
			SunburstItem item = this as SunburstItem;
			SunburstItem source = obj as SunburstItem;
			if(item != null && source != null) {
				item.Value = source.Value;
				item.Label = source.Label;
				item.Tag = source.Tag;
				item.Children.Assign(source.Children);
				item.Style.Assign(source.Style);
			}
		}
	}
	/// <summary>
	/// Adds only the item type to the shared collection base.
	/// </summary>
	public class TreeMapItemCollection : HierarchicalItemCollectionBase<TreeMapItem>, IEnumerable<TreeMapItem> {
	}
	public class SunburstItemCollection : HierarchicalItemCollectionBase<SunburstItem>, IEnumerable<SunburstItem> {
	}
}
