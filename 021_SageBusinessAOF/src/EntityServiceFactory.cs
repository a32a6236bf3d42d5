using Sage.AOF;

namespace Sage.Business.AOF
{
	/// <summary>
	/// Gives the entity service of a session.
	/// </summary>
	public static class EntityServiceFactory
	{
		public static IEntityService Create(ISession session)
		{
			return new SageEntityService(session);
		}
	}
}
