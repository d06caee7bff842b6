/*
 * WebBrowser that navigates to the given path; a relative path makes the Uri constructor throw.
 */
using System;
using System.Windows.Forms;
using DocExp.Interfaces;

namespace DocExp.PreviewControls
{
    public class HtmlPreview : WebBrowser, DocExp.Interfaces.IPreview
    {
        public void Preview(string path)
        {
            this.Url = new Uri(path);
        }
    }

}
