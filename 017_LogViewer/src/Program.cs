using System;
using System.Windows.Forms;

namespace LogViewer
{
    static class Program
    {
        /// <summary>
        /// Opens the .slg log named on the command line, or one picked in a file dialog.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string fileName = args.Length > 0 ? args[0] : null;
            if (fileName == null)
            {
                using (var dialog = new OpenFileDialog { Filter = "Sage log files (*.slg)|*.slg|All files (*.*)|*.*" })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    fileName = dialog.FileName;
                }
            }

            Application.Run(new LogViewer_Form(fileName));
        }
    }
}
