namespace Sage.Business.Reporting
{
	/// <summary>
	/// A list of report entries that can be filtered by group.
	/// </summary>
	public interface IReportElementInfoCollection
	{
        // adds an element to the collection
        void Add(IReportElementInfo item);

		#region Properties
        IReportElementInfo this[int index]
        {
            get;
        }

        #endregion
		// Get the element count
        int Count();

		//return found IReportElementInfo, if not returns null;
		IReportElementInfo Find(string activityId);

		//gets for specific category
		IReportElementInfoCollection GetElementsByCategory(string category);
	}
}
