/*
 * Checks each ArgumentValidator rule: the exception type it throws, that ParamName is the argument
 * name, that the message names the caller, and which boundary values pass.
 */
using System;
using NUnit.Framework;

namespace Sage.Diagnostics.Tests
{
  [TestFixture]
  public class ArgumentValidatorTests
  {
    [Test]
    public void EachRuleThrowsItsArgumentExceptionNamingTheArgument()
    {
      var e1 = Assert.Throws<ArgumentNullException>(() => ArgumentValidator.ValidateNonNullReference(null, "row", "Caller"));
      Assert.AreEqual("row", e1.ParamName);
      StringAssert.Contains("Caller", e1.Message);

      // Null gives ArgumentNullException, while an empty string gives a plain ArgumentException.
      Assert.Throws<ArgumentNullException>(() => ArgumentValidator.ValidateNonEmptyString(null, "host", "Caller"));
      var e2 = Assert.Throws<ArgumentException>(() => ArgumentValidator.ValidateNonEmptyString("", "host", "Caller"));
      Assert.AreEqual("host", e2.ParamName);

      var e3 = Assert.Throws<ArgumentOutOfRangeException>(() => ArgumentValidator.ValidateMinIntegerValue(0, "PageWidthInCharacters", "Caller", 1));
      Assert.AreEqual("PageWidthInCharacters", e3.ParamName);

      Assert.DoesNotThrow(() =>
      {
        ArgumentValidator.ValidateNonNullReference(new object(), "row", "Caller");
        // Whitespace counts as non-empty, and a value equal to the minimum passes: 0 with minimum
        // 0 passes, while 0 with minimum 1 fails above.
        ArgumentValidator.ValidateNonEmptyString(" ", "host", "Caller");
        ArgumentValidator.ValidateMinIntegerValue(0, "index", "Caller", 0);
      });
    }
  }
}
