// Stand-in for Microsoft.Office.Interop.Excel: the members ExcelPreview calls, converting through LibreOffice.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlHtml = 44 }

    public enum XlSaveAsAccessMode { xlExclusive = 3 }

    public class ApplicationClass
    {
        readonly OfficeConverter converter = new OfficeConverter("HTML (StarCalc)");

        public ApplicationClass() { Workbooks = new Workbooks(converter); }

        public Workbooks Workbooks { get; private set; }

        public void Quit() { converter.Quit(); }
    }

    public class Workbooks
    {
        readonly OfficeConverter converter;

        internal Workbooks(OfficeConverter converter) { this.converter = converter; }

        /// <summary>
        /// Every argument but filename is ignored in this stub, unlike Excel, which applies options
        /// such as readOnly and password.
        /// </summary>
        public Workbook Open(string filename, object updateLinks, object readOnly, object format, object password,
            object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
            object notify, object converter, object addToMru, object local, object corruptLoad)
        {
            this.converter.Open(filename);
            return new Workbook(this.converter);
        }
    }

    public class Workbook
    {
        readonly OfficeConverter converter;

        internal Workbook(OfficeConverter converter) { this.converter = converter; }

        /// <summary>
        /// fileFormat is ignored and the result is always HTML, whereas Excel saves in the
        /// requested format.
        /// </summary>
        public void SaveAs(object filename, object fileFormat, object password, object writeResPassword,
            object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution,
            object addToMru, object textCodepage, object textVisualLayout, object local)
        {
            converter.SaveAsHtml(filename);
        }
    }
}
