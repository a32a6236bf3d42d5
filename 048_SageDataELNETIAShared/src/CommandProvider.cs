using Sage.Data.AOF;

namespace Sage.Data.ELNETIA.Shared
{
#region using directives

  using System;
  using System.Configuration;

#endregion

  public class CommandProvider : IDbCommands
  {
    #region fields
    /// <summary>
    /// These tsPath URLs are not resolved at construction; the properties below resolve them on
    /// every read.
    /// </summary>
    private string _defaultDataAssembly = "tsPath://Shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll";
    private string _defaultSystemAssembly = "tsPath://Shared/Sage.Data.ELNETIA.Shared.SystemStoredProcedures.dll";
    private string _defaultType = "Sage.Data.ELNETIA.Shared.StoredProcedures";
    #endregion fields

    #region IDbCommands Members

    public CommandProvider()
    {
    }

    public string Command(string commandName)
    {
      // Stays empty for any name no case matches, including null, since a null string falls
      // through to default.
      string result = "";
      switch (commandName)
      {
        case "FileExistsNonCorruptOnly":
          // Traced: "FileExistsNonCorruptOnly" gives "call <resolved data
          // assembly>;Sage.Data.ELNETIA.Shared.StoredProcedures;spFileExistsZZFileScanData
          // [!String:@filename] [!String:@extension]"; each bracket pairs a parameter type with
          // its name.
          result = String.Format("call {0};{1};spFileExistsZZFileScanData [!String:@filename] [!String:@extension]", DefaultDataAssembly, DefaultType);
          break;
        case "FileExistsCorruptOnly":
          result = String.Format("call {0};{1};spFileExistsZZFileScanCorruptData [!String:@filename] [!String:@extension]", DefaultDataAssembly, DefaultType);
          break;
        case "FileIsNamed":
          result = String.Format("call {0};{1};spFileIsNamed [!String:@fileAbbreviation]", DefaultDataAssembly, DefaultType);
          break;
        case "EnableNamedFile":
          result = String.Format("call {0};{1};spEnableNamedFile [!String:@fileAbbreviation] [!Boolean:@enable]", DefaultDataAssembly, DefaultType);
          break;
        case "ApplicationInstalled":
          // This is the only case that uses the system assembly rather than the data assembly.
          result = String.Format("call {0};{1};spApplicationInstalled [!String:@abbr]", DefaultSystemAssembly, DefaultType);
          break;
        case "InterfaceActive":
          result = String.Format("call {0};{1};spInterfaceActive [!String:@sourceApp] [!String:@destApp]", DefaultDataAssembly, DefaultType);
          break;
        case "GetApplicationInterface":
          result = String.Format("call {0};{1};spApplicationInterface [!String:@abbr]", DefaultDataAssembly, DefaultType);
          break;
        case "GetAllInterfaceSettings":
          result = String.Format("call {0};{1};spAllInterfaces", DefaultDataAssembly, DefaultType);
          break;
        // field command section count stored procs
        case "GetFieldCodeSectionCount":
          // Field codes and sections are declared UInt16, so these commands expect values from 0
          // to 65535.
          result = String.Format("call {0};{1};spFieldCodeSectionCount [!UInt16:@fieldCode]", DefaultDataAssembly, DefaultType);
          break;
        case "GetFieldCodeSections":
          result = String.Format("call {0};{1};spFieldCodeSections [!UInt16:@fieldCode]", DefaultDataAssembly, DefaultType);
          break;
        case "GetFieldCodeSectionLength":
          result = String.Format("call {0};{1};spFieldCodeSectionLength [!UInt16:@fieldCode] [!UInt16:@fieldSection]", DefaultDataAssembly, DefaultType);
          break;
        default:
          break;
      }
      return result;
    }

    #endregion IDbCommands Members

    #region properties

    private string DefaultDataAssembly
    {
      // Resolves on each access, so two Command calls may embed different paths if the
      // registration changes.
      get { return Sage.Configuration.PathRegistrar.ResolveUrl(_defaultDataAssembly); }
    }

    private string DefaultSystemAssembly
    {
      get { return Sage.Configuration.PathRegistrar.ResolveUrl(_defaultSystemAssembly); }
    }

    private string DefaultType
    {
      // Returned unresolved, because it is a type name rather than a path.
      get { return _defaultType; }
    }

    #endregion properties

  }

} //namespace
