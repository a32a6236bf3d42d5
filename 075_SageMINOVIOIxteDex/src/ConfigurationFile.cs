using System;
using System.IO;
using System.Text;

namespace Sage.MINOVIO.IxteDex
{
    /// <summary>
    /// The config.ini that the forms viewer is started with (/cfg). One "Key=Value" line per setting;
    /// the "Company=" line is the one Setup reads back to find a company's GUID folder.
    /// </summary>
    public class ConfigurationFile
    {
        private readonly string _path;
        private readonly string _companyId;
        private readonly eOperationMode _mode;
        private readonly string _nonUSEin;

        public ConfigurationFile(string path, string companyId, eOperationMode mode, string nonUSEin)
        {
            _path = path;
            _companyId = companyId;
            _mode = mode;
            _nonUSEin = nonUSEin;
        }

        public eHistoryFilter HistoryFilter { get; set; }

        public string BratalinForm { get; set; }

        public string DataFile { get; set; }

        public string CompanyDirectory { get; set; }

        /// <summary>
        /// Writes the file, creating its folder when missing. Returns false when it can't be written.
        /// </summary>
        public bool WriteConfigurationFile()
        {
            try
            {
                string folder = Path.GetDirectoryName(_path);
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                StringBuilder text = new StringBuilder();
                text.AppendLine(Setup.CONFIG_INI_COMPANY_KEY + _companyId);
                text.AppendLine("NonUSEin=" + _nonUSEin);
                text.AppendLine("Mode=" + _mode);
                text.AppendLine("HistoryFilter=" + HistoryFilter);
                text.AppendLine("Form=" + BratalinForm);
                text.AppendLine("DataFile=" + DataFile);
                text.AppendLine("CompanyDirectory=" + CompanyDirectory);
                File.WriteAllText(_path, text.ToString());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
