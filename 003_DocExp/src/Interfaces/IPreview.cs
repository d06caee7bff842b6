/*
 * Contract for controls that display a file given its path.
 */
namespace DocExp.Interfaces
{
   public interface IPreview
    {
        void Preview(string path);
    }
}
