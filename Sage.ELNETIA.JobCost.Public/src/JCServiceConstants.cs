namespace Sage.ELNETIA.JobCost.Public {
  /// <summary>
  /// Names shared between callers and the job cost service (JC_Entity_Commands): its data set and
  /// the return parameters of its PJExists and PJJobExists commands.
  /// </summary>
  public sealed class JCServiceConstants {
    public const string JCServiceName = "JC_Entity_Commands";
    public const string DataSetName = "JCData";
    public const string PJExists_ReturnParam = "PJExists";
    public const string PJJobExists_ReturnParam = "PJJobExists";

    private JCServiceConstants() {
    }
  }
}
