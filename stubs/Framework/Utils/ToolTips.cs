// Stand-in for the framework's tooltip controller (DevExpress.Utils.ToolTipController): shows a ToolTipControlInfo's
// text by the pointer over a control, through a WinForms ToolTip.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils {
	/// <summary>
	/// The hint stays while the pointer is over the same object with the same text; another object moves it, no info
	/// hides it. A control not on screen shows nothing.
	/// </summary>
	public class ToolTipController {
		ToolTip toolTip;
		Control control;
		ToolTipControlInfo active;
		public void ShowHint(ToolTipControlInfo info, Control control, Point location) {
			if(info == null || control == null || !control.IsHandleCreated || !control.Visible) {
				HideHint();
				return;
			}
			if(active != null && this.control == control && Equals(active.Object, info.Object) && active.Text == info.Text)
				return;
			HideHint();
			if(toolTip == null)
				toolTip = new ToolTip();
			this.control = control;
			active = info;
			toolTip.Show(info.Text, control, location.X + 12, location.Y + 20);
		}
		public void HideHint() {
			if(control != null)
				toolTip.Hide(control);
			control = null;
			active = null;
		}
	}
}
