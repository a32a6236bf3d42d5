/*
 * Describes how to create a task object: DOT_NET activation from an assembly and type name, or COM
 * activation from a ProgID. The constructor validates the combination at once, so an instance
 * always holds a complete description. CreateTask then builds a task through TypeFactory each time
 * it is called.
 */
using System;
using Sage.Activation;
using Sage.Diagnostics;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Summary description for TaskActivationInfo.
	/// </summary>
	public class TaskActivationInfo
	{
		#region Fields
		private string _activationType;
		private string _assembly;
		private string _type;
		private string _progId;
		#endregion // end Fields

		#region Constructors

		public TaskActivationInfo(string activationType, string assembly, string type, string progId)
		{
			_activationType = activationType;
			_assembly = assembly;
			_type = type;
			_progId = progId;

			// Validate the info
			Validate();
		}
		#endregion // end Constructors

		#region operations
		private void Validate()
		{
			// Example: DOT_NET with an empty type fails here, while COM needs only progId, so
			// assembly and type may be null. Unknown activation types are logged to the event log
			// before the ArgumentException.
			ArgumentValidator.ValidateNonEmptyString(_activationType, "activationType", "ShellTaskActivationInfo");
			switch (_activationType)
			{
				case "DOT_NET":
					ArgumentValidator.ValidateNonEmptyString(_assembly, "assembly", "ShellTaskActivationInfo");
					ArgumentValidator.ValidateNonEmptyString(_type, "type", "ShellActivationInfo");
					break;
				case "COM":
					ArgumentValidator.ValidateNonEmptyString(_progId, "progId", "ShellActivationInfo");
					break;
				default:
                    string message = string.Format(Strings.UnknownActivationTypeFormat, _activationType);
					EventLogger.WriteMessage("ShellActivationInfo", message, MessageType.Error);
					throw new ArgumentException(message, "activationType");
			}
		}
		#endregion // end operations

		#region Methods

		public ITask CreateTask()
		{
			ITask newTask = null;

			try
			{
				// No default case is needed because Validate already rejected other activation
				// types. A created object that does not implement ITask fails the cast inside the
				// try, so it is logged like any other creation error and rethrown.
				switch (_activationType)
				{
					case "DOT_NET":
						newTask = (ITask) TypeFactory.CreateDotNetComponent(_assembly, _type);
						break;
					case "COM":
						newTask = (ITask) TypeFactory.CreateCOMComponent(_progId);
						break;
				}
			}
			catch (Exception ex)
			{
				string message = String.Format(Strings.ErrorCreatingTaskFormat, ex.Message);
				EventLogger.WriteMessage("ShellActivationInfo", message, MessageType.Error);
				throw ex;
			}

			return newTask;
		}
		#endregion // end Methods
	}
}
