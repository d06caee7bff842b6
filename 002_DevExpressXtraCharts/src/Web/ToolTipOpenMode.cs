/*
 * Chooses whether a tooltip opens on hover or click.
 */
namespace DevExpress.XtraCharts.Web {
    public enum ToolTipOpenMode { OnHover, OnClick }
}
