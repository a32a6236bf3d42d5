using System;
using System.ComponentModel;
using System.Reflection;

namespace Sage.Windows.Forms.FilterAndSearchControls
{
  /// <summary>
  /// EnumUtils class provides utility methods to retrieve enums from custom attribute, possibly defined on the enum at design time.
  /// </summary>
  /// <typeparam name="T">Enum</typeparam>
  internal sealed class EnumUtils<T>
  {
    /// <summary>
    /// Prevents a default instance of the EnumUtils class from being created.
    /// </summary>
    private EnumUtils()
    {
    }

    /// <summary>
    /// Gets the desc.
    /// </summary>
    /// <param name="enumValue">The enum value.</param>
    /// <returns>T enum type value.</returns>
    public static string GetString(T enumValue)
    {
      // Boxing goes through GetType, so T must be an enum for GetField to find a member; a value
      // with no named member, such as a combined flag value, yields null here and falls to
      // ToString.
      FieldInfo fi = enumValue.GetType().GetField(enumValue.ToString());

      if( null != fi )
      {
        object []attributes = fi.GetCustomAttributes( typeof( DescriptionAttribute ), true );
        // Only the first DescriptionAttribute is used when a member carries more than one.
        if ( attributes != null && attributes.Length > 0 )
        {
          return ((DescriptionAttribute)attributes[0]).Description;
        }
      }

      // With no description, the member name stands in, so GetEnum can still map it back through
      // its name check.
      return enumValue.ToString();
    }

    /// <summary>
    /// Gets the enum.
    /// </summary>
    /// <param name="description">The description.</param>
    /// <returns>T value</returns>
    public static T GetEnum(string description)
    {
      Type type = typeof( T );

      // first, Use reflection to obtain all fields of this type.
      // any enum type will only contain FieldInfo about its members.

      foreach ( FieldInfo fi in type.GetFields() )
      {          
        // Then, for each field, attempt to retrieve the attributes of custom type DescriptionAttribute
        object []attributes = fi.GetCustomAttributes( typeof( DescriptionAttribute ), true );

        // Descriptions are compared with case-sensitive Equals, and the first field whose
        // description matches wins if two share one.
        if ( attributes != null && attributes.Length > 0 )
        {
          foreach ( object o in attributes )
          {
            // for each attribute, if that item has the description that we want to look for, return the corresponding enum.
            if( ((DescriptionAttribute)o).Description.Equals( description) )
            {
              return (T)fi.GetValue(null);
            }
          }
        }
      }

      // if no members were defined via the custom DescriptionAttribute custom attribute, 
      // use the enum's raw value for comparison
      if( Enum.IsDefined( type, description ) )
      {
        // IsDefined matches names case-sensitively, so the ignoreCase flag on Parse never widens
        // what is accepted here; a null description throws in IsDefined.
        return (T)Enum.Parse( type, description, true );
      }

      // If a description was not found in the enum, return the default enum value
      return default(T);

    }
  }
}
