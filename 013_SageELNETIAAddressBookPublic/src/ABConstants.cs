/*
 * Groups compile-time identifiers as string constants: GUIDs in braced text form plus a short
 * abbreviation.
 */
namespace Sage.ELNETIA.AddressBook.Public;

public sealed class ABConstants
{
  public const string AB_APPLICATION_ID = "{5E986E7E-85A2-4f97-A009-C9A517516C2B}";
  public const string AB_APPLICATION_ABBREVIATION = "AB";
  public const string AB_COMPANY_CATEGORY = "{459DB7DD-ADE4-46b2-9FA9-692F46756583}";
  public const string AB_PERSON_CATEGORY = "{1E87366E-3901-4d1a-A551-CF0DB2B8A599}";

  /// <summary>
  /// The private constructor blocks instantiation.
  /// </summary>
  private ABConstants()
  {
  }
}
