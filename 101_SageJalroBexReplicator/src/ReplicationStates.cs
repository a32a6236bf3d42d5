/*
 * Replication states as bit flags, so values can be combined; Disabled is zero, meaning no bits.
 */
using System;
using System.ComponentModel;


namespace Sage.JalroBex.Replicator
{
	[Flags]
	public enum ReplicationStates
	{
		[Description("Disabled")]
		Disabled = 0,

		[Description("Stopped")]
		Stopped = 1,

		[Description("Replicating")]
		Replicating = 2,

		[Description("Initializing")]
		Initializing = 4,
	}
}
