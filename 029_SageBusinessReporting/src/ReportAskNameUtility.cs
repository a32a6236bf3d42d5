/*
 * Looks up a table-set file name for a dictionary extension and file code through a ResolverAgent
 * running in a new TaskSession. It returns true with the resolved full name, or false otherwise.
 * Failures never propagate: a cancelled resolve returns false silently, an unavailable table set
 * shows a message box first, and any other exception is swallowed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Presentation.ELNETIA;
using Sage.Data.ELNETIA;
using Sage.AOF;


namespace Sage.Business.Reporting
{
    /// <summary>
    /// This class is a helper of resolving the data source.
    /// </summary>
    internal static class ReportAskNameUtility
    {
        static public bool ResolveTSFileNameAndFileCode(string fileExtension, int fileCode, out string fileName)
        {
            // fileName stays empty on every path that returns false.
            fileName = "";
            ResolverAgent resolverAgent = new ResolverAgent();
            TableSetResolver resolver = new TableSetResolver();
            TaskSession session = new TaskSession();

            resolver.Code = fileCode;
            resolver.Dictionary = fileExtension;
            resolver.Creatable = false;
            resolver.NoHelp = true;
            resolver.Optional = true;
            resolverAgent.Resolvers.Add(resolver);
            try
            {
                #region bypass ELNETIA bug for master.QXM
                // The QXM extension returns a fixed name before Activate runs, and the finally
                // block still disposes the agent and resolver.
                if (fileExtension == "QXM")
                {
                    fileName = "master.QXM";
                    return true;
                }
                #endregion
                

                resolverAgent.Activate(session);
                if (resolver.IsResolved)
                {
                    fileName = resolver.ResolvedName.FullName;
                    return true;
                }
                else
                {
                    return false;
                }
                
            }
            catch (Exception oe)
            {
                // Cancellation is recognised only on the exception itself or its direct inner
                // exception, not deeper in the chain.
                if (oe is ResolveCancelException || (oe.InnerException!=null && oe.InnerException is ResolveCancelException))
                {
                    return false;
                }
                if (oe is TableSetNotAvailableException || (oe.InnerException != null && oe.InnerException is TableSetNotAvailableException))
                {
                    MessageBox.Show(String.Format("Unable to access the specified file."),
                                    "Ask Data Source", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                } else
                {
                    // firm.QXT/QXM failed to select file caused exception, but no need to tell user
                }

            }
            finally
            {
                // Both objects are disposed on every exit, including the early returns inside try.
                resolverAgent.Dispose();
                resolver.Dispose();
            }
            return false;


        }

    }
}
