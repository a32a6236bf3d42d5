/*
 * Sends every line written through the base string writer to both the threaded form's message
 * display and the error trace. Formatted and blank lines use AddMessage, while a plain line uses
 * AppendMessage.
 */
using Sage.Diagnostics;
using Sage.Windows.Forms.DataMgmt.Utils;
using Sage.IO;


namespace Sage.Windows.Forms.DataMgmt.Installation
{
  public class InstallationGuiWriter : StandardStringWriter
  {
    protected override void DoWriteLine()
    {
      ThreadedFormInvoker.AddMessage( "");
      ErrorTrace.WriteLine( this, "" );
    }

    protected override void DoWriteLine( string format, params object[] arg )
    {
      string message = string.Format( format, arg );
      ThreadedFormInvoker.AddMessage( message );
      ErrorTrace.WriteLine( this,  message );
    }

    protected override void DoWriteLine( string line )
    {
      // Unlike the other overloads, a plain line goes through AppendMessage.
      ThreadedFormInvoker.AppendMessage( line );
      ErrorTrace.WriteLine( this, line );
    }
  }
}
