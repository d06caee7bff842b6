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
            this.Image = System.Drawing.Image.FromFile(path);
        }
    }

}
