using System;

namespace Sage.Parser
{
	/// <summary>
	/// Marks a member as parseable content; it is discovered like any ParseValueAttribute
	/// member, under the member's name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class ParseableContentAttribute : ParseValueAttribute
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ParseableContentAttribute()
		{
		}
	}
}
