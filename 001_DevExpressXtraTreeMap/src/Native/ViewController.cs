/*
 * Holds the view data for tree map and sunburst diagrams: per-element geometry, style, label text,
 * colorizer color, selection state and hit testing. Two small controllers feed the shared base
 * controller the inner control's view, data and colorizer controllers. An item's view data is
 * given its style and then its label text through a pattern parser before its layout is computed,
 * because label bounds are measured from the label and font. Child collections subscribe to each
 * child's SelectionChanged and count the selected children, so a parent's selection follows its
 * children. BitmapCache owns an off-screen bitmap with a lazily created Graphics over it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraTreeMap.Rendering.InternalOldModel;

namespace DevExpress.XtraTreeMap.Native {
    /// <summary>
    /// Supplies the base controller with the tree map's view, data controller and colorizer
    /// controller, all read through the inner control cast to InnerTreeMap.
    /// </summary>
    public class TreeMapViewController : ViewController {
        InnerTreeMap TreeMap {
            // The cast throws if InnerControl is not an InnerTreeMap.
            get { return (InnerTreeMap)InnerControl; }
        }
        protected override ITreeMapView View {
            get { return TreeMap.View; }
        }
        protected override DataController DataController {
            get { return TreeMap.DataController; }
        }
        protected override IColorizerController ColorizerController {
            get { return TreeMap.ColorizerController; }
        }
        public TreeMapViewController(InnerTreeMap treeMap, IRenderer renderer) :
            base(renderer, treeMap) { }
        /// <summary>
        /// Passes false as the renderer context flag; the sunburst controller passes true, and
        /// apart from which inner control is read that is the only difference between the two
        /// controllers.
        /// </summary>
        protected override void UpdateRenderContext(IRenderer renderer, Graphics graphics) {
            renderer.UpdateContext(graphics, false);
        }
    }
    /// <summary>
    /// Sunburst counterpart of TreeMapViewController, reading the same three controllers from an
    /// InnerSunburst.
    /// </summary>
    public class SunburstViewController : ViewController {
        InnerSunburst Sunburst {
            get { return (InnerSunburst)InnerControl; }
        }
        protected override ITreeMapView View {
            get { return Sunburst.View; }
        }
        protected override DataController DataController {
            get { return Sunburst.DataController; }
        }
        protected override IColorizerController ColorizerController {
            get { return Sunburst.ColorizerController; }
        }
        public SunburstViewController(InnerSunburst sunburst, IRenderer renderer) :
            base(renderer, sunburst) { }
        protected override void UpdateRenderContext(IRenderer renderer, Graphics graphics) {
            renderer.UpdateContext(graphics, true);
        }
    }

    /// <summary>
    /// Off-screen bitmap the size of the given bounds: callers draw into Graphics in bitmap
    /// coordinates starting at 0,0, and Render copies the result to the renderer with that origin
    /// placed at the bounds location.
    /// </summary>
    public class BitmapCache : IDisposable {
        readonly Rectangle bounds;
        Graphics graphics;
        Bitmap image;
        public Size Size {
            get { return bounds.Size; }
        }
        /// <summary>
        /// Created on first access and reused until DisposeGraphics; after Dispose the image is
        /// null, so Graphics.FromImage receives null and throws.
        /// </summary>
        public Graphics Graphics {
            get {
                if (graphics == null)
                    graphics = Graphics.FromImage(image);
                return graphics;
            }
        }
        /// <summary>
        /// Width and height must be positive because Bitmap rejects a zero or negative size; the
        /// location is kept only for Render.
        /// </summary>
        public BitmapCache(Rectangle bounds) {
            this.bounds = bounds;
            image = new Bitmap(bounds.Width, bounds.Height);
        }
        /// <summary>
        /// Releases the Graphics before the bitmap it draws on; both fields are nulled, so a second
        /// call does nothing further.
        /// </summary>
        public void Dispose() {
            DisposeGraphics();
            if (image != null) {
                image.Dispose();
                image = null;
            }
        }
        public void Render(IRenderer renderer) {
            renderer.DrawImage(image, bounds);
        }
        /// <summary>
        /// Releases only the drawing surface and keeps the bitmap, so it can still be rendered; the
        /// next Graphics access creates a new surface.
        /// </summary>
        public void DisposeGraphics() {
            if (graphics != null)
                graphics.Dispose();
            graphics = null;
        }
    }
    /// <summary>
    /// View data for the round label in the middle of a sunburst: a circle given by center and
    /// radius, the colors and font resolved from the appearance provider and a style, and the text
    /// built from a pattern.
    /// </summary>
    public class SunburstCenterLabelViewData : IHitTestableElement, DevExpress.TreeMap.Native.IPatternHolder {
        readonly ICenterLabelAppearanceProvider centerLabel;
        /// <summary>
        /// Whole-pixel radius, rounded up in UpdateLayout; it is both the hit-test radius and half
        /// the side of LabelBounds.
        /// </summary>
        int radius;
        Rectangle labelBounds;
        string labelText;
        Color backgroundColor;
        Color foregroundColor;
        Font textFont;
        Point center;
        public Rectangle LabelBounds {
            get { return labelBounds; }
        }       
        public Color BackgroundColor {
            get { return backgroundColor; }
        }
        public Color ForegroundColor {
            get { return foregroundColor; }
        }
        public Font TextFont {
            get { return textFont; }
        }
        public string LabelText {
            get { return labelText; }
            set { labelText = value; }
        }
        /// <summary>
        /// False until UpdateLayout sets a positive radius; a radius of 0 gives a 0 by 0 square.
        /// </summary>
        public bool CanRender {
            get { return labelBounds.Width > 0 && labelBounds.Height > 0; }
        }
        public SunburstCenterLabelViewData(ICenterLabelAppearanceProvider centerLabel) {
            this.centerLabel = centerLabel;
        }

        #region IHitTestableElement implementation
        object IHitTestableElement.Object {
            get { return centerLabel; }
        }
        bool IHitTestableElement.IsHitTestVisible {
            get { return true; }
        }
        IEnumerable<IHitTestableElement> IHitTestableElement.Children {
            get { return new IHitTestableElement[0]; }
        }
        /// <summary>
        /// A point hits when strictly inside the circle. For center (100,100) and radius 20, the
        /// point (112,116) gives 144 + 256 = 400, which is not below 400, so a point on the edge
        /// misses. The label never reports being inside a group area.
        /// </summary>
        bool IHitTestableElement.HitTest(Point point, out bool isInElementDiapason) {
            isInElementDiapason = false;
            double dx = point.X - center.X;
            double dy = point.Y - center.Y;
            return dx * dx + dy * dy < radius * radius;
        }
        #endregion
        #region IPatternHolder implementation
        /// <summary>
        /// Each call returns a new provider for the requested constant, which the pattern parser
        /// built in CalculateLabelText uses to resolve placeholders.
        /// </summary>
        DevExpress.TreeMap.Native.PatternDataProvider DevExpress.TreeMap.Native.IPatternHolder.GetDataProvider(DevExpress.TreeMap.Native.PatternConstants patternConstant) {
            return new DevExpress.TreeMap.Native.CenterLabelPatternProvider(patternConstant);
        }
        #endregion

        /// <summary>
        /// Square circumscribing the circle: center (50,40) with radius 10 gives (40,30,20,20).
        /// </summary>
        Rectangle CalculateLabelBounds() {
            int x = center.X - radius;
            int y = center.Y - radius;
            return new Rectangle(x, y, radius * 2, radius * 2);
        }

        /// <summary>
        /// Rounds the radius up, e.g. 9.2 becomes 10, so the integer square covers the whole
        /// circle; CanRender and HitTest depend on this call.
        /// </summary>
        public void UpdateLayout(double centerLabelRadius, Point point) {
            center = point;
            radius = (int)Math.Ceiling(centerLabelRadius);
            labelBounds = CalculateLabelBounds();
        }
        /// <summary>
        /// The parser gets this object as its pattern holder, so placeholders go through
        /// GetDataProvider, and the value holder as context supplies the values.
        /// </summary>
        public void CalculateLabelText(DevExpress.TreeMap.Native.ICenterLabelPatternValueHolder patternValueHolder, string textPattern) {
            DevExpress.TreeMap.Native.PatternParser patternParser = new DevExpress.TreeMap.Native.PatternParser(textPattern, this);
            patternParser.SetContext(new object[] { patternValueHolder });
            labelText = patternParser.GetText();
        }

        /// <summary>
        /// With a style, each center label property still equal to its built-in default is replaced
        /// by the style's value, so only values that differ from those defaults win; without a
        /// style the center label's values are used as they are.
        /// </summary>
        public void ApplyStyle(HierarchicalItemStyle defaultCenterLabelStyle) {
            if (defaultCenterLabelStyle != null) {
                this.backgroundColor = centerLabel.BackgroundColor == TreeMapItemStyleProvider.DefaultRootGroupFill ? defaultCenterLabelStyle.Fill : centerLabel.BackgroundColor;
                this.foregroundColor = centerLabel.ForegroundColor == TreeMapItemStyleProvider.DefaultRootGroupTextColor ? defaultCenterLabelStyle.TextColor : centerLabel.ForegroundColor;
                this.textFont = centerLabel.TextFont == TreeMapItemStyleProvider.DefaultSunburstCenterLabelFont ? defaultCenterLabelStyle.Font : centerLabel.TextFont;
            } else {
                this.backgroundColor = centerLabel.BackgroundColor;
                this.foregroundColor = centerLabel.ForegroundColor;
                this.textFont = centerLabel.TextFont;
            }
        }
    }
    /// <summary>
    /// View data for one ring segment of a sunburst: an annular sector between HoleRadius and
    /// Radius, starting at StartAngle and spanning SweepAngle, in degrees, with its style, label
    /// and child segments.
    /// </summary>
    public class SunburstItemViewData : IColorizerElement, IHitTestableElement, IGroupValueProvider, IInteractiveElement {
        /// <summary>
        /// A full circle in degrees; every angle in this class is in degrees.
        /// </summary>
        const int DoublePi = 360;
        Color fill;
        Color borderColor;
        Font font;
        Color textGlowColor;
        Color textColor;
        DevExpress.TreeMap.ISunburstItem item;
        SunburstViewDataCollection children;
        Color colorizerColor;
        string label;
        bool isSelected;
        RectangleF labelBounds = RectangleF.Empty;
        float startAngle;
        float sweepAngle;
        float radius;
        float holeRadius;
        Point center;
        /// <summary>
        /// Items with a zero or negative value are not drawn.
        /// </summary>
        public bool CanRender {
            get { return Item.Value > 0; }
        }
        public float StartAngle {
            get { return startAngle; }
        }
        public float SweepAngle {
            get { return sweepAngle; }
        }
        public float Radius {
            get { return radius; }
        }
        public float HoleRadius {
            get { return holeRadius; }
        }
        /// <summary>
        /// The colorizer's color wins unless it is Color.Empty; then the style fill is used.
        /// </summary>
        public Color ActualFill {
            get { return colorizerColor != Color.Empty ? colorizerColor : fill; }
        }
        public Point Center {
            get { return center; }
        }
        /// <summary>
        /// Middle of the sector, e.g. start 30 and sweep 60 give 60.
        /// </summary>
        public float LabelAngle {
            get { return StartAngle + SweepAngle / 2; }
        }
        public DevExpress.TreeMap.ISunburstItem Item {
            get { return item; }
        }
        /// <summary>
        /// Decided by the view data children, not by the item's own children.
        /// </summary>
        public bool IsGroup {
            get { return children.Count > 0; }
        }
        public string Label {
            get { return label; }
        }
        public RectangleF LabelBounds {
            get { return labelBounds; }
        }
        public SunburstViewDataCollection Children {
            get { return children; }
        }
        public bool CanRenderLabel {
            get { return !labelBounds.IsEmpty; }
        }
        public Color TextColor {
            get { return textColor; }
        }
        public Font Font {
            get { return font; }
        }
        public Color BorderColor {
            get { return borderColor; }
        }
        public Color TextGlowColor {
            get { return textGlowColor; }
        }
        public bool IsHighlighted { get; set; }
        /// <summary>
        /// The event is raised only on a real change, and each raise moves the owning collection's
        /// selected count by exactly one.
        /// </summary>
        public bool IsSelected {
            get { return isSelected; }
            set {
                if (isSelected == value)
                    return;
                isSelected = value;
                RaiseIsSelectedChanged();
            }
        }
        public event EventHandler SelectionChanged;
        public SunburstItemViewData(DevExpress.TreeMap.ISunburstItem item) {
            this.item = item;
            children = new SunburstViewDataCollection(this);
        }

        #region IColorizerElement implementation
        DevExpress.TreeMap.IHierarchicalItem IColorizerElement.Item {
            get { return Item; }
        }
        bool IColorizerElement.IsGroup { get { return IsGroup; } }
        Color IColorizerElement.Color { get { return colorizerColor; } set { colorizerColor = value; } }
        ICollection<IColorizerElement> IColorizerElement.Children {
            get { return Children; }
        }
        #endregion
        #region IHitTestableElement implementation
        object IHitTestableElement.Object {
            get { return Item; }
        }
        bool IHitTestableElement.IsHitTestVisible {
            get { return true; }
        }
        IEnumerable<IHitTestableElement> IHitTestableElement.Children {
            get { return Children; }
        }
        /// <summary>
        /// Converts the point to a distance and an angle around the center. Acos yields 0 to 180,
        /// and dy below 0 reflects it, so a point straight above the center (dx 0, dy negative)
        /// gets 360 - 90 = 270. Points inside the hole never hit.
        /// </summary>
        bool IHitTestableElement.HitTest(Point point, out bool isInElementDiapason) {
            isInElementDiapason = false;
            double dx = point.X - Center.X;
            double dy = point.Y - Center.Y;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length < HoleRadius)
                return false;
            double angle = MathUtils.Radian2Degree(Math.Acos(dx / length));
            if (dy < 0)
                angle = DoublePi - angle;
            double endAngle = StartAngle + SweepAngle;
            // A sector crossing 0 degrees is tested in two parts: start 300 with sweep 90 ends at
            // 390, so angles from 300 up or from 0 to 30 belong to it.
            bool isBelongsDiapason = endAngle <= DoublePi ? angle >= StartAngle && angle <= endAngle : angle >= StartAngle || angle <= endAngle % DoublePi;
            if (isBelongsDiapason) {
                // The group flag is reported whenever the angle matches, even beyond the outer
                // radius; a hit also needs the point inside Radius.
                isInElementDiapason = IsGroup;
                return length < Radius;
            }
            return false;
        }
        #endregion
        #region IInteractiveElement implementation
        IEnumerable<IInteractiveElement> IInteractiveElement.Children {
            get { return Children; }
        }
        bool IInteractiveElement.IsGroup {
            get { return IsGroup; }
        }
        object IInteractiveElement.Source {
            // Interaction reports the item's Tag when one is set, otherwise the item itself.
            get { return Item.Tag == null ? Item : Item.Tag; }
        }
        #endregion
        #region IGroupValueProvider implementation
        /// <summary>
        /// Uses the item's own group value when the item provides one, otherwise the item.
        /// </summary>
        object IGroupValueProvider.GroupValue { get { return item is IGroupValueProvider ? ((IGroupValueProvider)item).GroupValue : item; } }
        #endregion

        void RaiseIsSelectedChanged() {
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Places a one-line label box on the circle halfway across the ring at LabelAngle, as wide
        /// as the ring. When SweepAngle - StartAngle is below 90 it first estimates the room across
        /// the sector: with hole 50, radius 100 (label radius 75), 6-pixel characters and a
        /// 5-character label, max(75 - 15, 50) = 60; a 10-degree sweep gives tan(5 degrees) of
        /// about 0.0875, so 60 x 0.0875 x 2 is about 10.5, which must reach 0.7 of the line height
        /// (9.8 for 14) or no label is shown.
        /// </summary>
        RectangleF CalculateLabelBounds(SizeF characterSize) {
            double angle = MathUtils.Degree2Radian(LabelAngle);
            float labelRadius = HoleRadius + (Radius - HoleRadius) / 2;
            if (SweepAngle - StartAngle < 90) {
                // Reads label.Length, so UpdateLabel must have run before the layout.
                float width = Math.Max(labelRadius - (characterSize.Width * label.Length) / 2.0f, HoleRadius) * Math.Abs((float)Math.Tan(angle - MathUtils.Degree2Radian(StartAngle))) * 2;
                if (width < characterSize.Height * 0.7f)
                    return RectangleF.Empty;
            }
            // The box is centered on the point at the label radius: center (200,200), label radius
            // 75, angle 0 and ring width 50 give x = 200 + 75 - 25 = 250, with y centered on 200
            // by half the line height.
            float actualWidth = Radius - HoleRadius;
            float x = labelRadius * (float)Math.Cos(angle);
            float actualX = Center.X + x - actualWidth / 2.0f;
            float y = labelRadius * (float)Math.Sin(angle);
            float actualY = Center.Y + y - characterSize.Height / 2.0f;
            return new RectangleF(actualX, actualY, actualWidth, characterSize.Height);
        }
        /// <summary>
        /// Copies the style's colors and font; ActualFill still lets a colorizer color replace the
        /// fill.
        /// </summary>
        public void SetStyle(IAppearanceProvider appearanceProvider, SunburstItemStyle style) {
            fill = style.Fill;
            borderColor = style.BorderColor;
            font = style.Font;
            textColor = style.TextColor;
            textGlowColor = style.TextGlowColor;
        }
        /// <summary>
        /// The item is the parser's context, so placeholders are resolved against it.
        /// </summary>
        public void UpdateLabel(DevExpress.TreeMap.Native.PatternParser patternParser) {
            patternParser.SetContext(new object[] { item });
            label = patternParser.GetText();
        }
        /// <summary>
        /// The outer radius is the hole radius plus the group width. Label bounds are recomputed on
        /// every call from the current label and font, so SetStyle and UpdateLabel come first.
        /// </summary>
        public void UpdateLayout(HierarchicalViewBehavior behavior, Point center, float holeRadius, float groupWidth, float startAngle, float sweepAngle) {
            this.center = center;
            this.holeRadius = holeRadius;
            this.radius = holeRadius + groupWidth;
            this.startAngle = startAngle;
            this.sweepAngle = sweepAngle;
            labelBounds = CalculateLabelBounds(behavior.GetTextHeight(label, font, StringAlignment.Center, StringAlignment.Near));
        }
    }
    /// <summary>
    /// Children of one sunburst segment. Of the ICollection&lt;IColorizerElement&gt; members, only
    /// IsReadOnly, Count and enumeration work; the others throw NotSupportedException.
    /// </summary>
    public class SunburstViewDataCollection : IEnumerable<SunburstItemViewData>, IEnumerable, ICollection<IColorizerElement>,IEnumerable<IColorizerElement> {
        /// <summary>
        /// Number of children currently selected, kept up to date by Add, Clear and the
        /// SelectionChanged handler.
        /// </summary>
        int selectedNodeCount;
        SunburstItemViewData parent;
        List<SunburstItemViewData> viewDataCollection = new List<SunburstItemViewData>();

        public int Count {
            get { return viewDataCollection.Count; }
        }
        public SunburstItemViewData this[int index] {
            get { return viewDataCollection[index]; }
            // Replacing an element here leaves the event subscriptions and the selected count
            // unchanged.
            set { viewDataCollection[index] = value; }
        }
        public SunburstViewDataCollection(SunburstItemViewData parent) {
            this.parent = parent;
        }

        #region IEnumerable members
        System.Collections.IEnumerator IEnumerable.GetEnumerator() {
            return viewDataCollection.GetEnumerator();
        }
        #endregion
        #region ICollection<IColorizerElement> members
        bool ICollection<IColorizerElement>.IsReadOnly {
            get { return false; }
        }
        void ICollection<IColorizerElement>.Add(IColorizerElement item) {
            throw new NotSupportedException();
        }
        void ICollection<IColorizerElement>.Clear() {
            throw new NotSupportedException();
        }
        bool ICollection<IColorizerElement>.Contains(IColorizerElement item) {
            throw new NotSupportedException();
        }
        void ICollection<IColorizerElement>.CopyTo(IColorizerElement[] array, int arrayIndex) {
            throw new NotSupportedException();
        }
        bool ICollection<IColorizerElement>.Remove(IColorizerElement item) {
            throw new NotSupportedException();
        }
        #endregion
        #region IEnumerable<IColorizerElement> members
        IEnumerator<IColorizerElement> IEnumerable<IColorizerElement>.GetEnumerator() {
            return viewDataCollection.GetEnumerator();
        }
        #endregion
        /// <summary>
        /// Adjusts the count by one and sets the parent as selected exactly when every child is:
        /// with 3 children and 2 selected, selecting the third makes 3 == 3. Because the parent's
        /// setter raises its own event, the change can travel up to its own collection.
        /// </summary>
        void OnSelectionChanged(object sender, EventArgs e) {
            selectedNodeCount += ((SunburstItemViewData)sender).IsSelected ? 1 : -1;
            if (parent != null)
                parent.IsSelected = Count == selectedNodeCount;
        }
        /// <summary>
        /// An unselected newcomer deselects the parent, since not all children are selected
        /// anymore; adding a selected child only raises the count and does not recheck the parent.
        /// </summary>
        public void Add(SunburstItemViewData viewData) {
            viewDataCollection.Add(viewData);
            if (viewData.IsSelected)
                selectedNodeCount++;
            else if (parent != null)
                parent.IsSelected = false;
            viewData.SelectionChanged += OnSelectionChanged;
        }
        /// <summary>
        /// Unsubscribes before emptying so removed children no longer move the count; the parent's
        /// selection is left as it was.
        /// </summary>
        public void Clear() {
            foreach (SunburstItemViewData item in viewDataCollection)
                item.SelectionChanged -= OnSelectionChanged;
            viewDataCollection.Clear();
            selectedNodeCount = 0;
        }

        public IEnumerator<SunburstItemViewData> GetEnumerator() {
            return viewDataCollection.GetEnumerator();
        }
    }
    /// <summary>
    /// View data for one tree map rectangle, a group or a leaf. A layout algorithm sets Layout from
    /// Weight; CalculateElementsLayout then offsets and rounds it and places the header and label;
    /// for groups CalculateGroupItemBounds then derives the area where children are laid out.
    /// </summary>
    public class TreeMapItemViewData : IColorizerElement, IHitTestableElement, IInteractiveElement, IGroupValueProvider, DevExpress.TreeMap.ITreeMapItemLayout {
        public const float DefaultStrokeSize = 2.8f;
        /// <summary>
        /// One pixel on every side; GetBorderBounds and the children area in
        /// CalculateGroupItemBounds use it.
        /// </summary>
        readonly System.Windows.Forms.Padding borderThickness = new System.Windows.Forms.Padding(1);
        DevExpress.TreeMap.ITreeMapItem item;
        ViewDataCollection children;
        Rectangle headerBounds;
        Rectangle boundsForChildren;
        Rectangle labelBounds;
        Rectangle roundedBounds;
        Color colorizerColor;
        string label;
        Rectangle borderBounds;
        DevExpress.TreeMap.TreeMapRect bounds;
        bool borderVisibility;
        /// <summary>
        /// Root items use the group style's main values; other groups use its SubGroup values.
        /// </summary>
        bool isRootItem;
        bool isSelected;

        //Style
        Color fill;
        Font font;
        Color borderColor;
        Color glowTextColor;
        Color textColor;
        System.Windows.Forms.Padding padding;
        System.Drawing.StringAlignment labelAlignment;
        System.Drawing.StringAlignment labelVerticalAlignment;
        System.Windows.Forms.Padding headerPadding;

        public DevExpress.TreeMap.IHierarchicalItem Item {
            get { return item; }
        }
        /// <summary>
        /// Decided from the item through the helper, not from the view data children.
        /// </summary>
        public bool IsGroup {
            get { return DevExpress.TreeMap.Native.TreeMapItemHelper.IsGroupItem(item); }
        }
        public string Label {
            get { return label; }
        }
        public ViewDataCollection Children {
            get { return children; }
        }
        public Rectangle BoundsForChildren {
            get { return boundsForChildren; }
        }
        public Rectangle RoundedBounds {
            get { return roundedBounds; }
        }        
        public RectangleF LabelBounds {
            get { return labelBounds; }
        }
        public bool BorderVisibility {
            get { return borderVisibility; }
        }
        public bool CanRenderLabel {
            get { return labelBounds.Width > 0 && labelBounds.Height > 0; }
        }
        public System.Windows.Forms.Padding BorderThickness { get { return borderThickness; } }
        public Color Fill {
            get { return fill; }
        }
        public Color TextColor { get { return textColor; } }
        public Color GlowTextColor { get { return glowTextColor; } }
        public Font Font { get { return font; } }
        public System.Windows.Forms.Padding Padding { get { return padding; } }
        public System.Drawing.StringAlignment LabelAlignment { get { return labelAlignment; } }
        public System.Drawing.StringAlignment LabelVerticalAlignment { get { return labelVerticalAlignment; } }
        public System.Windows.Forms.Padding HeaderPadding { get { return headerPadding; } }
        public Color BorderColor { get { return borderColor; } }
        public Color ActualFill {
            get { return colorizerColor != Color.Empty ? colorizerColor : Fill; }
        }
        public bool IsHighlighted { get; set; }
        public bool IsSelected {
            get { return isSelected; }
            set {
                if (isSelected == value)
                    return;
                isSelected = value;
                RaiseIsSelectedChanged();
            }
        }
        public event EventHandler SelectionChanged;
        public TreeMapItemViewData(DevExpress.TreeMap.ITreeMapItem item, bool isRootItem) {
            this.item = item;
            this.children = new ViewDataCollection(this);
            this.isRootItem = isRootItem;
        }
        #region IColorizerElement implementation
        bool IColorizerElement.IsGroup { get { return IsGroup; } }
        Color IColorizerElement.Color { get { return colorizerColor; } set { colorizerColor = value; } }
        ICollection<IColorizerElement> IColorizerElement.Children {
            get { return Children; }
        }
        #endregion
        #region IHitTestableElement implementation
        object IHitTestableElement.Object { get { return Item; } }

        bool IHitTestableElement.IsHitTestVisible {
            get { return true; }
        }

        IEnumerable<IHitTestableElement> IHitTestableElement.Children {
            get { return Children; }
        }

        /// <summary>
        /// Plain rectangle test on the rounded bounds; the group-area flag equals the hit result.
        /// </summary>
        bool IHitTestableElement.HitTest(Point point, out bool isInElementDiapason) {
            isInElementDiapason = RoundedBounds.Contains(point);
            return isInElementDiapason;
        }
        #endregion
        #region IInteractiveElement implementation
        IEnumerable<IInteractiveElement> IInteractiveElement.Children {
            get { return Children; }
        }
        bool IInteractiveElement.IsGroup {
            get { return IsGroup; }
        }
        object IInteractiveElement.Source {
            get { return Item.Tag == null ? Item : Item.Tag; }
        }
        #endregion

        #region ITreeMapItemLayout members
        public DevExpress.TreeMap.TreeMapRect Layout {
            get { return bounds; }
            set { bounds = value; }
        }

        /// <summary>
        /// The layout algorithm sizes items by the item's value.
        /// </summary>
        double DevExpress.TreeMap.ITreeMapItemLayout.Weight {
            get { return item.Value; }
        }
        #endregion

        #region IGroupValueProvider implementation
        object IGroupValueProvider.GroupValue { get { return item is IGroupValueProvider ? ((IGroupValueProvider)item).GroupValue : item; } }
        #endregion

        void RaiseIsSelectedChanged() {
            if (this.SelectionChanged != null)
                this.SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shrinks a rectangle by a padding: (0,0,100,40) with left 4, right 6, top 2, bottom 3
        /// gives (4,2,90,35). If the padding uses up the width or height, the result is
        /// Rectangle.Empty.
        /// </summary>
        Rectangle DecreaseRectangle(Rectangle rect, System.Windows.Forms.Padding correction) {
            int width = rect.Width - correction.Horizontal;
            int height = rect.Height - correction.Vertical;
            if (width <= 0 || height <= 0)
                return Rectangle.Empty;
            return new Rectangle(rect.X + correction.Left, rect.Y + correction.Top, width, height);
        }
        /// <summary>
        /// Header spans the full width at the top; its height is the rounded text height plus the
        /// vertical header padding, e.g. 15.6 becomes 16, plus 4 gives 20.
        /// </summary>
        void CalculateHeaderLayout(float headerHeight) {
            int height = (int)Math.Round(headerHeight) + HeaderPadding.Vertical;
            headerBounds = new Rectangle(RoundedBounds.X, RoundedBounds.Y, RoundedBounds.Width, height);
        }
        /// <summary>
        /// A group's label sits in the header minus the header padding, adjusted for the font by
        /// the helper; a leaf's label fills the rounded bounds minus the padding. The header must
        /// already be computed.
        /// </summary>
        void CalculateLabelBounds() {
            if (IsGroup) {
                Rectangle headerTextBounds = DecreaseRectangle(headerBounds, HeaderPadding);
                labelBounds = TextPaintHelper.CorrectLabelBounds(headerTextBounds, Font);
            } else {
                labelBounds = DecreaseRectangle(roundedBounds, Padding);
            }
        }
        /// <summary>
        /// Snaps the floating layout to whole pixels within the available area.
        /// </summary>
        void RoundLayout(RectangleF availableSize) {
            roundedBounds = TreeMapLayoutHelper.RoundChildLayoutInternal(bounds, availableSize);
        }
        /// <summary>
        /// Default falls back to the style; even when enabled, the border is drawn only if some
        /// child is itself a group.
        /// </summary>
        void SetGroupBorderVisibility(DevExpress.Utils.DefaultBoolean borderVisible, TreeMapItemGroupStyle style) {
            bool isBorderVisible = borderVisible == DevExpress.Utils.DefaultBoolean.Default ?
                 style.BorderVisible : borderVisible == DevExpress.Utils.DefaultBoolean.True;
            borderVisibility = isBorderVisible && IsChildrenContainsGroup();
        }
        /// <summary>
        /// Checks the item's own children, not the view data children.
        /// </summary>
        bool IsChildrenContainsGroup() {
            foreach (var child in Item.Children) {
                if (DevExpress.TreeMap.Native.TreeMapItemHelper.IsGroupItem(child))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The layout is relative to the available area and this moves it into absolute
        /// coordinates. It changes the stored layout, so each layout pass must start from a freshly
        /// assigned Layout or the offset is applied twice.
        /// </summary>
        void CorrectBounds(PointF offset) {
            bounds.X += offset.X;
            bounds.Y += offset.Y;
        }
        void SetLeafBorderVisibility(DevExpress.Utils.DefaultBoolean leafBorderVisible, TreeMapItemLeafStyle style) {
            borderVisibility = leafBorderVisible == DevExpress.Utils.DefaultBoolean.Default ?
                style.BorderVisible : leafBorderVisible == DevExpress.Utils.DefaultBoolean.True;
        }
        #region TreeMapItemViewDataWrapper
        /// <summary>
        /// Leaf styling sets every visual property except the header padding, which leaves have no
        /// use for.
        /// </summary>
        public void SetLeafStyle(ITreeMapAppearanceProvider appearanceProvider, TreeMapItemLeafStyle style) {
            SetLeafBorderVisibility(appearanceProvider.LeafBorderVisible, style);
            this.fill = style.Fill;
            this.textColor = style.TextColor;
            this.glowTextColor = style.TextGlowColor;
            this.font = style.Font;
            this.padding = style.Padding;
            this.labelAlignment = style.LabelAlignment;
            this.labelVerticalAlignment = style.LabelVerticalAlignment;
            this.borderColor = style.BorderColor;
        }
        /// <summary>
        /// Group styling leaves the glow color and vertical label alignment unchanged.
        /// </summary>
        public void SetGroupStyle(ITreeMapAppearanceProvider appearanceProvider, TreeMapItemGroupStyle style) {
            SetGroupBorderVisibility(appearanceProvider.GroupBorderVisible, style);
            this.fill = isRootItem ? style.Fill : style.SubGroupFill;
            this.borderColor = isRootItem ? style.BorderColor : style.SubGroupBorderColor;
            this.headerPadding = isRootItem ? style.HeaderPadding : style.SubGroupHeaderPadding;
            this.textColor = isRootItem ? style.TextColor : style.SubGroupTextColor;
            this.font = isRootItem ? style.Font : style.SubGroupFont;
            this.padding = style.Padding;
            this.labelAlignment = style.LabelAlignment;
        }
        /// <summary>
        /// Width and height shrink by the top thickness: 100 by 50 becomes 99 by 49. For groups the
        /// border bounds come from CalculateGroupItemBounds and are set only when the border is
        /// visible.
        /// </summary>
        public Rectangle GetBorderBounds() {
            if (IsGroup)
                return new Rectangle(borderBounds.Location, new Size(borderBounds.Width - borderThickness.Top, borderBounds.Height - borderThickness.Top));
            return new Rectangle(roundedBounds.Location, new Size(roundedBounds.Width - borderThickness.Top, roundedBounds.Height - borderThickness.Top));
        }
        public void UpdateLabel(DevExpress.TreeMap.Native.PatternParser patternParser) {
            patternParser.SetContext(new object[] { this.item });
            this.label = patternParser.GetText();
        }
        /// <summary>
        /// Runs after CalculateElementsLayout, which sets the header. With rounded bounds
        /// (0,0,200,120) and a 20-pixel header the area is (0,20,200,100); padding 2 on every side
        /// with a visible border gives border (2,22,196,96) and children (3,23,194,94). With no
        /// height left, children get Rectangle.Empty.
        /// </summary>
        public void CalculateGroupItemBounds() {
            int childrenHeight = RoundedBounds.Height - headerBounds.Height;
            if (childrenHeight > 0) {
                Rectangle bounds = new Rectangle(RoundedBounds.X, headerBounds.Bottom, RoundedBounds.Width, childrenHeight);
                if (borderVisibility) {
                    borderBounds = DecreaseRectangle(bounds, Padding);
                    boundsForChildren = DecreaseRectangle(borderBounds, borderThickness);
                } else {
                    boundsForChildren = DecreaseRectangle(bounds, Padding);
                }
            } else
                boundsForChildren = Rectangle.Empty;
        }
        /// <summary>
        /// Order matters: shift to absolute coordinates, round to pixels, place the header (groups
        /// only), then the label, which is measured inside the header.
        /// </summary>
        public void CalculateElementsLayout(RectangleF bounds, float headerHeight) {
            CorrectBounds(bounds.Location);
            RoundLayout(bounds);
            if (IsGroup)
                CalculateHeaderLayout(headerHeight);
            CalculateLabelBounds();
        }
        #endregion
    }
    /// <summary>
    /// Children of one tree map group, with the same selection counting as the sunburst collection;
    /// of the colorizer collection members, only IsReadOnly, Count and enumeration work.
    /// </summary>
    public class ViewDataCollection : IEnumerable<TreeMapItemViewData>, IEnumerable, ICollection<IColorizerElement>, IEnumerable<IColorizerElement> {
        int selectedNodeCount;
        TreeMapItemViewData parent;
        List<TreeMapItemViewData> viewDataCollection = new List<TreeMapItemViewData>();

        public int Count {
            get {
                return viewDataCollection.Count;
            }
        }
        public TreeMapItemViewData this[int index] {
            get { return viewDataCollection[index]; }
            // Replacing an element here leaves the event subscriptions and the selected count
            // unchanged.
            set { viewDataCollection[index] = value; }
        }
        public ViewDataCollection(TreeMapItemViewData parent) {
            this.parent = parent;
        }

        #region IEnumerable members
        System.Collections.IEnumerator IEnumerable.GetEnumerator() {
            return viewDataCollection.GetEnumerator();
        }
        #endregion
        #region ICollection<IColorizerElement> members
        bool ICollection<IColorizerElement>.IsReadOnly {
            get { return false; }
        }
        void ICollection<IColorizerElement>.Add(IColorizerElement item) {
            throw new NotSupportedException();
        }
        void ICollection<IColorizerElement>.Clear() {
            throw new NotSupportedException();
        }
        bool ICollection<IColorizerElement>.Contains(IColorizerElement item) {
            throw new NotSupportedException();
        }
        void ICollection<IColorizerElement>.CopyTo(IColorizerElement[] array, int arrayIndex) {
            throw new NotSupportedException();
        }
        bool ICollection<IColorizerElement>.Remove(IColorizerElement item) {
            throw new NotSupportedException();
        }
        #endregion
        #region IEnumerable<IColorizerElement> members
        IEnumerator<IColorizerElement> IEnumerable<IColorizerElement>.GetEnumerator() {
            return viewDataCollection.GetEnumerator();
        }
        #endregion
        /// <summary>
        /// The parent counts as selected only while every child is; the parent's own event carries
        /// the change further up.
        /// </summary>
        void OnSelectionChanged(object sender, EventArgs e) {
            selectedNodeCount += ((TreeMapItemViewData)sender).IsSelected ? 1 : -1;
            if (parent != null)
                parent.IsSelected = Count == selectedNodeCount;
        }
        /// <summary>
        /// Adding an unselected child deselects the parent; adding a selected one only raises the
        /// count.
        /// </summary>
        public void Add(TreeMapItemViewData viewData) {
            viewDataCollection.Add(viewData);
            if (viewData.IsSelected)
                selectedNodeCount++;
            else if (parent != null)
                parent.IsSelected = false;
            viewData.SelectionChanged += OnSelectionChanged;
        }
        /// <summary>
        /// Unsubscribes before emptying and resets the count, leaving the parent's selection as it
        /// was.
        /// </summary>
        public void Clear() {
            foreach (TreeMapItemViewData item in viewDataCollection)
                item.SelectionChanged -= OnSelectionChanged;
            viewDataCollection.Clear();
            selectedNodeCount = 0;
        }
        public IEnumerator<TreeMapItemViewData> GetEnumerator() {
            return viewDataCollection.GetEnumerator();
        }
    }
}
