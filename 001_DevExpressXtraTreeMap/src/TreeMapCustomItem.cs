/*
 * Extends a tree map item with its own leaf and group styles, each created on first read. When
 * styles are applied, the item merges the incoming destination and source styles with whichever of
 * its own styles fits its current shape: the group style when it has children, the leaf style
 * otherwise.
 */
using DevExpress.TreeMap;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraTreeMap.Native;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace DevExpress.XtraTreeMap {
	public class TreeMapCustomItem : TreeMapItem, IStyleProvider, ITreeMapStyleOwner {
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter)),
		Category("Appearance"),
		DevExpressXtraTreeMapLocalizedDescription("TreeMapCustomItemLeafStyle"),
		DevExpress.Utils.Serializing.XtraSerializableProperty(
		DevExpress.Utils.Serializing.XtraSerializationVisibility.Content
		)]
		public TreeMapItemLeafStyle LeafStyle {
			get {
				if(leafStyle == null)
					leafStyle = ElementHelper.CreateStyle<TreeMapItemLeafStyle>(this);
				return leafStyle;
			}
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter)),
		Category("Appearance"),
		DevExpressXtraTreeMapLocalizedDescription("TreeMapCustomItemGroupStyle"),
		DevExpress.Utils.Serializing.XtraSerializableProperty(
		DevExpress.Utils.Serializing.XtraSerializationVisibility.Content
		)]
		public TreeMapItemGroupStyle GroupStyle {
			get {
				if(groupStyle == null)
					groupStyle = ElementHelper.CreateStyle<TreeMapItemGroupStyle>(this);
				return groupStyle;
			}
		}
		TreeMapItemLeafStyle leafStyle;
		TreeMapItemGroupStyle groupStyle;
		TreeMapItemLeafStyle IStyleProvider.LeafStyle { get { return LeafStyle; } }
		TreeMapItemGroupStyle IStyleProvider.GroupStyle { get { return GroupStyle; } }
		private TreeMapItemStyle ActualStyle {
			get {
				// Reading either style property creates that style, so this choice also creates
				// the chosen style if it did not exist.
				if(IsGroup)
					return GroupStyle;
				else
					return LeafStyle;
			}
		}
		/// <summary>
		/// Style changes are passed on to the owner only when the owner also implements
		/// ITreeMapStyleOwner; otherwise they stop here.
		/// </summary>
		void ITreeMapStyleOwner.OnStyleChanged() {
			ITreeMapStyleOwner styleOwner = Owner as ITreeMapStyleOwner;
			if(styleOwner != null) {
				styleOwner.OnStyleChanged();
			}
		}
		protected internal override void ApplyStyle(TreeMapItemStyle destination, TreeMapItemStyle source) {
			treeMapCustomItemStyleMerger.Merge(destination, source, ActualStyle);
		}
		TreeMapCustomItemStyleMerger treeMapCustomItemStyleMerger = new TreeMapCustomItemStyleMerger();
		/// <summary>
		/// Returning this type keeps clones as custom items rather than plain TreeMapItem objects.
		/// </summary>
		protected override TreeMapElement CreateObjectForClone() {
			return new TreeMapCustomItem();
		}
	}
}
