using System;

namespace Sage.AOF
{
	/// <summary>
	/// Names the working-set values an agent reads (comma-separated) and their types.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class AgentInputAttribute : Attribute
	{
		private readonly string[] _names;
		private readonly string[] _types;

		public AgentInputAttribute(string names, string types)
		{
			_names = names.Split(',');
			_types = types.Split(',');
		}

		public string[] Names
		{
			get { return _names; }
		}

		public string[] Types
		{
			get { return _types; }
		}
	}
}
