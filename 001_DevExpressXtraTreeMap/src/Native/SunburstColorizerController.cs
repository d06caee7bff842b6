/*
 * Holds the colorizer used for sunburst items, starting with a palette colorizer created in the
 * constructor, and turns every ColorizerChanged of the current colorizer into an Appearance
 * update. ColorizeItems either passes the items to the shared colorizing behavior or resets their
 * colors when there is no colorizer or it cannot colorize. GetItemColor wraps the group parameters
 * in a SunburstItemGroupInfo for the colorizer.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.TreeMap;

namespace DevExpress.XtraTreeMap.Native {
	public class SunburstColorizerController : SunburstElement, IColorizerController {
		readonly ColorizerControllerBehavior behavior = new ColorizerControllerBehavior();
		readonly SunburstPaletteColorizer defaultColorizer;
		ISunburstColorizer colorizer;
		SunburstColorizerBase ColorizerBase {
			get { return colorizer as SunburstColorizerBase; }
		}
		IHierarchicalControlSkinProvider SkinProvider {
			// Casts Owner, which the constructor already reads through CreateDefaultColorizer, so
			// Owner must be set and implement IHierarchicalControlSkinProvider when the
			// constructor runs.
			get { return (IHierarchicalControlSkinProvider)Owner; }
		}
		public ISunburstColorizer Colorizer {
			get { return colorizer; }
			set {
				if (colorizer == value) return;
				if (colorizer != null)
					colorizer.ColorizerChanged -= OnColorizerChanged;
				SetColorizer(value);
				ProcessChanged(UpdateType.Appearance);
			}
		}
		public SunburstColorizerController(HierarchicalElement innerControl) : base(innerControl) {
			this.defaultColorizer = CreateDefaultColorizer();
			SetColorizer(defaultColorizer);
		}
		Color IColorizerController.GetItemColor(IColorizerElement item, int groupLevel, int maxGroupLevel, int groupIndex, int index, int itemCount, double minValue, double maxValue) {
			return colorizer.GetItemColor((ISunburstItem)item.Item, new SunburstItemGroupInfo(groupLevel, maxGroupLevel, groupIndex, index, itemCount, minValue, maxValue));
		}
		void OnColorizerChanged(object sender, ColorizerChangedEventArgs e) {
			ProcessChanged(UpdateType.Appearance);
		}
		/// <summary>
		/// Only SunburstColorizerBase colorizers are re-owned by this controller; any non-null
		/// colorizer is subscribed.
		/// </summary>
		void SetColorizer(ISunburstColorizer value) {
			this.colorizer = value;
			if (colorizer == null) return;
			if (ColorizerBase != null)
				ElementHelper.ChangeOwner(this, ColorizerBase);
			colorizer.ColorizerChanged += OnColorizerChanged;
		}
		SunburstPaletteColorizer CreateDefaultColorizer() {
			SunburstPaletteColorizer colorizer = new SunburstPaletteColorizer();
			if (SkinProvider.IsSkinActive)
				colorizer.Palette = Palette.GetSkinPalette(SkinProvider);
			return colorizer;
		}
		protected internal override IHierarchicalControlSkinProvider GetSkinProvider() { return SkinProvider; }
		public void UpdateColorizer() {
			if (ColorizerBase != null)
				ColorizerBase.UpdateDefaults();
		}
		/// <summary>
		/// Colorizers that are not SunburstColorizerBase are treated as able to colorize.
		/// </summary>
		public void ColorizeItems(ICollection<IColorizerElement> items, int maxGroupLevel) {
			if (items != null && colorizer != null && (ColorizerBase == null || ColorizerBase.CanColorizeItems))
				behavior.ColorizeItems(this, items, maxGroupLevel, 0, 0);
			else
				behavior.ResetItemsColorizerColor(items);
		}
		/// <summary>
		/// Also true when the default colorizer is still in use but has a palette, such as the skin
		/// palette set at construction.
		/// </summary>
		public bool ShouldSerializeColorizer() {
			return (colorizer != defaultColorizer) || (defaultColorizer.Palette != null);
		}
		/// <summary>
		/// The same default instance is restored, keeping any palette it holds.
		/// </summary>
		public void ResetColorizer() {
			Colorizer = defaultColorizer;
		}
	}
}
