using System;
using System.Reflection;
using System.Resources;

namespace Sage.AOF
{
	/// <summary>
	/// Creates the agents of a plug-in assembly by name. The named resources map an agent name to
	/// the full name of its type in that assembly.
	/// </summary>
	public class ResourceAgentFactory
	{
		private readonly ResourceManager _resources;
		private readonly Assembly _assembly;

		public ResourceAgentFactory(string resourceName, Assembly assembly)
		{
			_resources = new ResourceManager(resourceName, assembly);
			_assembly = assembly;
		}

		public IAgent CreateAgent(string agentName)
		{
			string typeName = _resources.GetString(agentName);
			if (typeName == null)
				throw new ArgumentException(agentName, "agentName");
			return (IAgent)_assembly.CreateInstance(typeName, false);
		}
	}
}
