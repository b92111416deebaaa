/*
 * Enables visual styles and GDI+ text drawing, then runs the download form on a single-threaded
 * apartment thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace AppShareDownloadListItem
{
    static class Program
    {
        /// <summary>
        /// Opens the download form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new AppShareDownloadListItem());
        }
    }
}
