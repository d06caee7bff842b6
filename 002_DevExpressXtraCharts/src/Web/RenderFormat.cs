/*
 * Lists the two chart render formats: PNG and SVG.
 */
namespace DevExpress.XtraCharts.Web {
    public enum RenderFormat { Png, Svg }
}
