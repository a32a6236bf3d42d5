/*
 * Holds the fixed strings for talking to a project job service: its service and command names, the
 * dataset and table names, and the names of input and return parameters.
 */
namespace Sage.ELNETIA.ProjectManagement.Public {
  public sealed class PJServiceConstants {
    public const string PJServiceName = "PJ_Entity_Commands";
    public const string PJJobExists_Command = "PJJobExists";
    public const string PJJob_GetCommand = "GetPJJob";
    public const string PJJob_UpdateCommand = "UpdatePJJob";
    public const string DataSetName = "PJData";
    public const string PJJob_TableName = "PJJobTable";
    public const string PJJobID_InputParam = "PJJobID";
    public const string PJJobExists_ReturnParam = "PJJobExists";
    public const string PJJobRLSAuthFailure_ReturnParam = "PJJobRLSAuthFailure";

    /// <summary>
    /// The private constructor stops any instance from being created, so the class serves only as a
    /// holder of constants.
    /// </summary>
    private PJServiceConstants() {
    }
  }
}
