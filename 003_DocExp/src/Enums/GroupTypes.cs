/*
 * Kinds of explorer entries; each value is a distinct power of two.
 */
namespace DocExp.Enums
{
    public enum GroupTypes
    {
        Drive = 1,
        Folder = 2,
        FolderUp = 4,
        File = 8
    }
}
