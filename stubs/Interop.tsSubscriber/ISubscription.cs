// Stand-in for the product's subscriber interfaces (interop assembly Interop.tsSubscriber), which are
// not available here: an entry of the company's subscriber table, with the members its callers use.
using Interop.tsComUtils;

namespace Interop.tsSubscriber
{
	public interface ISubscription
	{
		string PublishingApplicationID { get; set; }

		string PublishingApplicationCategory { get; set; }

		string ClassID { get; set; }

		string InterfaceID { get; set; }

		UseWith UseWith { get; set; }

		string SubscribingApplicationID { get; set; }

		string SubscribingObjectDescription { get; set; }

		/// <summary>Loads the entry whose fields named by the pairs hold their values; throws when there is none.</summary>
		void Load(PairCollection keys);

		/// <summary>Starts a new entry, saved by Save.</summary>
		void New();

		void Save();

		/// <summary>Deletes the loaded entry.</summary>
		void Delete();
	}
}
