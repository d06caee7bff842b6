// Stand-in for Microsoft Office (Word, Excel, PowerPoint), a host program that does not run here.
// The three applications below hand the conversion to HTML on to LibreOffice (soffice --headless).
using System;
using System.Diagnostics;
using System.IO;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Only msoFalse exists here; Office's MsoTriState also has msoTrue and other values.
    /// </summary>
    public enum MsoTriState { msoFalse = 0 }

    public class OfficeConverter
    {
        readonly string profile = Path.Combine(Path.GetTempPath(), "office-stub-" + Guid.NewGuid().ToString("N"));
        readonly string htmlFilter;

        /// <param name="htmlFilter">LibreOffice's HTML export filter of the application's document kind.</param>
        public OfficeConverter(string htmlFilter) { this.htmlFilter = htmlFilter; }

        public string OpenedFile { get; private set; }

        public void Open(object fileName)
        {
            string path = Path.GetFullPath(Convert.ToString(fileName));
            if (!File.Exists(path))
                throw new FileNotFoundException("The document does not exist.", path);
            OpenedFile = path;
        }

        public void SaveAsHtml(object target)
        {
            string targetPath = Path.GetFullPath(Convert.ToString(target));
            string outDir = Path.Combine(profile, "out");
            Directory.CreateDirectory(outDir);
            var info = new ProcessStartInfo("soffice",
                string.Format("-env:UserInstallation=\"{0}\" --headless --convert-to \"html:{3}\" --outdir \"{1}\" \"{2}\"",
                    new Uri(Path.Combine(profile, "user")).AbsoluteUri, outDir, OpenedFile, htmlFilter))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            string errors;
            using (Process process = Process.Start(info))
            {
                process.StandardOutput.ReadToEnd();
                errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
            }
            string result = Path.Combine(outDir, Path.GetFileNameWithoutExtension(OpenedFile) + ".html");
            if (!File.Exists(result))
                throw new IOException("The document could not be converted to HTML: " + errors);
            string targetDir = Path.GetDirectoryName(targetPath);
            Directory.CreateDirectory(targetDir);
            foreach (string file in Directory.GetFiles(outDir))
            {
                string destination = file == result ? targetPath : Path.Combine(targetDir, Path.GetFileName(file));
                File.Copy(file, destination, true);
                File.Delete(file);
            }
        }

        public void Quit()
        {
            OpenedFile = null;
            if (Directory.Exists(profile))
                Directory.Delete(profile, true);
        }
    }
}
