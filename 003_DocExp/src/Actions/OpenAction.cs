/*
 * Default action for drives, folders and the up entry: it lists the item's path in the main form.
 */
using DocExp.Attributes;
using DocExp.Controls;
using DocExp.Enums;
using DocExp.Interfaces;

namespace DocExp.Actions
{
    [ActionAttributes(ActionName = "Open", IsDefaultAction = true, ActionsGroupTypes = new[] { GroupTypes.Drive, GroupTypes.Folder, GroupTypes.FolderUp })]
    public class OpenAction : IAction
    {
        public void Execute(MainForm form, DocExpListViewItem item)
        {
            // A null path, as on ".." at a root, lists the drives.
            form.ShowFolder(item.Path);
        }
    }
}
