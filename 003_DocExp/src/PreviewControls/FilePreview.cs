/*
 * Chooses and hosts a preview for the entry described by FilePath and GroupType inside a caller's
 * control. Drives, folders and the folder-up entry get a "Preview not Available" label. Files are
 * sorted with FileType.GetFileType and get the matching IPreview control, created by reflection,
 * docked to fill the target and told to render the file.
 */
using System;
using System.Windows.Forms;
using DocExp.Enums;
using System.ComponentModel;
using System.Drawing;

namespace DocExp.PreviewControls
{
    public class FilePreview : Component
    {
        string _filePath;
        GroupTypes _groupType;

        public FilePreview()
        {
            this.GroupType = GroupTypes.File;
        }

        /// <summary>
        /// Adding itself to the container ties this component's disposal to the container's.
        /// </summary>
        public FilePreview(IContainer container)
        {
            container.Add(this);
            this.GroupType = GroupTypes.File;
        }

        public String FilePath
        {
            get
            {
                return this._filePath;
            }
            set
            {
                this._filePath = value;
            }
        }

        public GroupTypes GroupType
        {
            get
            {
                return this._groupType;
            }
            set
            {
                this._groupType = value;
            }
        }

        private Control NoPreview()
        {
            return new Label() { Text = "Preview not Available", BackColor = Color.Transparent };
        }

        public void Preview(Control targetControl)
        {
          // Runs before the group check, so FilePath must be non-null even for drives and folders,
          // or GetFileType throws.
          FileTypes _fileType = FileType.GetFileType(this._filePath);

           // A GroupType outside the four named values matches no case and adds nothing.
           switch (GroupType)
            {
                case GroupTypes.Drive: 
                    targetControl.Controls.Add(NoPreview());
                    break;
                case GroupTypes.Folder: 
                    targetControl.Controls.Add(NoPreview());
                    break;
                case GroupTypes.FolderUp: 
                    targetControl.Controls.Add(NoPreview());
                    break;
               case GroupTypes.File:
                    Type previewType = this.GetType();
                    switch (_fileType)
                    {
                        case (FileTypes.msWord):
                            previewType = typeof(WordPreview);
                            break;
                        case (FileTypes.msExcel):
                            previewType = typeof(ExcelPreview);
                            break;
                        case (FileTypes.msPpt):
                            previewType = typeof(PowerPointPreview);
                            break;
                        case (FileTypes.html):
                            previewType = typeof(HtmlPreview);
                            break;
                        case (FileTypes.image):
                            previewType = typeof(ImagePreview);
                            break;
                        case (FileTypes.text):
                            TextPreview txtPrev = new TextPreview();
                            previewType = txtPrev.GetType();

                            txtPrev.Preview(this._filePath);
                            break;
                        // Files with unrecognised extensions are shown as raw text.
                        case (FileTypes.other):
                            previewType = typeof(TextPreview);
                            break;
                        // Reached for pdf and media, which get the label and skip creation.
                        default:
                            targetControl.Controls.Add(NoPreview());
                            return;
                    }

                    // CreateInstance needs a public parameterless constructor, and the chosen type
                    // must implement IPreview and derive from Control for both casts to succeed.
                    var obj = (DocExp.Interfaces.IPreview)Activator.CreateInstance(previewType);
                    targetControl.Controls.Add((Control)obj);
                    // The control just added is last in the collection, so this docks the new
                    // preview to fill the target.
                    targetControl.Controls[targetControl.Controls.Count - 1].Dock = DockStyle.Fill;

                    try
                    {
                        obj.Preview(this._filePath);
                    }
                    catch (Exception ex)
                    {
                        // The failed preview control stays in place; the label is added beside it
                        // before the exception goes back to the caller.
                        targetControl.Controls.Add(NoPreview());
                        throw ex;
                    }
                    break;
            }

        }

    }

}
