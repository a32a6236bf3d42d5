namespace Sage.Activation
{
	/// <summary>
	/// How the object named by an activation node is created. The task XML spells DotNet as
	/// "DOT_NET"; the names below are what the shell writes back through ToString().
	/// </summary>
	public enum ActivationType
	{
		/// <summary>A .NET type, from Assembly, Type and an optional Codebase.</summary>
		DotNet,
		/// <summary>A COM class, from ProgID.</summary>
		COM,
		/// <summary>A .NET type of an assembly beside the shell; Codebase only when it lies elsewhere.</summary>
		LocalAssembly
	}
}
