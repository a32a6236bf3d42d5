/*
 * Gives each ReplicationState a display string and sorts the states into running and not running.
 */
using System;

namespace AdminUI.Models
{
	public static class ReplicationStateExtensions 
	{
		public static string Description(this ReplicationState value)
		{
			switch (value)
			{
				case ReplicationState.None:
					return "None";
				case ReplicationState.Stopped:
					return "Stopped";
				case ReplicationState.Scheduled:
					return "Scheduled";
				case ReplicationState.Starting:
					return "Starting";
				case ReplicationState.Initializing:
					return "Initializing";
				case ReplicationState.Replicating:
					return "Replicating";
			}

			// Thrown for any value not named above, such as an integer cast to ReplicationState.
			throw new ArgumentOutOfRangeException("value", value, null);
		}

		/// <summary>
		/// Starting and Initializing already count as running, while Scheduled does not; unnamed
		/// values throw, as in Description.
		/// </summary>
		public static bool IsRunning(this ReplicationState value)
		{
			switch (value)
			{
				case ReplicationState.None:
				case ReplicationState.Stopped:
				case ReplicationState.Scheduled:
					return false; // is not running

				case ReplicationState.Starting:
				case ReplicationState.Initializing:
				case ReplicationState.Replicating:
					return true; // is running
			}

			throw new ArgumentOutOfRangeException("value", value, null);
		}
	}
}
