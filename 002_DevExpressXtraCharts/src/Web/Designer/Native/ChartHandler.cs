/*
 * Serves the chart designer's HTTP requests to DXXCD.axd and picks the work from the actionKey
 * request value. A chart request carries URL-encoded JSON with a chart layout, width and height.
 * The handler renders that layout to a PNG and returns it base64-encoded inside a JSON result,
 * along with the indexes of incompatible views. A field-list request names a data source held in
 * the static dataSources map and gets back that source's properties as JSON nodes.
 * RequestRecipient decides which requests reach ProcessRequest.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Xml;
using DevExpress.Data.Browsing;
using DevExpress.Data.Browsing.Design;
using DevExpress.Web;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Web;
using DevExpress.XtraCharts.Web.Internal;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native.WebClientUIControl.DataContracts;
using DevExpress.XtraReports.Native.Data;

namespace DevExpress.XtraCharts.Web.Designer.Native {
    public class ChartHandler : IHttpHandlerSubscriber {
        /// <summary>
        /// Static, so every request shares it; field-list requests look up their Id here, and an Id
        /// not found in it gets no response body.
        /// </summary>
        public static Dictionary<string, object> dataSources = new Dictionary<string, object>();
        private bool IsCorrectRequestPath(string path) {
            // Case-insensitive suffix match, so "/app/dxxcd.AXD" qualifies as well as
            // "/DXXCD.axd".
            return path.EndsWith("DXXCD.axd", StringComparison.OrdinalIgnoreCase);
        }
        private bool IsCorrectAction(string actionKeyValue) {
            // Only these two values are handled by ProcessRequest; any other actionKey, including
            // a missing one (null), is rejected.
            return (actionKeyValue == "chart" || actionKeyValue == "fieldList");
        }
        public void ProcessRequest(HttpContext context) {
            HttpRequest request = context.Request;
            HttpResponse response = context.Response;
            // Clearing first drops any buffered output, so the body holds only the JSON written
            // below; if neither branch writes, the response is left empty.
            response.Clear();
            if (request["actionKey"] == "chart") {
                // The argument is URL-decoded and then turned into UTF-8 bytes because the JSON
                // reader below works on a byte array.
                string decodeChart = HttpUtility.UrlDecode(request["arg"]);
                byte[] byteChart = Encoding.UTF8.GetBytes(decodeChart);
                ChartLayout frontChart;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(ChartLayout));
                // Maximum quotas lift the reader's default size limits, so a large layout is not
                // rejected while being read.
                using(XmlDictionaryReader reader = JsonReaderWriterFactory.CreateJsonReader(byteChart, 0, byteChart.Length, Encoding.UTF8, XmlDictionaryReaderQuotas.Max, null)) {
                    frontChart = (ChartLayout)serializer.ReadObject(reader, false);
                    // A layout equal to the empty JSON object "{}" is skipped, leaving the cleared
                    // response with no body.
                    if(frontChart.Chart != "{}") {
                        using(PreviewChartContainer previewChartContainer = PreviewChartContainer.CreateFromContract(frontChart)) {
                            using(Bitmap bitmap = previewChartContainer.CreateBitmap()) {
                                using(MemoryStream ms = new MemoryStream()) {
                                    bitmap.Save(ms, ImageFormat.Png);
                                    // GetBuffer returns the whole backing array, which can be
                                    // longer than the bytes written, so only ms.Length bytes are
                                    // encoded; the same bound is applied when the JSON text is
                                    // read back below.
                                    string base64String = Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
                                    int[] indexes = previewChartContainer.GetIndexesOfIncompatibleViews();
                                    JsonResultWrapper<RenderedChart> jsonResult = new JsonResultWrapper<RenderedChart>() {
                                        Success = true,
                                        Result = new RenderedChart {
                                            Image = base64String,
                                            Indexes = indexes
                                        }
                                    };
                                    var responseSerializer = new DataContractJsonSerializer(typeof(JsonResultWrapper<RenderedChart>));
                                    using(var memStream = new MemoryStream()) {
                                        responseSerializer.WriteObject(memStream, jsonResult);
                                        string result = Encoding.UTF8.GetString(memStream.GetBuffer(), 0, (int)memStream.Length);
                                        response.StatusCode = 200;
                                        response.Write(result);
                                        response.ContentType = "application/json";
                                        // End finishes the response right after the JSON, so
                                        // nothing later in the request pipeline is appended to the
                                        // body.
                                        response.End();
                                    }
                                }
                            }
                        }
                    }
                }
            } else if(request["actionKey"] == "fieldList") {
                string arg = HttpUtility.UrlDecode(request["arg"]);
                var byteArg = Encoding.UTF8.GetBytes(arg);
                var argSerializer = new DataContractJsonSerializer(typeof(FieldListRequest));
                using(XmlDictionaryReader argReader = JsonReaderWriterFactory.CreateJsonReader(byteArg, 0, byteArg.Length, Encoding.UTF8, XmlDictionaryReaderQuotas.Max, null)) {
                    var parsedArg = (FieldListRequest)argSerializer.ReadObject(argReader, false);
                    object originalDataSource;
                    // Both a non-null Id and a source registered under it are required; otherwise
                    // nothing is written.
                    if(parsedArg.Id != null && dataSources.TryGetValue(parsedArg.Id, out originalDataSource)) {
                        var dataContextService = new DataContextServiceBase();
                        var dataContextOptions = new DataContextOptions(true, false);
                        GetPropertiesEventArgs eArgs = null;
                        using(var provider = new DataSortedPropertiesProvider(dataContextService.CreateDataContext(dataContextOptions), dataContextService)) {
                            // The properties arrive through the callback, which stores its event
                            // args in eArgs; the next statement reads eArgs at once, so it depends
                            // on the callback having run by then.
                            provider.GetListItemProperties(originalDataSource, parsedArg.DataMember, (_, e) => eArgs = e);
                            // Each property becomes one node; IsList is true for list-typed or
                            // complex properties, and Specifics is sent as its ToString text.
                            FieldListNode[] fieldList = eArgs.Properties.Select(x => new FieldListNode {
                                Name = x.Name,
                                DisplayName = x.DisplayName,
                                IsList = x.IsListType || x.IsComplex,
                                Specifics = x.Specifics.ToString()
                            }).ToArray();
                            JsonResultWrapper<FieldListNode[]> jsonResult = new JsonResultWrapper<FieldListNode[]> {
                                Success = true,
                                Result = fieldList
                            };
                            var serializer = new DataContractJsonSerializer(typeof(JsonResultWrapper<FieldListNode[]>));
                            using(var memStream = new MemoryStream()) {
                                serializer.WriteObject(memStream, jsonResult);
                                string serializedResult = Encoding.UTF8.GetString(memStream.GetBuffer(), 0, (int)memStream.Length);
                                response.StatusCode = 200;
                                response.Write(serializedResult);
                                response.ContentType = "application/json";
                                response.End();
                            }
                        }
                    }
                }
            }
        }
        public bool RequestRecipient(HttpRequest request) {
            // Both checks must pass: for example, /DXXCD.axd with actionKey=fieldList matches, but
            // the same path with actionKey=save does not.
            return IsCorrectRequestPath(request.Path) && IsCorrectAction(request["actionKey"]);
        }
        public SessionStateBehavior SessionStateBehavior {
            get { return SessionStateBehavior.Default; }
        }
    }
}
