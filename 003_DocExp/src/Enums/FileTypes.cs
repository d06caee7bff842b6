/*
 * Broad file categories that GetFileType maps extensions to, with other as fallback.
 */
namespace DocExp.Enums
{
    public enum FileTypes
    {
        msWord,
        msExcel,
        msPpt,
        html,
        image,
        media,
        pdf,
        text,
        other
    }
}
