// Stand-in for Microsoft.Office.Interop.PowerPoint: the members PowerPointPreview calls, converting through LibreOffice.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSaveAsFileType { ppSaveAsHTML = 12 }

    public class ApplicationClass
    {
        readonly OfficeConverter converter = new OfficeConverter("impress_html_Export");

        public ApplicationClass() { Presentations = new Presentations(converter); }

        public Presentations Presentations { get; private set; }

        public void Quit() { converter.Quit(); }
    }

    public class Presentations
    {
        readonly OfficeConverter converter;

        internal Presentations(OfficeConverter converter) { this.converter = converter; }

        /// <summary>
        /// readOnly, untitled and withWindow are ignored in this stub, unlike PowerPoint, which
        /// applies them.
        /// </summary>
        public Presentation Open(string fileName, MsoTriState readOnly, MsoTriState untitled, MsoTriState withWindow)
        {
            converter.Open(fileName);
            return new Presentation(converter);
        }
    }

    public class Presentation
    {
        readonly OfficeConverter converter;

        internal Presentation(OfficeConverter converter) { this.converter = converter; }

        /// <summary>
        /// The format arguments are ignored and the output is always HTML, whereas PowerPoint saves
        /// as fileFormat asks.
        /// </summary>
        public void SaveAs(string fileName, PpSaveAsFileType fileFormat, MsoTriState embedTrueTypeFonts)
        {
            converter.SaveAsHtml(fileName);
        }
    }
}
