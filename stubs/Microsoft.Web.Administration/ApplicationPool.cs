// Stand-in for IIS's Microsoft.Web.Administration ApplicationPool: a pool's name and how often it was recycled.
namespace Microsoft.Web.Administration
{
	public class ApplicationPool
	{
		public string Name { get; set; }
		public int RecycleCount { get; private set; }

		public void Recycle()
		{
			RecycleCount++;
		}
	}
}
