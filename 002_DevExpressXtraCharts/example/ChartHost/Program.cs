// A host for the chart designer's HTTP handler: it does the part of the web framework's HTTP module, which is not
// served here. It listens on 127.0.0.1 at the port given as the first argument (or in CHART_HOST_PORT, else 8080),
// answers "/" with a page holding a rendered chart, and hands every other request that ChartHandler claims to it.
// Query string and form arguments are passed on; the handler URL-decodes "arg" once more, as a browser client sends it.
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Web;
using DevExpress.XtraCharts.Web.Designer.Native;

namespace ChartHost {
    static class Program {
        static int Main(string[] args) {
            // The command-line argument wins over the environment variable, and 8080 is used only
            // when both are missing; int.Parse throws on a non-numeric value before anything
            // listens.
            int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("CHART_HOST_PORT") ?? "8080");
            DataTable sales = CreateSales();
            // The same table is registered for the handler before the first request and also feeds
            // the page rendered for "/".
            ChartHandler.dataSources["sales"] = sales;
            ChartHandler handler = new ChartHandler();
            using (HttpListener listener = new HttpListener()) {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                Console.WriteLine("Listening on http://127.0.0.1:{0}/", port);
                // GetContext blocks until a request arrives, and requests are served one at a time
                // on this thread, so a slow request delays the next one.
                while (listener.IsListening)
                    Serve(listener.GetContext(), handler, sales);
            }
            return 0;
        }
        static DataTable CreateSales() {
            DataTable table = new DataTable("Sales");
            table.Columns.Add("Month", typeof(string));
            table.Columns.Add("Amount", typeof(double));
            string[] months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun" };
            double[] amounts = { 12, 15, 11, 18, 21, 19 };
            for (int i = 0; i < months.Length; i++)
                table.Rows.Add(months[i], amounts[i]);
            return table;
        }
        static string RenderPage(DataTable sales) {
            WebChartControl chart = new WebChartControl { ID = "chart" };
            Series series = new Series("Amount", new LineSeriesView());
            foreach (DataRow row in sales.Rows)
                series.Points.Add(new SeriesPoint(row["Month"], (double)row["Amount"]));
            // The indicator averages three points at a time: the Jan to Mar window gives (12 + 15
            // + 11) / 3 ≈ 12.67.
            series.Indicators.Add(new SimpleMovingAverage { PointsCount = 3 });
            chart.Chart.Series.Add(series);
            chart.Chart.Titles.Add(new DockableTitle { Text = "Sales" });
            StringWriter html = new StringWriter();
            html.Write("<!DOCTYPE html><html><head><title>Chart</title></head><body>");
            chart.RenderControl(new HtmlTextWriter(html));
            html.Write("</body></html>");
            return html.ToString();
        }
        static void Serve(HttpListenerContext listenerContext, ChartHandler handler, DataTable sales) {
            HttpListenerRequest request = listenerContext.Request;
            try {
                if (request.Url.AbsolutePath == "/") {
                    Answer(listenerContext.Response, 200, "text/html", RenderPage(sales));
                    return;
                }
                // The leading "?" is removed and the body is added after "&", so query and form
                // arguments form one query string: "?a=1" with body "arg=x" gives "a=1&arg=x". The
                // body is read with the encoding the request declares.
                string query = request.Url.Query.TrimStart('?');
                if (request.HasEntityBody)
                    using (StreamReader body = new StreamReader(request.InputStream, request.ContentEncoding))
                        query += (query.Length > 0 ? "&" : string.Empty) + body.ReadToEnd();
                StringWriter output = new StringWriter();
                // The request URL is passed without its query, and the handler's output is
                // collected in the StringWriter to be sent afterwards.
                HttpContext context = new HttpContext(new HttpRequest(string.Empty, request.Url.GetLeftPart(UriPartial.Path), query), new HttpResponse(output));
                // A request the handler does not claim gets a 404, and ProcessRequest is not run.
                if (!handler.RequestRecipient(context.Request)) {
                    Answer(listenerContext.Response, 404, "text/plain", "Not found");
                    return;
                }
                handler.ProcessRequest(context);
                Answer(listenerContext.Response, context.Response.StatusCode, context.Response.ContentType, output.ToString());
            } catch (Exception e) {
                Answer(listenerContext.Response, 500, "text/plain", e.Message);
            }
        }
        static void Answer(HttpListenerResponse response, int statusCode, string contentType, string text) {
            // ContentLength64 is the UTF-8 byte count, not the character count, and it is set
            // before the body is written; Close ends the response.
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = statusCode;
            response.ContentType = contentType + "; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
