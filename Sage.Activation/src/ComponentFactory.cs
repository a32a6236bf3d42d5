namespace Sage.Activation
{
	/// <summary>
	/// Creates components typed to the interface the caller expects.
	/// </summary>
	public static class ComponentFactory
	{
		/// <summary>
		/// Creates the component that <paramref name="activationInfo"/> names. A component that
		/// does not implement <typeparamref name="T"/> gives an InvalidCastException.
		/// </summary>
		public static T CreateComponent<T>(ComponentActivationInfo activationInfo)
		{
			return (T)TypeFactory.CreateDotNetComponent(activationInfo.AssemblyName, activationInfo.TypeName, activationInfo.Codebase);
		}
	}
}
