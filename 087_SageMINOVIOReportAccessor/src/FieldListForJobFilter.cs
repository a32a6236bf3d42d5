using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// The field holding the job number in each table that has one, by "file type_record type".
    /// </summary>
    internal class FieldListForJobFilter
    {
        public Dictionary<string, string> FieldList { get; } = new Dictionary<string, string>();

        public FieldListForJobFilter(DescriptionModeEnum descriptionMode)
        {
            FieldList.Add("JCM_JOB", "JOB");
            FieldList.Add("JCM_COST_CODE", "JOB");
            FieldList.Add("JCM_CATEGORY", "JOB");
            FieldList.Add("JCM_COMMITMENT", "JOB");
            FieldList.Add("JCM_COMMITMENT_ITEM", "JOB");
            FieldList.Add("JCM_COMMITMENT_CHANGE_ORDER", "JOB");
            FieldList.Add("JCM_COMMITMENT_CO_ITEM", "JOB");
            FieldList.Add("PJM_JOB", "JOB");
            FieldList.Add("CNC_CONTRACT", "JOB");
        }
    }
}
