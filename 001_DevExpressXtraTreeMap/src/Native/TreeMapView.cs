/*
 * Turns hierarchical items into a tree of view data, lays it out and draws it through an
 * IRenderer. UpdateItems rebuilds the view data and applies styles. CalculateLayout places items
 * inside the bordered and padded bounds. Render draws background, border and items, and
 * RenderHighlightedItems later redraws only highlighted or selected leaves. Layout is cached by
 * inner bounds, so after UpdateItems a caller needs ResetInnerBounds before CalculateLayout, or
 * unchanged bounds skip the layout pass. A shared HierarchicalViewBehavior supplies the render
 * strategy, text measuring and background drawing.
 */
using System.Collections.Generic;
using DevExpress.Utils;
using System.Drawing;
using DevExpress.TreeMap;
namespace DevExpress.XtraTreeMap.Native {
	public class TreeMapView : ITreeMapView {
		public const string EmptyTreeMapMessage = "There is no data to display in a tree map.\nSpecify a new data adapter or make sure\nthat the data adapter is configured correctly,\nand data is loaded.";
		readonly IRenderer renderer;
		/// <summary>
		/// Held as one instance so ShouldSerializeLayoutAlgorithm can compare by reference.
		/// </summary>
		readonly ITreeMapLayoutAlgorithm defaultLayoutAlgorithm = new TreeMapSquarifiedLayoutAlgorithm();
		readonly HierarchicalViewBehavior behavior;
		ITreeMapAppearanceProvider appearance;
		ViewDataCollection itemsViewData;
		/// <summary>
		/// Area left after border and padding at the last layout pass; Render also passes it to
		/// background drawing.
		/// </summary>
		Rectangle innerBounds;
		IDefaultStyleProvider styleProvider;
		ITreeMapLayoutAlgorithm layoutAlgorithm;
		/// <summary>
		/// The settable field may be null, in which case the squarified default is used.
		/// </summary>
		ITreeMapLayoutAlgorithm ActualLayoutAlgorithm {
			get { return layoutAlgorithm != null ? layoutAlgorithm : defaultLayoutAlgorithm; }
		}
		#region ITreeMapView Members
		public ViewDataCollection Items { get { return itemsViewData; } }
		public IEnumerable<IInteractiveElement> InteractiveItems { get { return itemsViewData; } }
		public IEnumerable<IHitTestableElement> HitTestableItems { get { return itemsViewData; } }
		public ITreeMapLayoutAlgorithm LayoutAlgorithm {
			get {
				return layoutAlgorithm;
			}
			set {
				layoutAlgorithm = value;
			}
		}
		#endregion
		public TreeMapView(IRenderer renderer, ITreeMapAppearanceProvider appearance) {
			this.renderer = renderer;
			this.appearance = appearance;
			this.itemsViewData = new ViewDataCollection(null);
			// If appearance is not a skin provider, the cast yields null and the plain style
			// provider is used.
			this.styleProvider = CreateStyleProvider(appearance as IHierarchicalControlSkinProvider);
			this.behavior = new HierarchicalViewBehavior();
		}
		public void ResetInnerBounds() {
			innerBounds = Rectangle.Empty;
		}
		/// <summary>
		/// Old view data is cleared even when treeMapItems is null, which leaves the view empty.
		/// </summary>
		public void UpdateItems(IEnumerable<IHierarchicalItem> treeMapItems) {
			itemsViewData.Clear();
			if(treeMapItems != null){
				FillItemsViewData(treeMapItems, itemsViewData, true);
			}
		}
		public void Render(Rectangle bounds) {
			renderer.Clear(Color.Transparent);
			behavior.FillBackgroundAndRenderBorder(renderer, bounds, innerBounds, appearance.BackColor, appearance.BorderOptions);
			RenderItems(itemsViewData);
		}
		public void RenderHighlightedItems() {
			RenderHighlightedItems(itemsViewData);
		}
		/// <summary>
		/// Layout is recomputed only when the inner bounds differ from the cached ones. Layouts are
		/// reset first, so a leaf the algorithm leaves at a non-positive size is skipped by
		/// RenderLeaf.
		/// </summary>
		public void CalculateLayout(Rectangle bounds) {
			Rectangle newInnerBounds = behavior.DecreaseRectangle(appearance.BorderOptions.CalcBorderedRect(bounds), appearance.Padding);
			if (innerBounds != newInnerBounds) {
				this.innerBounds = newInnerBounds;
				ResetItemsLayout(itemsViewData);
				using (TextMeasurer measurer = new TextMeasurer()) {
					int correction = GetAvailableSizeCorrection(itemsViewData);
					CalculateLayout(innerBounds, itemsViewData, measurer, correction, 0);
				}
			}
		}
		/// <summary>
		/// Colorizing starts at group level 0 on the root collection.
		/// </summary>
		public void ColorizeItems(IColorizerController colorizerController) {
			colorizerController.ColorizeItems(itemsViewData, 0);
		}
		/// <summary>
		/// Rebuilds the style provider and restyles every item. Layout is not recomputed here.
		/// </summary>
		public void ApplyAppearance(IHierarchicalControlSkinProvider skinProvider) {
			this.styleProvider = CreateStyleProvider(skinProvider);
			ApplyAppearanceInternal(itemsViewData);
		}
		public void RenderDesignModeNoDataPresentation(Rectangle bounds) {
			behavior.RenderDesignModeNoDataPresentation(renderer, EmptyTreeMapMessage, bounds, innerBounds,
				appearance.BackColor, appearance.BorderOptions);
		}
		public void UpdateStrategy(bool drawToMetaFile) {
			behavior.UpdateStrategy(drawToMetaFile);
		}
		/// <summary>
		/// False both when the field is null and after ResetLayoutAlgorithm, since either way the
		/// default is in effect.
		/// </summary>
		public bool ShouldSerializeLayoutAlgorithm() {
			return ActualLayoutAlgorithm != defaultLayoutAlgorithm;
		}
		public void ResetLayoutAlgorithm() {
			layoutAlgorithm = defaultLayoutAlgorithm;
		}
		/// <summary>
		/// Only the top thickness is used as the pen width for the whole border.
		/// </summary>
		void RenderItemBorder(TreeMapItemViewData viewData) {
			renderer.DrawRectangle(viewData.GetBorderBounds(), behavior.RenderStrategy.GetColorWithTransparency(viewData.ActualFill, viewData.BorderColor), viewData.BorderThickness.Top);
		}
		/// <summary>
		/// Full-render pass: the flag is false, so the standard strategy draws no hatches here,
		/// while the metafile strategy does.
		/// </summary>
		void RenderItems(ViewDataCollection items) {
			foreach(TreeMapItemViewData item in items) {
				if(item.IsGroup)
					RenderGroup(item);
				else
					RenderLeaf(item, behavior.RenderStrategy.GetUseHighlighting(false));
			}
		}
		/// <summary>
		/// Children are drawn after the group fill, border and header, so they paint on top of the
		/// group.
		/// </summary>
		void RenderGroup(TreeMapItemViewData itemViewData) {
			renderer.FillRectangle(itemViewData.RoundedBounds, itemViewData.ActualFill);
			if(itemViewData.BorderVisibility)
				RenderItemBorder(itemViewData);
			RenderGroupHeader(itemViewData);
			RenderItems(itemViewData.Children);
		}
		/// <summary>
		/// The header is skipped when its label bounds exceed the group's rounded bounds in either
		/// width or height.
		/// </summary>
		void RenderGroupHeader(TreeMapItemViewData itemViewData) {
			if(!itemViewData.CanRenderLabel || (itemViewData.LabelBounds.Width > itemViewData.RoundedBounds.Width) ||
				(itemViewData.LabelBounds.Height > itemViewData.RoundedBounds.Height))
				return;
			System.Drawing.Text.TextRenderingHint hint = behavior.CalcTextRenderingHint(itemViewData.ActualFill);
			using(NativeFont font = new NativeFont(itemViewData.Font)) {
				renderer.DrawBoundedText(itemViewData.Label, font, itemViewData.TextColor, itemViewData.LabelBounds,
				  itemViewData.LabelAlignment, StringAlignment.Center, hint);
			}
		}
		/// <summary>
		/// Selection wins over highlighting, so at most one hatch is drawn. Each hatch color goes
		/// through the strategy, which may blend it with the fill.
		/// </summary>
		void RenderLeaf(TreeMapItemViewData itemViewData, bool useHighlighting) {
			if(itemViewData.Layout.Width <= 0 || itemViewData.Layout.Height <= 0)
				return;
			renderer.FillRectangle(itemViewData.RoundedBounds, itemViewData.ActualFill);
			if(useHighlighting) {
				if(itemViewData.IsSelected) {
					RenderHatchRectangle(itemViewData.RoundedBounds, appearance.SelectedItemHatch.HatchStyle, behavior.RenderStrategy.GetColorWithTransparency(itemViewData.ActualFill, appearance.SelectedItemHatch.HatchColor));
				} else if(itemViewData.IsHighlighted) {
					RenderHatchRectangle(itemViewData.RoundedBounds, appearance.HighlightedItemHatch.HatchStyle, behavior.RenderStrategy.GetColorWithTransparency(itemViewData.ActualFill, appearance.HighlightedItemHatch.HatchColor));
				}
			}
			if(itemViewData.BorderVisibility)
				RenderItemBorder(itemViewData);
			if(itemViewData.CanRenderLabel)
				using(NativeFont font = new NativeFont(itemViewData.Font))
					RenderLabel(itemViewData, font);
		}
		void RenderLabel(TreeMapItemViewData itemViewData, NativeFont font) {
			// An empty or null text draws nothing.
			string text = TextPaintHelper.CreateText(itemViewData);
			if(!string.IsNullOrEmpty(text))
				renderer.DrawText(text, itemViewData.TextColor, itemViewData.GlowTextColor, font, itemViewData.LabelBounds,
				  itemViewData.LabelAlignment, itemViewData.LabelVerticalAlignment, TreeMapItemViewData.DefaultStrokeSize);
		}
		void RenderHatchRectangle(RectangleF bounds, System.Drawing.Drawing2D.HatchStyle hatchStyle, Color color) {
			renderer.FillRectangle(bounds, hatchStyle, color);
		}
		/// <summary>
		/// Starts from the provider's default style, lets a concrete TreeMapItem apply its own and
		/// the appearance style to it, then rebuilds the label from the group or leaf text pattern.
		/// </summary>
		void ApplyItemAppearance(TreeMapItemViewData itemViewData) {
			TreeMapItem item = itemViewData.Item as TreeMapItem;
			if(itemViewData.IsGroup) {
				TreeMapItemGroupStyle groupStyle = styleProvider.DefaultGroupStyle;
				if(item != null)
					item.ApplyStyle(groupStyle, appearance.GroupStyle);
				itemViewData.SetGroupStyle(appearance, groupStyle);
				itemViewData.UpdateLabel(behavior.GetPatternParser(appearance.GroupTextPattern));
			} else {
				TreeMapItemLeafStyle leafStyle = styleProvider.DefaultLeafStyle;
				if(item != null)
					item.ApplyStyle(leafStyle, appearance.LeafStyle);
				itemViewData.SetLeafStyle(appearance, leafStyle);
				itemViewData.UpdateLabel(behavior.GetPatternParser(appearance.LeafTextPattern));
			}
		}
		/// <summary>
		/// The foreach casts every item to ITreeMapItem, so an item that does not implement it
		/// throws InvalidCastException. isRootItem is true only for the top level.
		/// </summary>
		void FillItemsViewData(IEnumerable<IHierarchicalItem> source, ViewDataCollection target, bool isRootItem) {
			foreach(ITreeMapItem treeMapItem in source) {
				TreeMapItemViewData item = new TreeMapItemViewData(treeMapItem, isRootItem);
				ApplyItemAppearance(item);
				if(item.IsGroup) {
					FillItemsViewData(treeMapItem.Children, item.Children, false);
				}
				target.Add(item);
			}
		}
		void ResetItemsLayout(ViewDataCollection itemsViewData) {
			foreach(TreeMapItemViewData item in itemsViewData) {
				item.Layout = TreeMapRect.Empty;
				if(item.IsGroup)
					ResetItemsLayout(item.Children);
			}
		}
		/// <summary>
		/// groupLevel++ passes the current level and then increments it, so a root call gives the
		/// algorithm level 0 and its children level 1. A correction of 1 on 300×200 bounds gives
		/// the algorithm 299×199. Zero-sized bounds or an empty collection are skipped.
		/// </summary>
		void CalculateLayout(RectangleF bounds, ViewDataCollection itemsViewData, TextMeasurer measurer, int correction, int groupLevel) {
			if(bounds.Width != 0 && bounds.Height != 0 && itemsViewData.Count > 0) {
				ActualLayoutAlgorithm.Calculate(itemsViewData, bounds.Width - correction, bounds.Height - correction, groupLevel++);
				foreach(TreeMapItemViewData item in itemsViewData) {
					float textHeight = behavior.GetTextHeight(item.Label, item.Font, item.LabelAlignment, StringAlignment.Near).Height;
					item.CalculateElementsLayout(bounds, textHeight);
					if(item.IsGroup) {
						item.CalculateGroupItemBounds();
						int innerCorrection = GetAvailableSizeCorrection(item.Children);
						// Children are laid out inside the group's own area, and skipped when that
						// area is empty.
						if(item.BoundsForChildren != RectangleF.Empty) {
							CalculateLayout(item.BoundsForChildren, item.Children, measurer, innerCorrection, groupLevel);
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns 1 as soon as any leaf in this collection shows a border, otherwise 0. Groups are
		/// not counted.
		/// </summary>
		int GetAvailableSizeCorrection(ViewDataCollection itemsViewData) {
			foreach(TreeMapItemViewData item in itemsViewData) {
				if(!item.IsGroup && item.BorderVisibility)
					return 1;
			}
			return 0;
		}
		void ApplyAppearanceInternal(ViewDataCollection items) {
			foreach(TreeMapItemViewData item in items) {
				ApplyItemAppearance(item);
				if(item.IsGroup)
					ApplyAppearanceInternal(item.Children);
			}
		}
		/// <summary>
		/// Only leaves are redrawn, with the flag true, so both strategies draw hatches. Groups are
		/// descended into but not repainted.
		/// </summary>
		void RenderHighlightedItems(ViewDataCollection items) {
			foreach(TreeMapItemViewData item in items) {
				if(item.IsGroup)
					RenderHighlightedItems(item.Children);
				else
					if(item.IsHighlighted || item.IsSelected)
						RenderLeaf(item, behavior.RenderStrategy.GetUseHighlighting(true));
			}
		}
		/// <summary>
		/// A skin-based provider is used only when a skin provider exists and its skin is active.
		/// </summary>
		IDefaultStyleProvider CreateStyleProvider(IHierarchicalControlSkinProvider skinProvider) {
			if(skinProvider != null && skinProvider.IsSkinActive) {
				return new SkinTreeMapItemStyleProvider(skinProvider);
			}
			return new TreeMapItemStyleProvider();
		}
	}
}
