namespace Sage.Messaging
{
	/// <summary>
	/// The return parameters of a success response.
	/// </summary>
	public interface IReturnParams
	{
		void Add(IReturnParam param);

		/// <summary>The parameter of that name, or null.</summary>
		IReturnParam Find(string name);

		int Count { get; }
	}
}
