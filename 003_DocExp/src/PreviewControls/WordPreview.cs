/*
 * Shows a Word document by having Word save it as HTML in the Internet cache folder and navigating
 * this WebBrowser to that file. Preview chooses a GUID, ConvertDocument writes GUID.html, and
 * Preview rebuilds the same path to load it. Dispose deletes the last file made. Unlike the Excel
 * and PowerPoint converters, this one leaves the thread culture unchanged.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using DocExp.Interfaces;
using System.Reflection;

namespace DocExp.PreviewControls
{
    public class WordPreview : WebBrowser, DocExp.Interfaces.IPreview
    {
        string _htmlPath;

        public void Preview(string path)
        {
            Guid g = Guid.NewGuid();

            ConvertDocument(g, path);
                    // Same folder and GUID as tmpPath in ConvertDocument, made absolute for the
                    // Uri.
                    _htmlPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), g.ToString() + ".html"));
                    this.Url = new Uri(_htmlPath);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Removes only the most recent HTML file, after the browser is disposed.
            if (disposing && _htmlPath != null)
                System.IO.File.Delete(_htmlPath);
        }

        private void ConvertDocument(Guid g, string fileName)
        {
            // 1. Create all the needed paramters for the DLL
            object missing = Missing.Value;
            // Word's interop takes every argument by ref as object, hence these boxed locals.
            object path = fileName;
            object falseValue = false;
            ApplicationClass wordApplication = null;

            try
            {
                // 2. Creates the Word Application and the related the Document
                wordApplication = new ApplicationClass();
                // The third argument, ReadOnly, is false; the rest are omitted with Missing.Value.
                Document doc = wordApplication.Documents.Open(ref path, ref missing, ref falseValue, ref missing, ref missing, ref missing,
                                                   ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                                                   ref missing, ref missing, ref missing, ref missing);

                // 3. saves as the HTML file
                object tmpPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), g.ToString() + ".html");

                object fileFormat = WdSaveFormat.wdFormatHTML;

                doc.SaveAs(ref tmpPath, ref fileFormat, ref missing, ref missing, ref missing, ref missing,
                           ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                           ref missing, ref missing, ref missing, ref missing);
            }
            finally
            {
                // 4. Quit MS Word
                if (wordApplication != null)
                {
                    object saveChanges = false;
                    // SaveChanges false quits Word without saving changes to open documents; this
                    // runs even when Open or SaveAs fails.
                    wordApplication.Quit(ref saveChanges, ref missing, ref missing);
                }
            }
        }
    }

}
