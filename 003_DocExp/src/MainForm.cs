/*
 * Main window of a two-pane file explorer, with drives, folders and files listed on the left and a
 * preview pane on the right. The constructor registers item groups and file types, then finds
 * actions by reflection on ActionAttributes in the executing assembly. ShowFolder rebuilds the
 * list for a path. Activating an item or opening its context menu picks the actions whose group
 * types include the item's group, which the item keeps in its Tag. Each run creates a fresh
 * IAction that calls back into this form, as OpenAction does with ShowFolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DocExp.Attributes;
using DocExp.Controls;
using DocExp.Enums;
using DocExp.Interfaces;
using DocExp.PreviewControls;

namespace DocExp
{
    public class MainForm : Form
    {
        private readonly ListView _ExplorerList = new ListView();
        private readonly Panel _PreviewPane = new Panel();
        /// <summary>
        /// AddItem needs every GroupTypes value it is given to be present here.
        /// </summary>
        private readonly Dictionary<GroupTypes, FileTypeGroup> _Groups = new Dictionary<GroupTypes, FileTypeGroup>();
        /// <summary>
        /// Every FileTypes value that FileType.GetFileType can return must be registered here, or
        /// the lookup in ShowFolder throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<FileTypes, FileType> _FileTypes = new Dictionary<FileTypes, FileType>();
        private readonly List<ActionType> _Actions = new List<ActionType>();

        public ListView ExplorerList
        {
            get { return _ExplorerList; }
        }

        public Panel PreviewPane
        {
            get { return _PreviewPane; }
        }

        public MainForm(string parFolder)
        {
            this.Text = "Document Explorer";
            this.Width = 900;
            this.Height = 600;

            // Header names come from the enum, so Drive gives "Drives", but FolderUp is shown as
            // "Up".
            foreach (GroupTypes groupType in new[] { GroupTypes.Drive, GroupTypes.FolderUp, GroupTypes.Folder, GroupTypes.File })
                _Groups[groupType] = new FileTypeGroup(groupType == GroupTypes.FolderUp ? "Up" : groupType + "s", true, groupType);

            FileTypeGroup files = _Groups[GroupTypes.File];
            AddFileType(FileTypes.msWord, "Word document", "*.doc;*.docx", typeof(WordPreview), files);
            AddFileType(FileTypes.msExcel, "Excel workbook", "*.xls;*.xlsx;*.xlt", typeof(ExcelPreview), files);
            AddFileType(FileTypes.msPpt, "PowerPoint presentation", "*.ppt;*.pptx;*.pps;*.ppsx", typeof(PowerPointPreview), files);
            AddFileType(FileTypes.html, "HTML document", "*.html;*.htm;*.xml", typeof(HtmlPreview), files);
            AddFileType(FileTypes.image, "Image", "*.bmp;*.jpeg;*.jpg;*.gif;*.png;*.tiff", typeof(ImagePreview), files);
            AddFileType(FileTypes.media, "Media file", "*.wmv;*.avi;*.mp3;*.wav;*.wma;*.mid;*.mpg", null, files);
            AddFileType(FileTypes.pdf, "PDF document", "*.pdf", null, files);
            AddFileType(FileTypes.text, "Text document", "*.txt;*.rtf", typeof(TextPreview), files);
            AddFileType(FileTypes.other, "File", "*.*", typeof(TextPreview), files);

            // Any type carrying ActionAttributes must implement IAction and have a public
            // parameterless constructor, because RunAction builds it with Activator.CreateInstance
            // and casts it.
            foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
                foreach (ActionAttributes attribute in type.GetCustomAttributes(typeof(ActionAttributes), false))
                {
                    ActionType action = new ActionType(attribute.ActionName, type, attribute.IsDefaultAction);
                    action.ActionsGroupTypes.AddRange(attribute.ActionsGroupTypes);
                    _Actions.Add(action);
                }

            SplitContainer split = new SplitContainer() { Dock = DockStyle.Fill };
            _ExplorerList.Dock = DockStyle.Fill;
            _ExplorerList.View = View.Details;
            _ExplorerList.FullRowSelect = true;
            _ExplorerList.Columns.Add("Name", 250);
            _ExplorerList.Columns.Add("Type", 140);
            _ExplorerList.ContextMenuStrip = new ContextMenuStrip();
            // The menu is rebuilt each time it opens, for the first selected item; with nothing
            // selected it does not open.
            _ExplorerList.ContextMenuStrip.Opening += (sender, e) =>
            {
                e.Cancel = _ExplorerList.SelectedItems.Count == 0;
                if (!e.Cancel)
                    FillContextMenu(_ExplorerList.ContextMenuStrip, (DocExpListViewItem)_ExplorerList.SelectedItems[0]);
            };
            // Activating an item runs the default action of the first selected item.
            _ExplorerList.ItemActivate += (sender, e) => RunDefaultAction((DocExpListViewItem)_ExplorerList.SelectedItems[0]);
            _PreviewPane.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(_ExplorerList);
            split.Panel2.Controls.Add(_PreviewPane);
            this.Controls.Add(split);
            split.SplitterDistance = 450;

            ShowFolder(parFolder);
        }

        private void AddFileType(FileTypes parKind, string parDescription, string parSearchCriteria, Type parPreviewType, FileTypeGroup parGroup)
        {
            _FileTypes[parKind] = new FileType(parDescription, parSearchCriteria, parPreviewType, parGroup);
        }

        public void ShowFolder(string parFolder)
        {
            // BeginUpdate holds off redrawing until EndUpdate while the list is cleared and
            // refilled.
            _ExplorerList.BeginUpdate();
            _ExplorerList.Items.Clear();
            _ExplorerList.Groups.Clear();
            foreach (FileTypeGroup group in _Groups.Values.Where(g => g.ShowInExplorer))
                _ExplorerList.Groups.Add(new ListViewGroup(group.HeaderName) { Tag = group });

            if (parFolder == null)
            {
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                    AddItem(drive.Name, drive.Name, GroupTypes.Drive, null);
            }
            else
            {
                // GetFullPath resolves a relative path first. At a drive root Parent is null, so
                // the ".." item gets a null path and opening it shows the drives.
                DirectoryInfo parent = new DirectoryInfo(Path.GetFullPath(parFolder)).Parent;
                AddItem("..", parent == null ? null : parent.FullName, GroupTypes.FolderUp, null);
                // Entries are sorted by full path with the default string comparison, which within
                // one folder orders them by name.
                foreach (string folder in Directory.GetDirectories(parFolder).OrderBy(f => f))
                    AddItem(Path.GetFileName(folder), folder, GroupTypes.Folder, null);
                foreach (string file in Directory.GetFiles(parFolder).OrderBy(f => f))
                    AddItem(Path.GetFileName(file), file, GroupTypes.File, _FileTypes[FileType.GetFileType(file)]);
            }
            _ExplorerList.EndUpdate();
        }

        private void AddItem(string parText, string parPath, GroupTypes parGroupType, FileType parFileType)
        {
            FileTypeGroup group = _Groups[parGroupType];
            // FirstOrDefault gives null when ShowInExplorer filtered the group out, which leaves
            // the item ungrouped.
            DocExpListViewItem item = new DocExpListViewItem(parText, _ExplorerList.Groups.Cast<ListViewGroup>().FirstOrDefault(g => g.Tag == group));
            item.Path = parPath;
            item.FileType = parFileType;
            item.Tag = group;
            // The Type column shows the file type's description for files and the group header,
            // such as "Folders", for everything else.
            item.SubItems.Add(parFileType != null ? parFileType.Description : group.HeaderName);
            _ExplorerList.Items.Add(item);
        }

        public IEnumerable<ActionType> GetActions(DocExpListViewItem parItem)
        {
            // Matching uses only the item's group type, so every file gets the same actions
            // whatever its file type.
            return _Actions.Where(a => a.ActionsGroupTypes.Contains(((FileTypeGroup)parItem.Tag).GroupType));
        }

        public void FillContextMenu(ContextMenuStrip parMenu, DocExpListViewItem parItem)
        {
            parMenu.Items.Clear();
            foreach (ActionType action in GetActions(parItem))
            {
                // Each handler captures its own copy of the action along with parItem.
                ActionType current = action;
                parMenu.Items.Add(action.ActionName, null, (sender, e) => RunAction(current, parItem));
            }
        }

        public void RunDefaultAction(DocExpListViewItem parItem)
        {
            // Takes the first default action in discovery order. With OpenAction and
            // PreviewAction, each group type has exactly one, and if none matches nothing happens.
            ActionType action = GetActions(parItem).FirstOrDefault(a => a.IsDefaultAction);
            if (action != null)
                RunAction(action, parItem);
        }

        /// <summary>
        /// A new action object is created for each run, and failures are reported on standard error
        /// instead of reaching the caller.
        /// </summary>
        public void RunAction(ActionType parAction, DocExpListViewItem parItem)
        {
            try
            {
                ((IAction)Activator.CreateInstance(parAction.Action)).Execute(this, parItem);
            }
            catch (Exception ex)
            {
                // A preview that fails leaves the pane as FilePreview left it; the explorer goes on.
                Console.Error.WriteLine(ex.Message);
            }
        }
    }
}
