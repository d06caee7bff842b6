using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using DocExp.Interfaces;
using System.Threading;
using System.Globalization;

namespace DocExp.PreviewControls
{
    public class ExcelPreview : WebBrowser, DocExp.Interfaces.IPreview
    {
        public void Preview(string path)
        {
            Guid g = Guid.NewGuid();

            ConvertDocument(g, path);
            this.Url = new Uri(System.IO.Path.GetFullPath(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + g.ToString() + ".html"));
        }

        private void ConvertDocument(Guid g, string fileName)
        {
            // 1. Create all the needed paramters for the DLL
            object missing = Missing.Value;
            object falseValue = false;
            ApplicationClass excelDocument = null;

            CultureInfo savedCulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

                // 2. Creates the Excel Application and the related Workbook
                excelDocument = new ApplicationClass();
                Workbook doc = excelDocument.Workbooks.Open(fileName, missing, falseValue, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);

                // 3. saves as the HTML file
                object tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + g.ToString() + ".html";

                object fileFormat = XlFileFormat.xlHtml;

                doc.SaveAs(tmpPath, fileFormat,
                           missing, missing, missing, missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive,
                           missing, missing, missing, missing, missing);
            }
            finally
            {
                // 4. Quit MS Excel
                if (excelDocument != null)
                {
                    excelDocument.Quit();
                }

                Thread.CurrentThread.CurrentCulture = savedCulture;
            }
        }
    }

}
