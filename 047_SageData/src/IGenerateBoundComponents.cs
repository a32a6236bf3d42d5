using System.Data;

namespace Sage.Data
{
	/// <summary>
	/// Interface for generating components by name to a container
	/// </summary>
	public interface IGenerateBoundComponents
	{
		/// <summary>
		/// see LineItemGridBinder.cs for implementation example.
		/// </summary>
		/// <param name="table"></param>
		/// <param name="engine"></param>
		/// <param name="binderObject"></param>
		void Generate(DataTable table, BinderEngine engine, BinderBase binderObject);
	}
}
