using System;

using Sage.AOF;

namespace Sage.Windows.Forms.ELNETIA.Shared {

	/// <summary>
	/// Utility class to activate agents and trap any non-C50CRExceptions
	/// </summary>
	public class AgentActivator {
		/// <summary>
		/// Activates the agent on the given working set
		/// </summary>
		/// <param name="agent">Agent to activate</param>
		/// <param name="ws">Working set</param>
		public static void Activate(IAgent agent, WorkingSet ws) {

            // A null agent or working set makes this a silent no-op; nothing is activated and
            // nothing is reported.
            if ((agent != null) && (ws != null))
            {
                try
                {
                    agent.Activate(ws);
                }
                catch (Exception e)
                {
                    //  This method's purpose is to display non-C50CRExceptions in a standard way. 
                    //  We need to create our own variable of type StandardExceptionHandler to prevent 
                    //  itself from throwing an infinite loop. If the StandardExceptionHandler 
                    //  receives a non-C50CRException, it will not handle it, but rather return a 
                    //  value of false. When this happens, we will throw an exception to the calling agent, 
                    //  and our exception will be equal to the original exception that was caught in the
                    //  withing the StandardExceptionHandler object. 
                    StandardExceptionHandler seh = new StandardExceptionHandler();

                    // A true result means the handler already showed the error, so the exception
                    // is swallowed here and the caller sees a normal return.
                    if (!seh.HandleException(e))
                    {
                        // Rethrows only what the handler declined, with the caught exception kept
                        // as InnerException so its type and stack trace survive for the caller.
                        throw new Exception(e.Message, e);
                    }
                }
            }
		}

		/// <summary>
		/// Activates the agent on the given working set, using the given caption for error messages
		/// </summary>
		/// <param name="agent">Agent to activate</param>
		/// <param name="ws">Working set</param>
		/// <param name="caption">Caption for error messages</param>
		public static void Activate(IAgent agent, WorkingSet ws, string caption) {
            if ((agent != null) && (ws != null))
            {
                try
                {
                    agent.Activate(ws);
                }
                catch (Exception e)
                {
                    // Same flow as the overload above; the caption only changes how the handler
                    // titles the messages it shows.
                    StandardExceptionHandler seh = new StandardExceptionHandler(caption);

                    //  This method's purpose is to display non-C50CRExceptions in a standard way. 
                    //  We need to create our own variable of type StandardExceptionHandler to prevent 
                    //  itself from throwing an infinite loop. If the StandardExceptionHandler 
                    //  receives a non-C50CRException, it will not handle it, but rather return a 
                    //  value of false. When this happens, we will throw an exception to the calling agent, 
                    //  and our exception will be equal to the original exception that was caught in the
                    //  withing the StandardExceptionHandler object. 
                    if (!seh.HandleException(e))
                    {
                        throw new Exception(e.Message, e);
                    }
                }
            }
		}
	}
}
