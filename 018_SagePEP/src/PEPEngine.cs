using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using Sage.PEP.Properties;

namespace Sage.PEP
{
  /// <summary>
  /// Product Enhancement Program engine: reads the PEP settings file (key=value lines in the data
  /// folder), compares the installed product versions (PEP registry key) with the last reported ones,
  /// collects the data as XML and posts it to the settings' target URL.
  /// </summary>
  public class PEPEngine
  {
    private const string RESULT_SUCCESS = "UPLOAD_OK";

    private readonly Dictionary<string, string> settings = new Dictionary<string, string>();
    private string applicationId = string.Empty;
    private string checkType = string.Empty;
    private string pepXml = string.Empty;

    /// <summary>Re-reads the settings file.</summary>
    public void GetPEPSettings()
    {
      settings.Clear();
      string file = SettingsFile();
      if (file != null && File.Exists(file))
      {
        foreach (string line in File.ReadAllLines(file))
        {
          int equals = line.IndexOf('=');
          if (equals > 0)
          {
            settings[line.Substring(0, equals)] = line.Substring(equals + 1);
          }
        }
      }
    }

    /// <summary>True when the installed accounting version is the one last reported.</summary>
    public bool CompareMINOVIOVersions()
    {
      return ReportMINOVIOVersion() == Setting(Resources.CurrentMINOVIOAccountingVersion);
    }

    /// <summary>True when the installed estimating version is the one last reported.</summary>
    public bool CompareEstVersions()
    {
      return ReportEstVersion() == Setting(Resources.CurrentMINOVIOEstimatingVersion);
    }

    public string ReportMINOVIOVersion()
    {
      return PepRegistryValue(Resources.CurrentMINOVIOAccountingVersion);
    }

    public string ReportEstVersion()
    {
      return PepRegistryValue(Resources.CurrentMINOVIOEstimatingVersion);
    }

    /// <summary>The customer declined PEP ("CustomerOptOut" = 1 in the PEP registry key).</summary>
    public bool GetCustomerOptOut()
    {
      return PepRegistryValue("CustomerOptOut") == "1";
    }

    /// <summary>PEP is turned off on this machine ("Disable" = 1 in the PEP registry key).</summary>
    public bool GetPEPRegistryDisable()
    {
      return PepRegistryValue("Disable") == "1";
    }

    /// <summary>PEP is turned off for everyone by the settings file ("GloballyDisabled=1").</summary>
    public bool GetPEPGloballyDisabled()
    {
      return Setting("GloballyDisabled") == "1";
    }

    /// <summary>PEP is stopped for this application: its id is listed in the settings' "Stopped" line.</summary>
    public bool GetPEPStopped()
    {
      string id = GetApplicationId();
      foreach (string stopped in Setting("Stopped").Split(','))
      {
        if (stopped.Trim().Length > 0 && stopped.Trim() == id)
        {
          return true;
        }
      }
      return false;
    }

    public string GetApplicationId()
    {
      return Setting(Resources.MINOVIOAppId);
    }

    public void SetApplicationId(string id)
    {
      applicationId = id ?? string.Empty;
    }

    public void CollectPEPData(string pepCheckType)
    {
      CollectPEPData(pepCheckType, string.Empty, string.Empty, string.Empty, 0, 0, string.Empty);
    }

    /// <summary>Builds the XML that UploadPEPData sends; the migration values are only written for migration tracking.</summary>
    public void CollectPEPData(string pepCheckType, string migrationType, string migrationSource, string migrationTarget,
      short failureCount, short successCount, string migrationResult)
    {
      checkType = pepCheckType;
      XmlDocument document = new XmlDocument();
      XmlElement root = document.CreateElement("PEPData");
      document.AppendChild(root);
      root.SetAttribute("ApplicationId", applicationId);
      root.SetAttribute("Check", pepCheckType);
      root.SetAttribute("Machine", Environment.MachineName);
      root.SetAttribute("OperatingSystem", Environment.OSVersion.VersionString);
      root.SetAttribute("Collected", DateTime.UtcNow.ToString("o"));
      AddElement(root, "AccountingVersion", ReportMINOVIOVersion());
      AddElement(root, "EstimatingVersion", ReportEstVersion());
      if (pepCheckType == Resources.MigrationTracking)
      {
        XmlElement migration = AddElement(root, "Migration", string.Empty);
        migration.SetAttribute("Type", migrationType);
        migration.SetAttribute("Source", migrationSource);
        migration.SetAttribute("Target", migrationTarget);
        migration.SetAttribute("Failures", failureCount.ToString());
        migration.SetAttribute("Successes", successCount.ToString());
        AddElement(migration, "Result", migrationResult);
      }
      pepXml = document.OuterXml;
    }

    public string GetPEPXml()
    {
      return pepXml;
    }

    /// <summary>
    /// Posts the collected XML to the target URL and returns the reply ("UPLOAD_OK" on success) or
    /// the error text. After a successful version check the reported version is stored.
    /// </summary>
    public string UploadPEPData()
    {
      string url = Setting(Resources.TargetURL);
      if (url.Length == 0)
      {
        return "No target URL in the PEP settings.";
      }
      string result;
      try
      {
        using (WebClient client = new WebClient())
        {
          client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
          result = Encoding.UTF8.GetString(client.UploadData(url, Encoding.UTF8.GetBytes(pepXml))).Trim();
        }
      }
      catch (WebException x)
      {
        return x.Message;
      }

      if (result == RESULT_SUCCESS)
      {
        if (checkType == Resources.AccountingCheck)
        {
          settings[Resources.CurrentMINOVIOAccountingVersion] = ReportMINOVIOVersion();
          PutPEPSettings();
        }
        else if (checkType == Resources.EstimatingCheck)
        {
          settings[Resources.CurrentMINOVIOEstimatingVersion] = ReportEstVersion();
          PutPEPSettings();
        }
      }
      return result;
    }

    private void PutPEPSettings()
    {
      string file = SettingsFile();
      if (file != null)
      {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, string> setting in settings)
        {
          lines.Add(setting.Key + "=" + setting.Value);
        }
        File.WriteAllLines(file, lines);
      }
    }

    private static XmlElement AddElement(XmlElement parent, string name, string text)
    {
      XmlElement element = parent.OwnerDocument.CreateElement(name);
      element.InnerText = text;
      parent.AppendChild(element);
      return element;
    }

    private string Setting(string key)
    {
      string value;
      return settings.TryGetValue(key, out value) ? value : string.Empty;
    }

    private static string PepRegistryValue(string name)
    {
      using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Resources.PepSubKey))
      {
        return key == null ? string.Empty : key.GetValue(name, string.Empty).ToString();
      }
    }

    /// <summary>The settings file in the first data folder set under the product key, as for PEPInProgress.txt.</summary>
    private static string SettingsFile()
    {
      using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Resources.SolvinorSubKey))
      {
        if (key == null)
        {
          return null;
        }
        foreach (string name in new[] { Resources.LocalAppDataDirectory, Resources.WorkstationAppDataDirectory, Resources.AppDataDirectory })
        {
          string folder = key.GetValue(name, string.Empty).ToString();
          if (folder.Length > 0)
          {
            return folder + Resources.PEPSettingsFile;
          }
        }
        return null;
      }
    }
  }
}
