/*
 * Declares three event-handler delegate types, each taking a sender and a specific event-argument
 * object: one for custom callbacks and two for saving and loading callback state.
 */
namespace DevExpress.XtraCharts.Web {
    using System.Web;
    using System.Web.Caching;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using DevExpress.Utils;
    using DevExpress.Utils.Serializing;
    using DevExpress.XtraCharts.Native;
    using DevExpress.XtraPrinting.Native.LayoutAdjustment;
    using DevExpress.Web;
    using DevExpress.XtraPrinting;

    public delegate void CustomCallbackEventHandler(object sender, CustomCallbackEventArgs e);
    public delegate void CallbackStateSaveEventHandler(object sender, CallbackStateSaveEventArgs e);
    public delegate void CallbackStateLoadEventHandler(object sender, CallbackStateLoadEventArgs e);
}
