using Sage.AOF;
using Sage.Business.ELNETIA;

namespace Sage.Presentation.ELNETIA
{
	/// <summary>
	/// Resolves each of its resolvers in the folder where the session's company keeps that
	/// dictionary's data files.
	/// </summary>
	public class ResolverAgent : Agent
	{
		private ResolverCollection resolvers = new ResolverCollection();

		public ResolverAgent()
		{
		}

		public ResolverCollection Resolvers
		{
			get { return resolvers; }
		}

		protected override void OnActivate()
		{
			FileLocationServices fileLocationServices = new FileLocationServices();
			foreach (TableSetResolver resolver in resolvers)
			{
				resolver.Resolve(fileLocationServices.GetDataFileLocation(resolver.Dictionary));
			}
		}
	}
}
