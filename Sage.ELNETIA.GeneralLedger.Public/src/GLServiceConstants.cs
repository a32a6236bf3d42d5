namespace Sage.ELNETIA.GeneralLedger.Public {
  /// <summary>
  /// Values shared between callers and the general ledger service (GL_Entity_Commands): the
  /// fiscal entity of the fiscal controls (FISCENT) and of a company (PAFISC), and the field code
  /// of the account's custom description sections.
  /// </summary>
  public sealed class GLServiceConstants {
    public const string GLServiceName = "GL_Entity_Commands";
    public const int AccountCustomFieldCode = 1;
    public const ushort CompanyLevel = (ushort)FiscalEntityEnum.Company;

    public enum FiscalEntityEnum : ushort {
      Enterprise,
      Company
    }

    private GLServiceConstants() {
    }
  }
}
