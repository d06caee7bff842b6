/*
 * Describes a file type by description, search criteria, preview control type and owning
 * FileTypeGroup, and sorts file names into the FileTypes categories. Sorting takes the text after
 * the last dot and lowercases it. It checks that text against the names of AllowedFileExtensions
 * and maps a known one through a switch, and anything else becomes other. The enum names are the
 * lookup keys, so the enum and the switch must be changed together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocExp.Enums;

namespace DocExp
{
    public class FileType
    {
        private string _Description;
        private FileTypeGroup _Group;
        private string _SearchCriteria;
        /// <summary>
        /// Stored as given; GetFileType does not consult it.
        /// </summary>
        private Type _PreviewType;

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public FileTypeGroup Group
        {
            get { return _Group; }
            set { _Group = value; }
        }

        public string SearchCriteria
        {
            get { return _SearchCriteria; }
            set { _SearchCriteria = value; }
        }

        public Type PreviewType
        {
            get { return _PreviewType; }
            set { _PreviewType = value; }
        }

        /// <summary>
        /// Stores the four values as given, with no validation, so null arguments are kept as null.
        /// </summary>
        public FileType(string parDescription, string parSearchCriteria, Type parPreviewType, FileTypeGroup parGroup)
        {
            this._Description = parDescription;
            this._SearchCriteria = parSearchCriteria;
            this._PreviewType = parPreviewType;
            this._Group = parGroup;
        }

        #region FileGroupType
        /// <summary>
        /// Member names double as the extension strings matched in GetFileType, so each must be
        /// written in lowercase, because the file's extension is lowercased before a case-sensitive
        /// name lookup; a member added here without a matching case in the switch falls through and
        /// returns other.
        /// </summary>
        public enum AllowedFileExtensions
        {
            /// <summary>
            /// .xls
            /// </summary>
            xls,

            /// <summary>
            /// .xlsx
            /// </summary>
            xlsx,

            /// <summary>
            /// .xlt
            /// </summary>
            xlt,

            /// <summary>
            /// .doc
            /// </summary>
            doc,

            /// <summary>
            /// .docx
            /// </summary>
            docx,

            /// <summary>
            /// .xml
            /// </summary>
            xml,

            /// <summary>
            /// .txt
            /// </summary>
            txt,

            /// <summary>
            /// .bmp
            /// </summary>
            bmp,

            /// <summary>
            /// .jpeg
            /// </summary>
            jpeg,

            /// <summary>
            /// .jpg
            /// </summary>
            jpg,

            /// <summary>
            /// .gif
            /// </summary>
            gif,

            /// <summary>
            /// .png
            /// </summary>
            png,

            /// <summary>
            /// .tiff
            /// </summary>
            tiff,

            /// <summary>
            /// .ppt
            /// </summary>
            ppt,

            /// <summary>
            /// .pptx
            /// </summary>
            pptx,

            /// <summary>
            /// .pps
            /// </summary>
            pps,

            /// <summary>
            /// .ppsx
            /// </summary>
            ppsx,

            /// <summary>
            /// .pdf
            /// </summary>
            pdf,

            /// <summary>
            /// .wmv
            /// </summary>
            wmv,

            /// <summary>
            /// .avi
            /// </summary>
            avi,

            /// <summary>
            /// .mp3
            /// </summary>
            mp3,

            /// <summary>
            /// .wav
            /// </summary>
            wav,

            /// <summary>
            /// .wma
            /// </summary>
            wma,

            /// <summary>
            /// .mid
            /// </summary>
            mid,

            /// <summary>
            /// .mpg
            /// </summary>
            mpg,
            
            /// <summary>
            /// .html
            /// </summary>
            html,

            /// <summary>
            /// .htm
            /// </summary>
            htm,

            /// <summary>
            /// .rtf
            /// </summary>
            rtf
        }
        #endregion FileGroupType

        /// <summary>
        /// Returns the category for a file name or path from its last dot-separated piece; fileName
        /// must not be null, since Split is called on it directly.
        /// </summary>
        public static FileTypes GetFileType(string fileName)
        {
            // Splitting on every dot leaves the extension as the last piece: for
            // "report.final.DOCX" the pieces are report, final and DOCX, so DOCX is used. A name
            // with no dot yields itself as the only piece, so "README" is tested whole and ends up
            // as other, and "file." ends in an empty piece and also gives other.
            List<String> lstFileName = new List<string>(fileName.Split('.'));
            int extensionIndex = lstFileName.Count - 1;

            // Builds the names list anew on each call; List.Contains compares ordinally, so the
            // lowercased extension must equal a lowercase member name exactly.
            List<String> allowedExtensions = new List<string>(Enum.GetNames(typeof(FileType.AllowedFileExtensions)));
            // Checking membership first keeps Enum.Parse from throwing on unknown extensions. A
            // dot in a folder name, as in C:\my.dir\notes with no extension, makes the last piece
            // dir\notes, which is not a member and gives other.
            if (allowedExtensions.Contains(lstFileName[extensionIndex].ToLower()))
            {
                // Parse turns the lowercased text back into the enum member: "docx" becomes
                // AllowedFileExtensions.docx and the switch returns msWord.
                switch ((AllowedFileExtensions)Enum.Parse(typeof(AllowedFileExtensions), lstFileName[extensionIndex].ToLower()))
                {
                    case AllowedFileExtensions.xls:
                        return FileTypes.msExcel;
                    case AllowedFileExtensions.xlsx:
                        return FileTypes.msExcel;
                    case AllowedFileExtensions.xlt:
                        return FileTypes.msExcel;
                    case AllowedFileExtensions.doc:
                        return FileTypes.msWord;
                    case AllowedFileExtensions.docx:
                        return FileTypes.msWord;
                    // xml is grouped with html, so FilePreview shows it in an HtmlPreview.
                    case AllowedFileExtensions.xml:
                        return FileTypes.html;
                    case AllowedFileExtensions.txt:
                        return FileTypes.text;
                    case AllowedFileExtensions.bmp:
                        return FileTypes.image;
                    case AllowedFileExtensions.jpeg:
                        return FileTypes.image;
                    case AllowedFileExtensions.jpg:
                        return FileTypes.image;
                    case AllowedFileExtensions.gif:
                        return FileTypes.image;
                    case AllowedFileExtensions.png:
                        return FileTypes.image;
                    case AllowedFileExtensions.tiff:
                        return FileTypes.image;
                    case AllowedFileExtensions.ppt:
                        return FileTypes.msPpt;
                    case AllowedFileExtensions.pptx:
                        return FileTypes.msPpt;
                    case AllowedFileExtensions.pps:
                        return FileTypes.msPpt;
                    case AllowedFileExtensions.ppsx:
                        return FileTypes.msPpt;
                    case AllowedFileExtensions.pdf:
                        return FileTypes.pdf;
                    case AllowedFileExtensions.wmv:
                        return FileTypes.media;
                    case AllowedFileExtensions.avi:
                        return FileTypes.media;
                    case AllowedFileExtensions.mp3:
                        return FileTypes.media;
                    case AllowedFileExtensions.wav:
                        return FileTypes.media;
                    case AllowedFileExtensions.wma:
                        return FileTypes.media;
                    case AllowedFileExtensions.mid:
                        return FileTypes.media;
                    case AllowedFileExtensions.mpg:
                        return FileTypes.media;
                    case AllowedFileExtensions.html:
                        return FileTypes.html;
                    case AllowedFileExtensions.htm:
                        return FileTypes.html;
                    // rtf is grouped with plain text rather than msWord.
                    case AllowedFileExtensions.rtf:
                        return FileTypes.text;
                }
            }
            // Reached for any extension not in the enum, and for a member the switch has no case
            // for.
            return FileTypes.other;
        }
    }
}
