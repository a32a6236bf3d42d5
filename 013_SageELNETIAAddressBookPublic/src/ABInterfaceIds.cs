/*
 * Exposes four interface identifiers as braced GUID string constants, each named after a
 * contact-related interface with an _IID suffix.
 */
namespace Sage.ELNETIA.AddressBook.Public;

public sealed class ABInterfaceIds
{
  public const string IReferenceContactData_IID = "{26CF969E-80D1-49a9-A17A-20EDD2C44ADF}";
  public const string IDuplicateContactData_IID = "{04F288FD-3CA3-4b9d-AE50-59D28FFE3502}";
  public const string ICategorizeContact_IID = "{C83C3EB0-F468-4d21-88FE-1EEA370B1607}";
  public const string IExtendContactSecurity_IID = "{38F66F4C-02F9-42e7-B773-B9F243E4C160}";

  /// <summary>
  /// The private constructor prevents creating instances.
  /// </summary>
  private ABInterfaceIds()
  {
  }
}
