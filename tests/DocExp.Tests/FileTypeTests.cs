/*
 * Checks that FileType.GetFileType maps a file name to a FileTypes value by its last extension.
 * Case is ignored, and a name without an extension falls to "other".
 */
using DocExp;
using DocExp.Enums;
using Xunit;

namespace DocExp.Tests
{
    public class FileTypeTests
    {
        [Theory]
        [InlineData("letter.docx", FileTypes.msWord)]
        [InlineData("budget.xls", FileTypes.msExcel)]
        [InlineData("talk.pptx", FileTypes.msPpt)]
        [InlineData("index.htm", FileTypes.html)]
        [InlineData("photo.png", FileTypes.image)]
        [InlineData("song.mp3", FileTypes.media)]
        [InlineData("manual.pdf", FileTypes.pdf)]
        [InlineData("notes.txt", FileTypes.text)]
        [InlineData("tool.exe", FileTypes.other)]
        [InlineData("PHOTO.JPG", FileTypes.image)]
        [InlineData("Makefile", FileTypes.other)]
        [InlineData("report.final.v2.doc", FileTypes.msWord)]
        public void GetFileTypeFollowsTheLastExtension(string fileName, FileTypes expected)
        {
            Assert.Equal(expected, FileType.GetFileType(fileName));
        }
    }
}
