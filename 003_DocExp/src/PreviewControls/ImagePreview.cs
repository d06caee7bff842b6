/*
 * PictureBox that shows an image file zoomed to fit while keeping its aspect ratio. Preview sets
 * the new image before disposing the old one, and Dispose releases the current image, which frees
 * the file handle FromFile holds.
 */
using System.Windows.Forms;
using DocExp.Interfaces;

namespace DocExp.PreviewControls
{
    public class ImagePreview : PictureBox, DocExp.Interfaces.IPreview
    {
        public ImagePreview()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
        }

        public void Preview(string path)
        {
            System.Drawing.Image previous = this.Image;
            this.Image = System.Drawing.Image.FromFile(path);
            if (previous != null)
                previous.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.Image != null)
                this.Image.Dispose();
            base.Dispose(disposing);
        }
    }

}
