/*
 * Shows a PowerPoint presentation by having PowerPoint save it as HTML in the Internet cache
 * folder, then navigating this WebBrowser to it. Preview picks a GUID, ConvertDocument writes
 * GUID.html, and Preview rebuilds the identical path to load it. Dispose deletes the last file
 * created.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.PowerPoint;
using System.Reflection;
using System.Windows.Forms;
using DocExp.Interfaces;
using System.Threading;
using System.Globalization;

namespace DocExp.PreviewControls
{
    public class PowerPointPreview : WebBrowser, DocExp.Interfaces.IPreview
    {
        string _htmlPath;

        public void Preview(string path)
        {
            Guid g = Guid.NewGuid();

            ConvertDocument(g, path);
                    // Must match tmpPath in ConvertDocument exactly, or the browser is pointed at
                    // a file that was never written.
                    _htmlPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), g.ToString() + ".html"));
                    this.Url = new Uri(_htmlPath);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Only the latest file is removed, after the browser itself is disposed.
            if (disposing && _htmlPath != null)
                System.IO.File.Delete(_htmlPath);
        }

        private void ConvertDocument(Guid g, string fileName)
        {
            // 1. Create all the needed paramters for the DLL
            var missing = Missing.Value;

            var tmpPath = string.Empty;

           ApplicationClass pptApplication = null;

           // Saved so finally can restore the caller's culture after the en-US switch, even if
           // conversion throws.
           CultureInfo savedCulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

                // 2. Creates the PowerPoint Application and the related the Presentation document
                pptApplication = new ApplicationClass();
                // msoFalse for ReadOnly, Untitled and WithWindow opens the file writable, keeps
                // its title and shows no window.
                Presentation doc = pptApplication.Presentations.Open(fileName, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse);

                // 3. saves as the HTML file
                tmpPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), g.ToString() + ".html");
                // The third argument, EmbedTrueTypeFonts, is msoFalse.
                doc.SaveAs(tmpPath, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsHTML, Microsoft.Office.Core.MsoTriState.msoFalse);
            }
            finally
            {
                // 4. Quit PowerPoint
                if (pptApplication != null)
                {
                    // Called on success and failure alike once the application object exists.
                    pptApplication.Quit();
                }

                Thread.CurrentThread.CurrentCulture = savedCulture;
            }
        }

    }

}
