/*
 * List view item placed in a ListViewGroup at construction that also carries a path string and a
 * FileType; the constructor sets neither.
 */
using System.Windows.Forms;

namespace DocExp.Controls
{
    public class DocExpListViewItem : ListViewItem
    {
        public DocExpListViewItem(string text, ListViewGroup group)
            :base(text, group)
        {
        }

        string _Path;

        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }

        DocExp.FileType _FileType;

        public FileType FileType
        {
            get { return _FileType; }
            set { _FileType = value; }
        }

    }
}
