/*
 * Read-only multiline rich text box whose Preview loads the entire file into Text as plain text,
 * closing the reader once it has read the file.
 */
using System.Windows.Forms;
using System.IO;
using DocExp.Interfaces;

namespace DocExp.PreviewControls
{
    public class TextPreview : RichTextBox, DocExp.Interfaces.IPreview
    {
        public TextPreview()
        {
            this.Multiline = true;
            this.ReadOnly = true;
        }

        public void Preview(string path)
        {
            using (StreamReader sr = new StreamReader(path))
            {
                string template = sr.ReadToEnd();
                this.Text = template;
            }
        }
    }
}
