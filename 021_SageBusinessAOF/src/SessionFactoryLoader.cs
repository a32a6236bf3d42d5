using System;
using System.Reflection;
using Sage.AOF;

namespace Sage.Business.AOF
{
	/// <summary>
	/// Gives a session outside a task: from the session factory that the 'Components' metadata
	/// lists under "SessionFactory".
	/// </summary>
	public static class SessionFactoryLoader
	{
		private const string SessionFactoryName = "SessionFactory";

		public static ISession GetSession()
		{
			object factory = SageEntityService.CreateComponentFromName(SessionFactoryName);
			if (factory == null)
				throw new InvalidOperationException("No SessionFactory in the Components metadata.");
			return factory.GetType().GetMethod("GetSession", Type.EmptyTypes).Invoke(factory, null) as ISession;
		}
	}
}
