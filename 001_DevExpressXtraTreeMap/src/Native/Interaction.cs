using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeMap.Native {
	public interface IGroupValueProvider {
		object GroupValue { get; }
	}
	public interface IInteractiveElement {
		IEnumerable<IInteractiveElement> Children { get; }
		bool IsGroup { get; }
		object Source { get; }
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
	public class GroupInfoManager {
		public GroupInfoManager(ISupportSelectionContainer container) {
		}
		public IEnumerable<GroupInfo> Groups { get { throw Pending.Interaction(); } }
		public void ClearGroups() { throw Pending.Interaction(); }
	}
	public abstract class SelectionController {
		public IList SelectedItems { get { throw Pending.Interaction(); } }
		public ElementSelectionMode SelectionMode { get { throw Pending.Interaction(); } set { throw Pending.Interaction(); } }
		public SelectedGroupCollection SelectedGroups { get { throw Pending.Interaction(); } }
	}
	public class SunburstSelectionController : SelectionController {
		public SunburstSelectionController(InnerSunburst sunburst) {
		}
	}
	public abstract class HitTestController {
		public IHitTestableElement[] HitTest(Point point) { throw Pending.Interaction(); }
	}
	public class SunburstHitTestController : HitTestController {
		public SunburstHitTestController(InnerSunburst sunburst) {
		}
	}
	public class InteractionController {
		public InteractionController(InnerHierarchicalControlBase control, SunburstHighlightMode highlightMode) {
		}
		public void UpdateHighlightedElement(IInteractiveElement element) { throw Pending.Interaction(); }
		public void OnMouseMove(MouseEventArgs e) { throw Pending.Interaction(); }
		public void OnMouseClick(MouseEventArgs e) { throw Pending.Interaction(); }
		public void OnMouseLeave(EventArgs e) { throw Pending.Interaction(); }
	}
}
namespace DevExpress.XtraTreeMap {
	using DevExpress.XtraTreeMap.Native;
	public class SelectedGroupCollection : IEnumerable {
		public IEnumerator GetEnumerator() { throw Pending.Interaction(); }
	}
}
