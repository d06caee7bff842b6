using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTreeMap.Native {
	public interface IGroupValueProvider {
		object GroupValue { get; }
	}
	public interface IInteractiveElement {
		IEnumerable<IInteractiveElement> Children { get; }
		bool IsGroup { get; }
		object Source { get; }
		bool IsHighlighted { get; set; }
		bool IsSelected { get; set; }
	}
	public interface IHitTestableElement {
		object Object { get; }
		bool IsHitTestVisible { get; }
		IEnumerable<IHitTestableElement> Children { get; }
		bool HitTest(Point point, out bool isInElementDiapason);
	}
	public interface IHitTestableElementsContainer {
		IEnumerable<IHitTestableElement> HitTestableElements { get; }
	}
	public interface ISupportSelectionContainer {
		IEnumerable<IInteractiveElement> ActualItems { get; }
		GroupInfoManager GroupInfoManager { get; }
		void RaiseSelectionChanged();
	}
	static class InteractiveElementHelper {
		/// <summary>
		/// The elements and everything under them, each before its children.
		/// </summary>
		internal static IEnumerable<IInteractiveElement> Walk(IEnumerable<IInteractiveElement> elements) {
			foreach(IInteractiveElement element in elements) {
				yield return element;
				foreach(IInteractiveElement child in Walk(element.Children))
					yield return child;
			}
		}
		internal static List<object> LeafSources(IInteractiveElement element) {
			return Walk(new[] { element }).Where(e => !e.IsGroup).Select(e => e.Source).ToList();
		}
		/// <summary>
		/// Puts the elements from the top one down to target at the start of path.
		/// </summary>
		internal static bool FindPath(IEnumerable<IInteractiveElement> elements, IInteractiveElement target, List<IInteractiveElement> path) {
			foreach(IInteractiveElement element in elements)
				if(element == target || FindPath(element.Children, target, path)) {
					path.Insert(0, element);
					return true;
				}
			return false;
		}
	}
	/// <summary>
	/// The GroupInfo tree of the view's groups, built when asked for; a group's SourceItems are the sources of all the
	/// leaves under it, its GroupValue the item's group value, else its source. A view rebuild clears it (and the
	/// selection follows the new view through Cleared).
	/// </summary>
	public class GroupInfoManager {
		readonly ISupportSelectionContainer container;
		List<GroupInfo> groups;
		internal event Action Cleared;
		public GroupInfoManager(ISupportSelectionContainer container) {
			this.container = container;
		}
		public IEnumerable<GroupInfo> Groups {
			get {
				if(groups == null)
					groups = Build(container.ActualItems, null);
				return groups;
			}
		}
		static List<GroupInfo> Build(IEnumerable<IInteractiveElement> elements, GroupInfo parent) {
			List<GroupInfo> result = new List<GroupInfo>();
			foreach(IInteractiveElement element in elements.Where(e => e.IsGroup)) {
				GroupInfo info = new GroupInfo(element, ((IGroupValueProvider)element).GroupValue ?? element.Source, parent);
				((List<object>)info.SourceItems).AddRange(InteractiveElementHelper.LeafSources(element));
				((List<GroupInfo>)info.ChildGroups).AddRange(Build(element.Children, info));
				result.Add(info);
			}
			return result;
		}
		internal static void CollectSelected(IEnumerable<GroupInfo> groups, List<GroupInfo> result) {
			foreach(GroupInfo group in groups) {
				if(group.Item.IsSelected)
					result.Add(group);
				CollectSelected(group.ChildGroups, result);
			}
		}
		public void ClearGroups() {
			groups = null;
			if(Cleared != null)
				Cleared();
		}
	}
	/// <summary>
	/// Keeps the sources of the selected leaves. Clicking a group stands for the leaves under it; a group whose leaves
	/// are all selected is selected (its view data collection sees to that). Each change raises RaiseSelectionChanged.
	/// </summary>
	public abstract class SelectionController {
		readonly ISupportSelectionContainer container;
		List<object> selected = new List<object>();
		ElementSelectionMode selectionMode;
		protected SelectionController(ISupportSelectionContainer container) {
			this.container = container;
			container.GroupInfoManager.Cleared += Restore;
		}
		public IList SelectedItems { get { return selected.AsReadOnly(); } }
		public ElementSelectionMode SelectionMode {
			get { return selectionMode; }
			set {
				selectionMode = value;
				Apply(new List<object>());
			}
		}
		public SelectedGroupCollection SelectedGroups {
			get {
				List<GroupInfo> groups = new List<GroupInfo>();
				GroupInfoManager.CollectSelected(container.GroupInfoManager.Groups, groups);
				return new SelectedGroupCollection(groups);
			}
		}
		/// <summary>
		/// None selects nothing; Single the element; Multiple toggles it; Extended selects it, with Ctrl toggles it,
		/// with Shift adds it. A click off the items (null) clears Single and plain Extended.
		/// </summary>
		public void Select(IInteractiveElement element, Keys modifiers) {
			List<object> sources = element == null ? new List<object>() : InteractiveElementHelper.LeafSources(element);
			bool extended = selectionMode == ElementSelectionMode.Extended;
			if(selectionMode == ElementSelectionMode.None || element == null && (selectionMode == ElementSelectionMode.Multiple || extended && modifiers != Keys.None))
				return;
			if(selectionMode == ElementSelectionMode.Multiple || extended && (modifiers & Keys.Control) != 0)
				sources = element.IsSelected ? selected.Except(sources).ToList() : selected.Union(sources).ToList();
			else if(extended && (modifiers & Keys.Shift) != 0)
				sources = selected.Union(sources).ToList();
			Apply(sources);
		}
		void Apply(List<object> sources) {
			List<object> old = selected;
			selected = sources;
			Restore();
			if(old.Count != selected.Count || old.Except(selected).Any())
				container.RaiseSelectionChanged();
		}
		/// <summary>
		/// Marks the view's leaves whose sources are selected, and forgets the sources no longer in the view.
		/// </summary>
		void Restore() {
			HashSet<object> present = new HashSet<object>();
			foreach(IInteractiveElement leaf in InteractiveElementHelper.Walk(container.ActualItems).Where(e => !e.IsGroup).ToList()) {
				leaf.IsSelected = selected.Contains(leaf.Source);
				if(leaf.IsSelected)
					present.Add(leaf.Source);
			}
			selected = selected.Where(present.Contains).ToList();
		}
	}
	public class SunburstSelectionController : SelectionController {
		public SunburstSelectionController(InnerSunburst sunburst) : base(sunburst) {
		}
	}
	public class TreeMapSelectionController : SelectionController {
		public TreeMapSelectionController(InnerTreeMap treeMap) : base(treeMap) {
		}
	}
	/// <summary>
	/// Walks the container's elements and returns those under the point, from the outermost to the innermost. An
	/// element missed with the point in its range (a sunburst group's angle) still has its children tried.
	/// </summary>
	public abstract class HitTestController {
		readonly IHitTestableElementsContainer container;
		protected HitTestController(IHitTestableElementsContainer container) {
			this.container = container;
		}
		public IHitTestableElement[] HitTest(Point point) {
			List<IHitTestableElement> result = new List<IHitTestableElement>();
			HitTest(container.HitTestableElements, point, result);
			return result.ToArray();
		}
		static bool HitTest(IEnumerable<IHitTestableElement> elements, Point point, List<IHitTestableElement> result) {
			foreach(IHitTestableElement element in elements) {
				bool inDiapason;
				if(!element.IsHitTestVisible)
					continue;
				bool hit = element.HitTest(point, out inDiapason);
				if(hit)
					result.Add(element);
				if((hit || inDiapason) && (HitTest(element.Children, point, result) || hit))
					return true;
			}
			return false;
		}
	}
	public class SunburstHitTestController : HitTestController {
		public SunburstHitTestController(InnerSunburst sunburst) : base(sunburst) {
		}
	}
	public class TreeMapHitTestController : HitTestController {
		public TreeMapHitTestController(InnerTreeMap treeMap) : base(treeMap) {
		}
	}
	/// <summary>
	/// Turns the mouse into highlighting (per the highlight mode; UpdateHighlighting redraws the highlighted and
	/// selected items over the cached picture), selection clicks and tooltips.
	/// </summary>
	public class InteractionController {
		readonly InnerHierarchicalControlBase control;
		readonly SunburstHighlightMode highlightMode;
		readonly ToolTipController toolTipController = new ToolTipController();
		readonly List<IInteractiveElement> highlighted = new List<IInteractiveElement>();
		IInteractiveElement highlightedElement;
		public InteractionController(InnerHierarchicalControlBase control, SunburstHighlightMode highlightMode) {
			this.control = control;
			this.highlightMode = highlightMode;
		}
		IInteractiveElement ElementAt(Point point) {
			return control.HitTestController.HitTest(point).OfType<IInteractiveElement>().LastOrDefault();
		}
		/// <summary>
		/// Single highlights the element, PathFromRoot it and the groups above it, WholeGroup it and all under it.
		/// </summary>
		public void UpdateHighlightedElement(IInteractiveElement element) {
			if(element == null)
				toolTipController.HideHint();
			if(element == highlightedElement)
				return;
			highlightedElement = element;
			int count = highlighted.Count;
			highlighted.ForEach(e => e.IsHighlighted = false);
			highlighted.Clear();
			if(element != null && highlightMode == SunburstHighlightMode.PathFromRoot)
				InteractiveElementHelper.FindPath(((ISupportSelectionContainer)control).ActualItems, element, highlighted);
			else if(element != null && highlightMode == SunburstHighlightMode.WholeGroup)
				highlighted.AddRange(InteractiveElementHelper.Walk(new[] { element }));
			else if(element != null && highlightMode == SunburstHighlightMode.Single)
				highlighted.Add(element);
			highlighted.ForEach(e => e.IsHighlighted = true);
			if(count + highlighted.Count > 0)
				control.UpdateHighlighting();
		}
		public void OnMouseMove(MouseEventArgs e) {
			UpdateHighlightedElement(ElementAt(e.Location));
			toolTipController.ShowHint(control.ShowToolTips ? control.GetToolTipControlInfo(e.Location) : null, control.Container as Control, e.Location);
		}
		public void OnMouseClick(MouseEventArgs e) {
			control.SelectionController.Select(ElementAt(e.Location), Control.ModifierKeys);
		}
		public void OnMouseLeave(EventArgs e) {
			UpdateHighlightedElement(null);
		}
	}
}
namespace DevExpress.XtraTreeMap {
	/// <summary>
	/// The groups selected when it was taken, each before the groups inside it.
	/// </summary>
	public class SelectedGroupCollection : ReadOnlyCollection<GroupInfo> {
		internal SelectedGroupCollection(IList<GroupInfo> groups) : base(groups) {
		}
	}
}
