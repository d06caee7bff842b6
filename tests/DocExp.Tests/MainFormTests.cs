/*
 * Drives the main form over a temporary folder holding a subfolder with one text file, plus a text
 * file and a PDF beside it. The checks cover the list rows, the default action for folders, the
 * parent row and files, and the context menu. Rows turns the list into a single string of group
 * header, text and second column per row, so one assertion checks both order and grouping. Each
 * test gets a new form and folder, and Dispose removes both.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocExp.Controls;
using DocExp.PreviewControls;
using Xunit;

namespace DocExp.Tests
{
    public class MainFormTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "docexp-form-" + Guid.NewGuid().ToString("N"));
        readonly MainForm form;

        public MainFormTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "letters"));
            File.WriteAllText(Path.Combine(folder, "letters", "inner.txt"), "inside");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "remember the milk");
            File.WriteAllText(Path.Combine(folder, "manual.pdf"), "%PDF-1.4");
            // The folder is passed the way a command-line argument would be, so the form opens it
            // at start.
            form = Program.CreateMainForm(new[] { folder });
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(folder, true);
        }

        DocExpListViewItem Row(string text)
        {
            // Single fails the test when no row or more than one row has this text.
            return form.ExplorerList.Items.Cast<DocExpListViewItem>().Single(i => i.Text == text);
        }

        string Rows()
        {
            // SubItems[1] is the second column, which holds the type description for files and the
            // group name for the other rows.
            return string.Join("|", form.ExplorerList.Items.Cast<ListViewItem>().Select(i => i.Group.Header + ":" + i.Text + ":" + i.SubItems[1].Text));
        }

        [Fact]
        public void StartListsTheFolderUpRowFoldersAndFiles()
        {
            // The parent row comes first, then folders, then files in name order.
            Assert.Equal("Up:..:Up|Folders:letters:Folders|Files:manual.pdf:PDF document|Files:notes.txt:Text document", Rows());
            // The parent row's path is the temporary directory that holds the test folder, with
            // any trailing '/' trimmed.
            Assert.Equal(Path.GetTempPath().TrimEnd('/'), Row("..").Path);
            Assert.Equal(Path.Combine(folder, "notes.txt"), Row("notes.txt").Path);
            Assert.Equal(typeof(TextPreview), Row("notes.txt").FileType.PreviewType);
        }

        [Fact]
        public void DefaultActionOpensFoldersAndTheParent()
        {
            form.RunDefaultAction(Row("letters"));
            Assert.Equal("Up:..:Up|Files:inner.txt:Text document", Rows());
            form.RunDefaultAction(Row(".."));
            // Going back up lists the parent again, and "letters" is its second row, after "..".
            Assert.Equal("Folders:letters:Folders", Rows().Split('|')[1]);
        }

        [Fact]
        public void DefaultActionPreviewsATextFile()
        {
            form.RunDefaultAction(Row("notes.txt"));
            var preview = Assert.IsType<TextPreview>(form.PreviewPane.Controls[0]);
            Assert.Equal("remember the milk", preview.Text);
        }

        [Fact]
        public void ContextMenuOffersTheActionsOfTheRowsGroup()
        {
            var menu = new ContextMenuStrip();
            // The same menu is filled twice. The second check shows that filling replaces the
            // earlier items instead of adding to them.
            form.FillContextMenu(menu, Row("notes.txt"));
            Assert.Equal(new[] { "Preview" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            form.FillContextMenu(menu, Row("letters"));
            Assert.Equal(new[] { "Open" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
        }

        [Fact]
        public void PreviewOfAFileWithoutPreviewControlSaysSoAndLeavesTheExplorerRunning()
        {
            form.RunDefaultAction(Row("notes.txt"));
            form.RunDefaultAction(Row("manual.pdf"));
            // The earlier text preview must be gone: the pane holds only the label.
            Assert.Equal("Preview not Available", Assert.IsType<Label>(Assert.Single(form.PreviewPane.Controls)).Text);
            form.RunDefaultAction(Row("letters"));
            // The explorer still works after the failed preview. Opening "letters" gives two rows:
            // the parent row and inner.txt.
            Assert.Equal(2, form.ExplorerList.Items.Count);
        }
    }
}
