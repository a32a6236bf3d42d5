/*
 * Guards for method entry: each check throws the matching Argument exception, whose message
 * Message builds from the caller, the argument name and the broken rule, in the invariant culture
 * so the text does not change with locale.
 */
using System;
using System.Globalization;

namespace Sage.Diagnostics
{
  /// <summary>
  /// Argument checks at the top of a method. Each throws the matching Argument exception, naming
  /// the argument and the caller (source) that received it.
  /// </summary>
  public static class ArgumentValidator
  {
    public static void ValidateNonNullReference(object argument, string argumentName, string source)
    {
      if (argument == null)
      {
        throw new ArgumentNullException(argumentName, Message("must not be null", argumentName, source));
      }
    }

    public static void ValidateNonEmptyString(string argument, string argumentName, string source)
    {
      // Runs first, so a null string throws ArgumentNullException rather than ArgumentException,
      // and Length is never read on null.
      ValidateNonNullReference(argument, argumentName, source);
      if (argument.Length == 0)
      {
        throw new ArgumentException(Message("must not be empty", argumentName, source), argumentName);
      }
    }

    public static void ValidateMinIntegerValue(int argument, string argumentName, string source, int minValue)
    {
      // The bound is inclusive: with minValue 1, an argument of 1 passes and 0 throws.
      if (argument < minValue)
      {
        throw new ArgumentOutOfRangeException(argumentName, argument,
                                              Message(string.Format(CultureInfo.InvariantCulture, "must be at least {0}", minValue), argumentName, source));
      }
    }

    private static string Message(string rule, string argumentName, string source)
    {
      return string.Format(CultureInfo.InvariantCulture, "{0}: argument '{1}' {2}.", source, argumentName, rule);
    }
  }
}
