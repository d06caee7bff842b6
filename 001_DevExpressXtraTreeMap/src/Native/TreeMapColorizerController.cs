/*
 * Holds the tree map's colorizer and asks it for each view item's colour from the item's group
 * position. The constructor builds a palette colorizer, using the skin's palette when a skin is
 * active, and installs it as the default. Replacing the colorizer moves the ColorizerChanged
 * subscription to the new one and raises an appearance change, as does any change the colorizer
 * reports. ColorizeItems passes the items and this controller to the shared
 * ColorizerControllerBehavior, or resets their colours when nothing can colour them.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.TreeMap;

namespace DevExpress.XtraTreeMap.Native {
	/// <summary>
	/// The tree map's twin of SunburstColorizerController: owns the colorizer (a TreeMapPaletteColorizer by default)
	/// and colors the view items through it.
	/// </summary>
	public class TreeMapColorizerController : TreeMapElement, IColorizerController {
		readonly ColorizerControllerBehavior behavior = new ColorizerControllerBehavior();
		readonly TreeMapPaletteColorizer defaultColorizer;
		ITreeMapColorizer colorizer;
		TreeMapColorizerBase ColorizerBase {
			get { return colorizer as TreeMapColorizerBase; }
		}
		IHierarchicalControlSkinProvider SkinProvider {
			get { return (IHierarchicalControlSkinProvider)Owner; }
		}
		public ITreeMapColorizer Colorizer {
			get { return colorizer; }
			set {
				// Assigning the same colorizer raises nothing. Otherwise the old one is unhooked
				// before SetColorizer hooks the new one, so only the current colorizer can trigger
				// updates.
				if(colorizer == value) return;
				if(colorizer != null)
					colorizer.ColorizerChanged -= OnColorizerChanged;
				SetColorizer(value);
				ProcessChanged(UpdateType.Appearance);
			}
		}
		public TreeMapColorizerController(HierarchicalElement innerControl) : base(innerControl) {
			this.defaultColorizer = CreateDefaultColorizer();
			SetColorizer(defaultColorizer);
		}
		Color IColorizerController.GetItemColor(IColorizerElement item, int groupLevel, int maxGroupLevel, int groupIndex, int index, int itemCount, double minValue, double maxValue) {
			return colorizer.GetItemColor((ITreeMapItem)item.Item, new TreeMapItemGroupInfo(groupLevel, maxGroupLevel, groupIndex, index, itemCount, minValue, maxValue));
		}
		void OnColorizerChanged(object sender, ColorizerChangedEventArgs e) {
			ProcessChanged(UpdateType.Appearance);
		}
		void SetColorizer(ITreeMapColorizer value) {
			this.colorizer = value;
			if(colorizer == null) return;
			// Only a TreeMapColorizerBase is re-owned by this controller; other ITreeMapColorizer
			// implementations are just subscribed. A null colorizer ends with no subscription at
			// all.
			if(ColorizerBase != null)
				ElementHelper.ChangeOwner(this, ColorizerBase);
			colorizer.ColorizerChanged += OnColorizerChanged;
		}
		TreeMapPaletteColorizer CreateDefaultColorizer() {
			TreeMapPaletteColorizer colorizer = new TreeMapPaletteColorizer();
			if(SkinProvider.IsSkinActive)
				colorizer.Palette = Palette.GetSkinPalette(SkinProvider);
			return colorizer;
		}
		protected internal override IHierarchicalControlSkinProvider GetSkinProvider() { return SkinProvider; }
		public void UpdateColorizer() {
			if(ColorizerBase != null)
				ColorizerBase.UpdateDefaults();
		}
		public void ColorizeItems(ICollection<IColorizerElement> items, int maxGroupLevel) {
			// A colorizer that is not a TreeMapColorizerBase always colours. A
			// TreeMapColorizerBase can decline through CanColorizeItems, and then the items'
			// colorizer colours are reset instead.
			if(items != null && colorizer != null && (ColorizerBase == null || ColorizerBase.CanColorizeItems))
				behavior.ColorizeItems(this, items, maxGroupLevel, 0, 0);
			else
				behavior.ResetItemsColorizerColor(items);
		}
		public bool ShouldSerializeColorizer() {
			// Serialized when another colorizer was set, or when the default one has a palette, as
			// it does after CreateDefaultColorizer finds an active skin.
			return (colorizer != defaultColorizer) || (defaultColorizer.Palette != null);
		}
		public void ResetColorizer() {
			Colorizer = defaultColorizer;
		}
	}
}
