// Stand-in for Microsoft.Office.Interop.Word: the members WordPreview calls, converting through LibreOffice.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatHTML = 8 }

    public class ApplicationClass
    {
        readonly OfficeConverter converter = new OfficeConverter("HTML (StarWriter)");

        public ApplicationClass() { Documents = new Documents(converter); }

        public Documents Documents { get; private set; }

        /// <summary>
        /// The ref arguments are ignored: no document is saved on quit, unlike Word, which follows
        /// saveChanges.
        /// </summary>
        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument) { converter.Quit(); }
    }

    public class Documents
    {
        readonly OfficeConverter converter;

        internal Documents(OfficeConverter converter) { this.converter = converter; }

        /// <summary>
        /// Every argument but fileName is ignored in this stub, unlike Word, which applies options
        /// such as passwordDocument, readOnly and format.
        /// </summary>
        public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles,
            ref object passwordDocument, ref object passwordTemplate, ref object revert, ref object writePasswordDocument,
            ref object writePasswordTemplate, ref object format, ref object encoding, ref object visible,
            ref object openAndRepair, ref object documentDirection, ref object noEncodingDialog, ref object xmlTransform)
        {
            converter.Open(fileName);
            return new Document(converter);
        }
    }

    public class Document
    {
        readonly OfficeConverter converter;

        internal Document(OfficeConverter converter) { this.converter = converter; }

        /// <summary>
        /// fileFormat and the other options are ignored; the output is always HTML, whereas Word
        /// saves in the requested format.
        /// </summary>
        public void SaveAs(ref object fileName, ref object fileFormat, ref object lockComments, ref object password,
            ref object addToRecentFiles, ref object writePassword, ref object readOnlyRecommended, ref object embedTrueTypeFonts,
            ref object saveNativePictureFormat, ref object saveFormsData, ref object saveAsAOCELetter, ref object encoding,
            ref object insertLineBreaks, ref object allowSubstitutions, ref object lineEnding, ref object addBiDiMarks)
        {
            converter.SaveAsHtml(fileName);
        }
    }
}
