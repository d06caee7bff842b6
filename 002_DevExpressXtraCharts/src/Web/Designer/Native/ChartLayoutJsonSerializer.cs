/*
 * Converts chart layouts between JSON and the XML that charts save and load, and defines the JSON
 * contract that the designer's chart requests are read into.
 */
using DevExpress.XtraCharts.Native;
using DevExpress.XtraPrinting.Native.WebClientUIControl;
using System.IO;
using System.Runtime.Serialization;

namespace DevExpress.XtraCharts.Web.Designer.Native {
    public static class ChartLayoutJsonSerializer {
        public static string GenerateChartLayoutJson(WebChartControl chart) {
            MemoryStream xmlStream = new MemoryStream();
            chart.SaveToStream(xmlStream);
            // The layout is written as XML first, then that stream is converted to JSON.
            return JsonConverter.XmlToJson(xmlStream, true);
        }
        public static WebChartControl CreateChartFromJson(string json) {
            byte[] bytes = JsonConverter.JsonToXml(json, true);
            using (var stream = new MemoryStream(bytes)) {
                // A fresh control receives the layout through its IChartContainer chart.
                WebChartControl chart = new WebChartControl();
                ((IChartContainer)chart).Chart.LoadLayout(stream);
                return chart;
            }
        }
    }
    [DataContract]
    public class ChartLayout {
        /// <summary>
        /// Holds the layout text; the handler treats "{}" as nothing to render.
        /// </summary>
        [DataMember(Name = "Chart")]
        public string Chart { get; set; }
        [DataMember(Name = "width")]
        public float Width { get; set; }
        [DataMember(Name = "height")]
        public float Height { get; set; }
        public ChartLayout() {
        }
    }
}
