/*
 * Shows an Excel workbook by having Excel save it as HTML in the Internet cache folder and loading
 * that file into this WebBrowser. Preview picks a fresh GUID, ConvertDocument writes GUID.html
 * there, and Preview rebuilds the same path to navigate to it. Dispose deletes the last generated
 * file.
 */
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
        string _htmlPath;

        public void Preview(string path)
        {
            Guid g = Guid.NewGuid();

            ConvertDocument(g, path);
            // Rebuilt from the same folder and GUID as in ConvertDocument; GetFullPath makes it
            // absolute for the Uri.
            _htmlPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), g.ToString() + ".html"));
            this.Url = new Uri(_htmlPath);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Deletes only the most recently generated file, after the browser is disposed.
            if (disposing && _htmlPath != null)
                System.IO.File.Delete(_htmlPath);
        }

        private void ConvertDocument(Guid g, string fileName)
        {
            // 1. Create all the needed paramters for the DLL
            object missing = Missing.Value;
            object falseValue = false;
            ApplicationClass excelDocument = null;

            // Saved so the finally block can restore the thread's culture even if Open or SaveAs
            // throws.
            CultureInfo savedCulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

                // 2. Creates the Excel Application and the related Workbook
                excelDocument = new ApplicationClass();
                // The third argument, ReadOnly, is false; Missing.Value omits the other optional
                // parameters.
                Workbook doc = excelDocument.Workbooks.Open(fileName, missing, falseValue, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);

                // 3. saves as the HTML file
                object tmpPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), g.ToString() + ".html");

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
                    // Asks Excel to quit whether or not conversion succeeded.
                    excelDocument.Quit();
                }

                Thread.CurrentThread.CurrentCulture = savedCulture;
            }
        }
    }

}
