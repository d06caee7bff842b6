/*
 * Computes the color of each tree item for a colorizer: the base class decides whether an item is
 * colored at all, and subclasses derive the color from a palette, a two-color gradient, a palette
 * color blended by value within its group, or value ranges. Settable properties share one
 * sequence: return if unchanged, call PropertyChanging on the owning colorizer, store the value,
 * then raise ColorizerChanged. Palette-based behaviors fall back to a skin-dependent default
 * palette when none is set, and UpdateDefaults refreshes it. Assign copies another behavior's
 * settings, and the ShouldSerialize and Reset pairs report and restore non-default values.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.TreeMap;
using DevExpress.TreeMap.Native;

namespace DevExpress.XtraTreeMap.Native {
	public abstract class ColorizerBehavior {
		ISupportPropertyChanged colorizer;
		/// <summary>
		/// When false, group items get Color.Empty from GetItemColor and never reach
		/// GetItemColorCore.
		/// </summary>
		bool needColorizeGroup;
		protected ISupportPropertyChanged Colorizer {
			get { return colorizer; }
		}
		public string TypeNameSerializable {
			get { return colorizer.GetType().Name; }
		}
		public abstract bool CanColorizeItems { get; }
		public event ColorizerChangedEventHandler ColorizerChanged;
		public ColorizerBehavior(ISupportPropertyChanged colorizer, bool needColorizeGroup) {
			this.colorizer = colorizer;
			this.needColorizeGroup = needColorizeGroup;
		}
		bool NeedColorizeItem(IHierarchicalItem item) {
			return needColorizeGroup || !TreeMapItemHelper.IsGroupItem(item);
		}
		protected void RaiseColorizerChanged() {
			if (ColorizerChanged != null)
				ColorizerChanged(this, new ColorizerChangedEventArgs());
		}
		/// <summary>
		/// Leaf items always go to GetItemColorCore; group items go there only when
		/// needColorizeGroup is true.
		/// </summary>
		public Color GetItemColor(IHierarchicalItem item, IItemGroupInfo group) {
			return NeedColorizeItem(item) ? GetItemColorCore(item, group) : Color.Empty;
		}
		protected abstract Color GetItemColorCore(IHierarchicalItem item, IItemGroupInfo group);
		public virtual void UpdateDefaults() {
		}
	}

	public abstract class PaletteColorizerBehaviorBase : ColorizerBehavior {
		/// <summary>
		/// Stays null until SetDefaultPalette runs, so with no explicit palette ActualPalette and
		/// CanColorizeItems depend on UpdateDefaults or SetDefaultPalette having been called first.
		/// </summary>
		Palette defaultPalette;
		Palette palette;
		public Palette ActualPalette {
			get { return palette ?? defaultPalette; }
		}
		public override bool CanColorizeItems {
			get { return !ActualPalette.IsEmpty; }
		}
		public Palette Palette {
			get { return palette; }
			// The old palette is unsubscribed before replacement so its later edits no longer
			// raise ColorizerChanged, and the new one is subscribed so editing its colors does;
			// setting null makes ActualPalette fall back to the default palette.
			set {
				if (palette == value) return;
				UnregisterPalette(palette);
				Colorizer.PropertyChanging();
				palette = value;
				RegisterPalette(palette);
				RaiseColorizerChanged();
			}
		}
		public PaletteColorizerBehaviorBase(ISupportPropertyChanged colorizer, bool needColorizeGroup) : base(colorizer, needColorizeGroup) {
		}
		void RegisterPalette(Palette palette) {
			if (palette != null)
				palette.CollectionChanged += OnPaletteChanged;
		}
		void UnregisterPalette(Palette palette) {
			if (palette != null)
				palette.CollectionChanged -= OnPaletteChanged;
		}
		void OnPaletteChanged(object sender, DevExpress.Utils.CollectionChangedEventArgs<Color> e) {
			RaiseColorizerChanged();
		}
		/// <summary>
		/// Requires the colorizer to be a HierarchicalElement. The built-in default is used when
		/// there is no skin provider, no active skin or an empty skin name; otherwise the palette
		/// comes from the skin.
		/// </summary>
		public void SetDefaultPalette() {
			HierarchicalElement tree = (HierarchicalElement)Colorizer;
			IHierarchicalControlSkinProvider skinProvider = tree.GetSkinProvider();
			if (skinProvider == null || !skinProvider.IsSkinActive || string.IsNullOrEmpty(skinProvider.SkinName))
				defaultPalette = TreeMapItemStyleProvider.DefaultPalette;
			else
				defaultPalette = Palette.GetSkinPalette(skinProvider);
		}
		/// <summary>
		/// Only the default palette is recomputed; an explicit palette marked as from a skin stays
		/// set and still wins in ActualPalette.
		/// </summary>
		public override void UpdateDefaults() {
			if (palette == null || palette.IsFromSkin)
				SetDefaultPalette();
		}
		/// <summary>
		/// Goes through the Palette setter, so subscriptions move and ColorizerChanged is raised;
		/// both behaviors then refer to the same palette object.
		/// </summary>
		public virtual void Assign(PaletteColorizerBehaviorBase behavior) {
			Palette = behavior.Palette;
		}
		public bool ShouldSerializePalette() {
			return (palette != null) && palette.ShouldSerialize();
		}
		public virtual bool ShouldSerialize() {
			return ShouldSerializePalette();
		}
		public bool XtraShouldSerialize(string propertyName) {
			return ShouldSerializePalette();
		}
		public void ResetPalette() {
			Palette = null;
		}
	}

	/// <summary>
	/// Shared instance with no colorizer: it reports that it can colorize, yet every item, leaf or
	/// group, gets Color.Empty.
	/// </summary>
	public class DefaultColorizerBehavior : ColorizerBehavior {
		static DefaultColorizerBehavior instance = new DefaultColorizerBehavior();
		public static DefaultColorizerBehavior Instance {
			get { return instance; }
		}
		public override bool CanColorizeItems {
			get { return true; }
		}
		public DefaultColorizerBehavior() : base(null, false) {
		}
		protected override Color GetItemColorCore(IHierarchicalItem item, IItemGroupInfo group) {
			return Color.Empty;
		}
	}
	public class GradientColorizerBehavior : ColorizerBehavior {
		Color startColor;
		Color endColor;
		public override bool CanColorizeItems {
			get { return !startColor.IsEmpty || !endColor.IsEmpty; }
		}
		public Color StartColor {
			get { return startColor; }
			set {
				if (startColor == value) return;
				Colorizer.PropertyChanging();
				startColor = value;
				RaiseColorizerChanged();
			}
		}
		public Color EndColor {
			get { return endColor; }
			set {
				if (endColor == value) return;
				Colorizer.PropertyChanging();
				endColor = value;
				RaiseColorizerChanged();
			}
		}
		/// <summary>
		/// Alpha is the item's distance below the group maximum as a fraction of the range: with
		/// min 10, max 30 and value 15, alpha = (30 - 15) / 20 = 0.75; the maximum gives 0 and the
		/// minimum 1. Values outside the range give Color.Empty, and a zero-width range gives
		/// StartColor for every item.
		/// </summary>
		protected override Color GetItemColorCore(IHierarchicalItem item, IItemGroupInfo group) {
			double diff = group.MaxValue - group.MinValue;
			if(diff > 0 && item.Value >= group.MinValue && item.Value <= group.MaxValue) {
				double alpha = (group.MaxValue - item.Value) / diff;
				return ColorizerCalculator.MixColors(StartColor, EndColor, alpha);
			}
			if(diff == 0) return StartColor;
			return Color.Empty;
		}
		public GradientColorizerBehavior(ISupportPropertyChanged colorizer, bool needColorizeGroup)
			: base(colorizer, needColorizeGroup) {
		}
		/// <summary>
		/// Copies the fields directly, so neither PropertyChanging nor ColorizerChanged fires.
		/// </summary>
		public void Assign(GradientColorizerBehavior behavior) {
			startColor = behavior.startColor;
			endColor = behavior.endColor;
		}
		public bool ShouldSerializeStartColor() {
			return startColor != Color.Empty;
		}
		public bool ShouldSerializeEndColor() {
			return endColor != Color.Empty;
		}
		public void ResetStartColor() {
			StartColor = Color.Empty;
		}
		public void ResetEndColor() {
			EndColor = Color.Empty;
		}
	}
	/// <summary>
	/// Blends GradientColor with the palette color at the item's group index, by where the item's
	/// value sits in the group's range.
	/// </summary>
	public class GroupGradientColorizerBehavior : PaletteColorizerBehavior {
		/// <summary>
		/// Min starts at 0.5 and Max comes from the constructor unclamped, while values set through
		/// either property are clamped by CoerceMinMax, e.g. 1.3 becomes 1.0 and -0.2 becomes 0.0.
		/// </summary>
		double min = 0.5;
		double max;
		Color gradientColor = Color.Transparent;
		public double Min {
			get { return min; }
			set {
				if (min == value) return;
				Colorizer.PropertyChanging();
				min = CoerceMinMax(value);
				RaiseColorizerChanged();
			}
		}
		public double Max {
			get { return max; }
			set {
				if (max == value) return;
				Colorizer.PropertyChanging();
				max = CoerceMinMax(value);
				RaiseColorizerChanged();
			}
		}
		public Color GradientColor {
			get { return gradientColor; }
			set {
				if (gradientColor == value) return;
				Colorizer.PropertyChanging();
				gradientColor = value;
				RaiseColorizerChanged();
			}
		}
		public GroupGradientColorizerBehavior(ISupportPropertyChanged colorizer, bool needColorizeGroup, double max)
			: base(colorizer, needColorizeGroup, false) {
			this.max = max;
		}
		double CoerceMinMax(double value) {
			double minValue = 0.0;
			double maxValue = 1.0;
			if (value > maxValue)
				return maxValue;
			if (value < minValue)
				return minValue;
			else
				return value;
		}
		protected override Color GetItemColorCore(IHierarchicalItem item, IItemGroupInfo group) {
			return CalcGradientColor(item.Value, group.MaxValue, group.MinValue, group.GroupIndex, Max, -1);
		}
		/// <summary>
		/// Alpha runs linearly from startRatio at the group maximum: with Max 1.0, Min 0.5 and a
		/// range 0..100, value 100 gives 1.0 and value 0 gives 1.0 - 100 * (0.5 / 100) = 0.5.
		/// Values outside the range are not clamped, and when maxVal is not above minVal alpha is
		/// Max.
		/// </summary>
		protected Color CalcGradientColor(double currentValue, double maxVal, double minVal, int index, double startRatio, int sign) {
			double alpha = Max;
			if (maxVal > minVal)
				alpha = startRatio + sign * (maxVal - currentValue) * ((Max - Min) / (maxVal - minVal));
			return ColorizerCalculator.MixColors(GradientColor, ActualPalette.GetColor(index), alpha);
		}
		/// <summary>
		/// base.Assign resolves to PaletteColorizerBehavior.Assign, copying the palette and
		/// VaryColorInGroup; the remaining fields are copied without notifications.
		/// </summary>
		public void Assign(GroupGradientColorizerBehavior behavior) {
			base.Assign(behavior);
			min = behavior.min;
			max = behavior.max;
			gradientColor = behavior.gradientColor;
		}
		public bool ShouldSerializeGradientColor() {
			return gradientColor != Color.Transparent;
		}
		public void ResetGradientColor() {
			GradientColor = Color.Transparent;
		}
	}
	public class PaletteColorizerBehavior : PaletteColorizerBehaviorBase {
		/// <summary>
		/// Fixed at construction; it is both the initial value and the reference point for
		/// ShouldSerializeVaryColorInGroup and ResetVaryColorInGroup.
		/// </summary>
		readonly bool defaultVaryColorInGroup;
		bool varyColorInGroup;
		public bool VaryColorInGroup {
			get { return varyColorInGroup; }
			set {
				if (varyColorInGroup == value) return;
				Colorizer.PropertyChanging();
				varyColorInGroup = value;
				RaiseColorizerChanged();
			}
		}
		public PaletteColorizerBehavior(ISupportPropertyChanged colorizer, bool needColorizeGroup, bool defaultVaryColorInGroup)
			: base(colorizer, needColorizeGroup) {
			this.defaultVaryColorInGroup = defaultVaryColorInGroup;
			this.varyColorInGroup = defaultVaryColorInGroup;
		}
		/// <summary>
		/// Varying within a group picks the palette color by the item's index in its group;
		/// otherwise every item of a group shares the color at the group's index.
		/// </summary>
		protected override Color GetItemColorCore(IHierarchicalItem item, IItemGroupInfo group) {
			if (VaryColorInGroup)
				return ActualPalette.GetColor(group.ItemIndex);
			return ActualPalette.GetColor(group.GroupIndex);
		}
		public bool ShouldSerializeVaryColorInGroup() {
			return varyColorInGroup != defaultVaryColorInGroup;
		}
		public void ResetVaryColorInGroup() {
			VaryColorInGroup = defaultVaryColorInGroup;
		}
		public override bool ShouldSerialize() {
			return ShouldSerializeVaryColorInGroup() || base.ShouldSerialize();
		}
		/// <summary>
		/// The palette goes through the setter with notifications, while VaryColorInGroup is copied
		/// without them.
		/// </summary>
		public void Assign(PaletteColorizerBehavior behavior) {
			base.Assign(behavior);
			varyColorInGroup = behavior.varyColorInGroup;
		}
	}
	/// <summary>
	/// Leaf items take a palette color chosen from their value and RangeStops; group items take
	/// GroupColor.
	/// </summary>
	public class RangeColorizerBehavior : PaletteColorizerBehaviorBase {
		Color groupColor;
		DoubleCollection rangeStops;
		public Color GroupColor {
			get { return groupColor; }
			set {
				if (groupColor == value) return;
				Colorizer.PropertyChanging();
				groupColor = value;
				RaiseColorizerChanged();
			}
		}
		public DoubleCollection RangeStops {
			get { return rangeStops; }
		}
		/// <summary>
		/// The setter parses the string into a new collection and moves its values into the live
		/// one, so the change handlers hooked in the constructor fire.
		/// </summary>
		public string RangeStopsSerializable {
			get { return rangeStops.ToString(); }
			set {
				DoubleCollection stops = new DoubleCollection(value);
				rangeStops.Clear();
				rangeStops.AddRange(stops);
			}
		}
		/// <summary>
		/// Edits to RangeStops by any caller notify the colorizer before the change and raise
		/// ColorizerChanged after it.
		/// </summary>
		public RangeColorizerBehavior(ISupportPropertyChanged colorizer, bool needColorizeGroup)
			: base(colorizer, needColorizeGroup) {
			rangeStops = new DoubleCollection();
			rangeStops.CollectionChanging += OnRangeStopChanging;
			rangeStops.CollectionChanged += OnRangeStopsChanged;
		}
		void OnRangeStopChanging(object sender, DevExpress.Utils.CollectionChangingEventArgs<double> e) {
			Colorizer.PropertyChanging();
		}
		void OnRangeStopsChanged(object sender, DevExpress.Utils.CollectionChangedEventArgs<double> e) {
			RaiseColorizerChanged();
		}
		/// <summary>
		/// Groups reach this only when needColorizeGroup is true; a Transparent GroupColor is
		/// reported as Color.Empty.
		/// </summary>
		protected override Color GetItemColorCore(IHierarchicalItem item, IItemGroupInfo group) {
			if (TreeMapItemHelper.IsGroupItem(item))
				return groupColor == Color.Transparent ? Color.Empty : groupColor;
			return ColorizerCalculator.GetItemColor(item.Value, RangeStops, ActualPalette);
		}
		/// <summary>
		/// GroupColor is copied without notification, while the stops are refilled through the live
		/// collection and so raise its events.
		/// </summary>
		public void Assign(RangeColorizerBehavior behavior) {
			base.Assign(behavior);
			groupColor = behavior.groupColor;
			rangeStops.Clear();
			rangeStops.AddRange(behavior.rangeStops);
		}
		public bool ShouldSerializeGroupColor() {
			return groupColor != Color.Transparent;
		}
		public void ResetGroupColor() {
			GroupColor = Color.Transparent;
		}
		public bool ShouldSerializeRangeStops() {
			return rangeStops.Count > 0;
		}
		public void ResetRangeStops() {
			rangeStops.Clear();
		}
	}
}
