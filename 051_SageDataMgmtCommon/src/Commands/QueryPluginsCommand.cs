/*
 * Lists the available server plugins: it asks the plugin factory for all of them and builds one
 * tab-indented line per non-null plugin with its type id and description. It then passes the lines
 * to ShowConsoleDlg, which shows nothing in interactive mode.
 */
using System;

using System.Collections.Specialized;

using Sage.DataMgmtCommon.Plugin;

using Sage.Parser;

using Sage.Diagnostics;



namespace Sage.DataMgmtCommon.Commands
{

    internal class QueryPluginsCommand : BaseCommand
    {

        public QueryPluginsCommand(CoreParser parser)
            : base(parser)
        {

        }



        public override StringCollection ArgNames
        {

            get
            {

                return new StringCollection

                {

                    StandardCommandArgs.QueryPluginsArgName

                };

            }

        }



        protected override bool ExecFunct()
        {

            System.Collections.ObjectModel.Collection<Sage.DataMgmtCommon.Interfaces.IServerPlugin> plugins = null;

            StringCollection text = new StringCollection();



            try
            {

                plugins = PluginMgrFactory.Factory.CreateServerPlugins();

            }

            catch (Exception exc)
            {

                // The message is added to the text, but the method returns false before any dialog
                // is shown.
                text.Add("\t" + exc.Message);

                return false;
            }



            // A null collection still leads to an empty dialog and a true return.
            if (plugins != null)
            {

                foreach (Sage.DataMgmtCommon.Interfaces.IServerPlugin plugin in plugins)
                {
                    if (plugin == null)
                    {
                        continue;
                    }


                    // For a plugin with type id X and description Y the line reads as a tab
                    // followed by Type = 'X' [Y].
                    string line = string.Format("\tType = '{0}' [{1}]", plugin.PluginTypeId, plugin.Description);

                    text.Add(line);

                }

            }



            this.ShowConsoleDlg("Query Plugins", text);



            return true;

        }

    }

}
