/*
 * Shows modal pickers and returns the chosen path: a WPF open dialog limited to existing zip
 * backups, and a Windows Forms folder browser.
 */
namespace AdminUI.Services
{
    /// <summary>The file and folder pickers; each gives an empty string when cancelled.</summary>
    public class DialogService
    {
        public string OpenFilePath()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Backup files (*.zip)|*.zip", CheckFileExists = true };
            // ShowDialog returns a nullable bool, so only true counts as a choice.
            return dialog.ShowDialog() == true ? dialog.FileName : string.Empty;
        }

        public string SelectFolderPath()
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : string.Empty;
            }
        }
    }
}
