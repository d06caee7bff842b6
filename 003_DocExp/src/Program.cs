/*
 * Starts the Windows Forms application with visual styles and runs the main form, passing it the
 * first command-line argument, or null when there is none.
 */
using System;
using System.Windows.Forms;

namespace DocExp
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(CreateMainForm(args));
        }

        public static MainForm CreateMainForm(string[] args)
        {
            return new MainForm(args.Length > 0 ? args[0] : null);
        }
    }
}
