using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TORTEZA.FileSystemUIComponent.View;

[assembly: InternalsVisibleTo("Tests")]

namespace TORTEZA.FileSystemUIComponent
{
    /// <summary>
    /// The start of DMG Viewer.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Shows the splash, then runs the main window (the demo version).
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new Splash().ShowDialog();
            Application.Run(new FileSystemUIComponent());
        }
    }
}
