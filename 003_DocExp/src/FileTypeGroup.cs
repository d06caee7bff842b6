/*
 * Data holder pairing a header name, a ShowInExplorer flag and a GroupTypes value; the constructor
 * stores all three unchecked and each stays writable afterwards. FileType refers to one of these
 * as its Group.
 */
using DocExp.Enums;

namespace DocExp
{
    public class FileTypeGroup
    {
        private string _HeaderName;
        private bool _ShowInExplorer;
        private GroupTypes _GroupType;

        public string HeaderName
        {
            get { return _HeaderName; }
            set { _HeaderName = value; }
        }

        public bool ShowInExplorer
        {
            get { return _ShowInExplorer; }
            set { _ShowInExplorer = value; }
        }

        public GroupTypes GroupType
        {
            get { return _GroupType; }
            set { _GroupType = value; }
        }

        public FileTypeGroup(string parHeaderName, bool parShowInExplorer, GroupTypes parGroupType)
        {
            this._HeaderName = parHeaderName;
            this._ShowInExplorer = parShowInExplorer;
            this._GroupType = parGroupType;
        }

    }
}
