/*
 * Contract of every menu action; MainForm makes a new instance for each run.
 */
using DocExp.Controls;

namespace DocExp.Interfaces
{
    public interface IAction
    {
        void Execute(MainForm form, DocExpListViewItem item);
    }
}
