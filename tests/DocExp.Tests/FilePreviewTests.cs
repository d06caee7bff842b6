/*
 * Checks which preview control FilePreview places in a panel for each kind of path. Text, image
 * and Office files are checked, and drives and folders get a plain label. Each test instance works
 * in its own temporary folder, created in the constructor and deleted with its contents in
 * Dispose. The Office cases check the HTML page the conversion writes to the internet cache
 * folder, then delete that page.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocExp.Enums;
using DocExp.PreviewControls;
using Xunit;

namespace DocExp.Tests
{
    public class FilePreviewTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps tests from sharing files.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "docexp-tests-" + Guid.NewGuid().ToString("N"));

        public FilePreviewTests() { Directory.CreateDirectory(folder); }

        public void Dispose() { Directory.Delete(folder, true); }

        static Panel Preview(string path, GroupTypes groupType)
        {
            var panel = new Panel();
            new FilePreview { FilePath = path, GroupType = groupType }.Preview(panel);
            return panel;
        }

        [Fact]
        public void TextFileShowsItsText()
        {
            string path = Path.Combine(folder, "notes.txt");
            File.WriteAllText(path, "first line\nsecond line");
            // The text preview is read from the last control in the panel, not the first.
            var preview = Assert.IsType<TextPreview>(Preview(path, GroupTypes.File).Controls.Cast<Control>().Last());
            Assert.Equal("first line\nsecond line", preview.Text);
        }

        [Fact]
        public void ImageFileShowsTheImage()
        {
            string path = Path.Combine(folder, "dot.png");
            using (var bitmap = new Bitmap(3, 2))
                bitmap.Save(path, ImageFormat.Png);
            var preview = Assert.IsType<ImagePreview>(Preview(path, GroupTypes.File).Controls[0]);
            Assert.Equal(new Size(3, 2), preview.Image.Size);
            Image first = preview.Image;
            // Previewing again loads a second image. Both images must be released when the control
            // is disposed.
            preview.Preview(path);
            Image second = preview.Image;
            preview.Dispose();
            // On a disposed System.Drawing.Image, reading Width throws ArgumentException. That is
            // how the test detects the disposal.
            Assert.Throws<ArgumentException>(() => first.Width);
            Assert.Throws<ArgumentException>(() => second.Width);
        }

        [Theory]
        [InlineData("wordsample.docx", typeof(WordPreview), "Quarterly report")]
        [InlineData("sheetsample.xlsx", typeof(ExcelPreview), "Annapurna apples")]
        [InlineData("slidesample.pptx", typeof(PowerPointPreview), "Zanzibar")]
        public void OfficeDocumentIsConvertedToHtml(string sample, Type previewType, string text)
        {
            // The sample documents are read from a Samples folder in the test output directory.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Samples", sample);
            // Going back one second leaves room for coarse file timestamps, so a page written
            // right after the start still counts.
            DateTime start = DateTime.Now.AddSeconds(-1);
            var panel = Preview(path, GroupTypes.File);
            Assert.IsType(previewType, panel.Controls[0]);
            // Single requires that exactly one GUID-named HTML page was written since the start.
            string page = Directory.GetFiles(Path.GetFullPath(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + "."), "*.html")
                .Where(f => Guid.TryParse(Path.GetFileNameWithoutExtension(f), out _) && File.GetLastWriteTime(f) >= start)
                .Single();
            // The page is deleted even when the text is missing, so it does not disturb later
            // runs.
            try { Assert.Contains(text, File.ReadAllText(page)); }
            finally { File.Delete(page); }
        }

        [Theory]
        [InlineData(GroupTypes.Drive)]
        [InlineData(GroupTypes.Folder)]
        [InlineData(GroupTypes.FolderUp)]
        public void DrivesAndFoldersHaveNoPreview(GroupTypes groupType)
        {
            var label = Assert.IsType<Label>(Preview(Path.GetTempPath(), groupType).Controls[0]);
            Assert.Equal("Preview not Available", label.Text);
        }
    }
}
