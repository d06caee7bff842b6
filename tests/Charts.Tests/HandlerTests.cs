/*
 * Tests for ChartHandler that build a fake HttpContext, run ProcessRequest into a StringWriter and
 * read the JSON answer back with DataContractJsonSerializer. They cover chart rendering to a PNG
 * preview with the incompatible series reported, the field list of a data source registered in the
 * handler's static dataSources, which requests the handler claims by path and action, and a round
 * trip from chart to layout JSON and back. Each request goes through CreateContext and Process,
 * and the shared CreateChart model keeps the chart and layout tests on the same three-series
 * chart.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Web;
using DevExpress.XtraCharts.Web.Designer.Native;
using DevExpress.XtraPrinting.Native.WebClientUIControl.DataContracts;
using Xunit;

namespace Charts.Tests {
	public class HandlerTests {
		static HttpContext CreateContext(string path, string actionKey, string arg, StringWriter output) {
			// arg is URL-encoded twice because HttpRequest decodes the query string once, so the
			// value the handler reads from QueryString still carries one layer of encoding.
			string query = "actionKey=" + actionKey + "&arg=" + HttpUtility.UrlEncode(HttpUtility.UrlEncode(arg));
			return new HttpContext(new HttpRequest(string.Empty, "http://127.0.0.1" + path, query), new HttpResponse(output));
		}
		static string Process(string actionKey, string arg) {
			StringWriter output = new StringWriter();
			// Requests go to the handler's own path, so the route checked in
			// HandlerClaimsOnlyItsPathAndActions is the one used here.
			new ChartHandler().ProcessRequest(CreateContext("/DXXCD.axd", actionKey, arg, output));
			return output.ToString();
		}
		static T Read<T>(string json) {
			return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(json)));
		}
		/// <summary>
		/// Three series: Line (index 0) with two dated points and a trend line, Bar (index 1), and
		/// Pie (index 2); the title holds quotes so the layout JSON must escape them.
		/// </summary>
		static WebChartControl CreateChart() {
			WebChartControl control = new WebChartControl();
			Series line = new Series("Line", new LineSeriesView());
			line.Points.Add(new SeriesPoint(new DateTime(2020, 1, 1), 3.5));
			line.Points.Add(new SeriesPoint(new DateTime(2020, 2, 1), 4.25));
			line.Indicators.Add(new TrendLine { Name = "T" });
			control.Chart.Series.Add(line);
			Series bar = new Series("Bar", new SideBySideBarSeriesView { BarWidth = 0.5 });
			bar.Points.Add(new SeriesPoint(new DateTime(2020, 1, 1), 2.0));
			control.Chart.Series.Add(bar);
			Series pie = new Series("Pie", new PieSeriesView());
			pie.Points.Add(new SeriesPoint("A", 1.0));
			control.Chart.Series.Add(pie);
			control.Chart.Titles.Add(new DockableTitle { Text = "a \"quoted\" title" });
			return control;
		}
		static string SaveLayout(WebChartControl control) {
			MemoryStream stream = new MemoryStream();
			control.SaveToStream(stream);
			return Encoding.UTF8.GetString(stream.ToArray());
		}
		[Fact]
		public void ChartRequestAnswersPreviewImageAndIncompatibleSeries() {
			// Chart carries the layout JSON as a quoted string value, not a nested object, as the
			// empty-chart request at the end of this test also shows.
			string arg = "{\"Chart\":" + JavaScriptObjectConverter.Default.ToString(ChartLayoutJsonSerializer.GenerateChartLayoutJson(CreateChart())) + ",\"width\":320,\"height\":240}";
			JsonResultWrapper<RenderedChart> result = Read<JsonResultWrapper<RenderedChart>>(Process("chart", arg));
			Assert.True(result.Success);
			// Only the Pie series, index 2, is expected to be reported as incompatible with the
			// line and bar views.
			Assert.Equal(new[] { 2 }, result.Result.Indexes);
			// Image is a base64 PNG drawn at the width and height sent in the request, 320 by 240.
			using (Bitmap image = new Bitmap(new MemoryStream(Convert.FromBase64String(result.Result.Image)))) {
				Assert.Equal(ImageFormat.Png.Guid, image.RawFormat.Guid);
				Assert.Equal(new Size(320, 240), image.Size);
			}
			// A layout with no chart content gives an empty response body instead of a JSON
			// result.
			Assert.Equal(string.Empty, Process("chart", "{\"Chart\":\"{}\",\"width\":320,\"height\":240}"));
		}
		[Fact]
		public void FieldListRequestAnswersColumnsOfRegisteredDataSource() {
			DataTable table = new DataTable();
			table.Columns.Add("Product", typeof(string));
			table.Columns.Add("Amount", typeof(double));
			table.Columns.Add("Count", typeof(int));
			table.Columns.Add("Date", typeof(DateTime));
			// dataSources is static, so this registration under the Id "sales" stays visible to
			// later requests and other tests.
			ChartHandler.dataSources["sales"] = table;
			FieldListNode[] nodes = Read<JsonResultWrapper<FieldListNode[]>>(Process("fieldList", "{\"Id\":\"sales\"}")).Result;
			// Fields come back sorted by name, with Specifics named from the column type: double
			// gives Float, int gives Integer, DateTime gives Date and string gives String.
			Assert.Equal(new[] { "Amount Float", "Count Integer", "Date Date", "Product String" }, nodes.Select(n => n.Name + " " + n.Specifics));
			// An Id that is not registered gives an empty response body.
			Assert.Equal(string.Empty, Process("fieldList", "{\"Id\":\"unknown\"}"));
		}
		[Fact]
		public void HandlerClaimsOnlyItsPathAndActions() {
			ChartHandler handler = new ChartHandler();
			StringWriter output = new StringWriter();
			// The path check ignores case and the folder before the file name, so "/app/dxxcd.axd"
			// is claimed.
			Assert.True(handler.RequestRecipient(CreateContext("/app/dxxcd.axd", "fieldList", "{}", output).Request));
			Assert.False(handler.RequestRecipient(CreateContext("/app/other.axd", "chart", "{}", output).Request));
			// The right path alone is not enough: an action other than those the handler answers,
			// here "save", is refused.
			Assert.False(handler.RequestRecipient(CreateContext("/DXXCD.axd", "save", "{}", output).Request));
		}
		[Fact]
		public void LayoutJsonRoundTripGivesTheSameChart() {
			WebChartControl chart = CreateChart();
			string json = ChartLayoutJsonSerializer.GenerateChartLayoutJson(chart);
			WebChartControl loaded = ChartLayoutJsonSerializer.CreateChartFromJson(json);
			// The saved XML layouts must match, and regenerating the JSON and the client object
			// model from the loaded chart must give the same results as from the original.
			Assert.Equal(SaveLayout(chart), SaveLayout(loaded));
			Assert.Equal(json, ChartLayoutJsonSerializer.GenerateChartLayoutJson(loaded));
			Assert.Equal(chart.GetClientObjectModel(), loaded.GetClientObjectModel());
		}
	}
}
