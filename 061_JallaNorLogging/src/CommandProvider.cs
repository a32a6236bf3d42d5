/*
 * Turns a command name into a call string of the form "call <assembly>;<type>;<procedure>" for the
 * IDbCommands contract. The assembly path comes from PathRegistrar each time, while the type name
 * stays fixed.
 */
using System;
using Sage.Data;
using Sage.Data.AOF;
using Sage.Configuration;

namespace JallaNor.Logging
{
    public class CommandProvider : IDbCommands
    {
        readonly string _defaultAssembly = "tsPath://Shared/Sage.MINOVIO.LoggingStoredProcedures.dll";
        readonly string _defaultType = "Sage.MINOVIO.Logging.StoredProcedures";

        public CommandProvider()
        {
        }

        private string DefaultAssembly {
            // Resolved on every access rather than cached, so each Command call runs ResolveUrl
            // again.
            get { return PathRegistrar.ResolveUrl(_defaultAssembly); }
        }

        private string DefaultType {
            get { return _defaultType; }
        }

        public string Command(string commandName)
        {
            // Names that match no case, null included, fall through the switch and return this
            // empty string.
            string cmd = string.Empty;
            switch (commandName)
            {
                // Only the two row queries carry a [!String:@WhereClause] token; the ID, count and
                // delete commands take none.
                case "AllQXMRows":
                    cmd = string.Format("call {0};{1};spGetAllQXMLogs [!String:@WhereClause]", DefaultAssembly, DefaultType);
                    break;
                case "AllQLMRows":
                    cmd = string.Format("call {0};{1};spGetAllQLMLogs [!String:@WhereClause]", DefaultAssembly, DefaultType);
                    break;
                case "AllQLMIDs":
                    cmd = string.Format("call {0};{1};spGetAllQLMLogIDs", DefaultAssembly, DefaultType);
                    break;
                case "QXMCount":
                    cmd = string.Format("call {0};{1};spGetCountAllOldQXMLogs", DefaultAssembly, DefaultType);
                    break;
                case "QXMDeleteAll":
                    cmd = string.Format("call {0};{1};spDeleteAllQXMLogs", DefaultAssembly, DefaultType);
                    break;
            }
            return cmd;
        }
    }
}
