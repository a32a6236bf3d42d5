using System;

using System.Data;
using System.Collections.Specialized;

namespace Sage.Windows.Forms.ELNETIA
{
    /// <summary>
    /// Interface for REviewPageUIElement
    /// </summary>
    public interface IReviewPage
    {
        /// <summary>
        /// number of entities
        /// </summary>
        Int32 NumberOfEntities
        {
            get;
        }
        /// <summary>
        /// data type
        /// </summary>
        string DataType
        {
            get;
        }
        /// <summary>
        /// The max number of entities recommended
        /// </summary>
        Int32 RecommendedMax 
        { 
            // Upper limit on the number of entities in a single move, for comparison with
            // NumberOfEntities.
            get; 
        }
        /// <summary>
        /// The criteria description
        /// </summary>
        string CriteriaDescription
        {
            get;
        }
        
        /// <summary>
        /// Validator
        /// </summary>
        /// <param name="workingSetObject"></param>
        /// <returns></returns>
        bool Validate(Object workingSetObject);

        /// <summary>
        /// Specifies if confirmation editbox needs to be displayed.
        /// </summary>
        bool DisplayConfirmationOption
        {
            get;
        }

        /// <summary>
        /// Returns the datagrid data for the criteria summary section of the review page
        /// </summary>
        /// <param name="gridLabel">Text that describes the grid</param>
        /// <param name="columns"></param>
        /// <returns>The grid data</returns>
        DataView CriteriaSummaryGridData(out string gridLabel, out NameValueCollection columns); 
    }
}
