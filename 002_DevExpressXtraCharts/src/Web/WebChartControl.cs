/*
 * ASP.NET control that renders a chart as an inline PNG image, followed by a script that publishes
 * the chart's client object model. The control creates the Chart and owns it. ChartSize feeds both
 * the bitmap and the client model, and GetClientObjectModel builds a fresh ClientChart tree on
 * every call.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Web {
    public class WebChartControl : WebControl, IChartContainer {
        readonly Chart chart;
        public WebChartControl() : base(HtmlTextWriterTag.Div) {
            chart = new Chart();
            Width = Unit.Pixel(300);
            Height = Unit.Pixel(200);
        }
        public Chart Chart { get { return chart; } }
        /// <summary>
        /// Uses only the numeric part of Width and Height, so both are read as pixels.
        /// </summary>
        internal Size ChartSize { get { return new Size((int)Width.Value, (int)Height.Value); } }
        public void SaveToStream(Stream stream) {
            chart.SaveLayout(stream);
        }
        public string GetClientObjectModel() {
            StringBuilder builder = new StringBuilder();
            new ClientChart(this).WriteTo(builder);
            return builder.ToString();
        }
        protected override void RenderContents(HtmlTextWriter writer) {
            using (Bitmap bitmap = chart.CreateBitmap(ChartSize))
            using (MemoryStream stream = new MemoryStream()) {
                bitmap.Save(stream, ImageFormat.Png);
                // The image is embedded as a data URI, so it needs no separate request.
                writer.AddAttribute(HtmlTextWriterAttribute.Src, "data:image/png;base64," + Convert.ToBase64String(stream.ToArray()));
            }
            // Attributes queue for the next RenderBeginTag, so they must be added before the tag
            // they belong to.
            writer.AddAttribute(HtmlTextWriterAttribute.Width, ChartSize.Width.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Height, ChartSize.Height.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
            writer.RenderBeginTag(HtmlTextWriterTag.Script);
            // The id goes through the converter to be quoted and escaped, giving e.g.
            // window["chart1"] = {...};.
            writer.Write("window[" + JavaScriptObjectConverter.Default.ToString(ClientID ?? string.Empty) + "] = " + GetClientObjectModel() + ";");
            writer.RenderEndTag();
        }
    }
    public class CustomCallbackEventArgs : EventArgs {
    }
    public class CallbackStateSaveEventArgs : EventArgs {
    }
    public class CallbackStateLoadEventArgs : EventArgs {
    }
}
