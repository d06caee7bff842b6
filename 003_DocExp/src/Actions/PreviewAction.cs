/*
 * Default action for files: it clears the preview pane and previews the selected file there.
 */
using DocExp.Attributes;
using DocExp.Controls;
using DocExp.Enums;
using DocExp.Interfaces;
using DocExp.PreviewControls;

namespace DocExp.Actions
{
    [ActionAttributes(ActionName = "Preview", IsDefaultAction = true, ActionsGroupTypes = new[] { GroupTypes.File })]
    public class PreviewAction : IAction
    {
        public void Execute(MainForm form, DocExpListViewItem item)
        {
            // Disposing a control removes it from the pane, so index 0 reaches the next control
            // each time.
            while (form.PreviewPane.Controls.Count > 0)
                form.PreviewPane.Controls[0].Dispose();

            FilePreview filePreview = new FilePreview();
            filePreview.FilePath = item.Path;
            // Tag holds the FileTypeGroup that MainForm.AddItem set.
            filePreview.GroupType = ((FileTypeGroup)item.Tag).GroupType;
            filePreview.Preview(form.PreviewPane);
        }
    }
}
