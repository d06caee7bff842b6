/*
 * Defines one contract: turning an arbitrary object value into its string form.
 */
namespace DevExpress.XtraCharts.Native {
    using DevExpress.XtraCharts.Native.Model;
    using DevExpress.XtraPrinting.Native.LayoutAdjustment;
    #region IJavaScriptObjectConverter
    public interface IJavaScriptObjectConverter {
        string ToString(object value);
    }
    #endregion
}
