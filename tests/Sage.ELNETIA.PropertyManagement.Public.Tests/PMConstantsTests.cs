/*
 * Checks the display strings from the lease constants class: the text for each lease status,
 * including a fallback for a value with no case, and the formatting of lease revision labels.
 */
using NUnit.Framework;
using Sage.ELNETIA.PropertyManagement.Public;

namespace Sage.ELNETIA.PropertyManagement.Public.Tests
{
    [TestFixture]
    public class PMConstantsTests
    {
        [TestCase(PMConstants.LeaseStatusEnum.STATUS_FUTURE, "Future")]
        [TestCase(PMConstants.LeaseStatusEnum.STATUS_CANCELLED, "Canceled")]
        [TestCase(PMConstants.LeaseStatusEnum.STATUS_CURRENT, "Current")]
        [TestCase(PMConstants.LeaseStatusEnum.STATUS_FUTURE_REVISION, "Future Revision")]
        [TestCase(PMConstants.LeaseStatusEnum.STATUS_TERMINATED, "Terminated")]
        [TestCase(PMConstants.LeaseStatusEnum.STATUS_HISTORICAL, "Historical")]
        [TestCase(PMConstants.LeaseStatusEnum.STATUS_ARCHIVED, "Archived")]
        [TestCase((PMConstants.LeaseStatusEnum)0, "status not handled")]
        public void GetLeaseStatusString_GivesDisplayText(PMConstants.LeaseStatusEnum status, string text)
        {
            // GetLeaseStatusString is called with the status cast to short. The (LeaseStatusEnum)0
            // case shows that an unhandled value returns the fallback text instead of throwing.
            Assert.That(PMConstants.GetLeaseStatusString((short)status), Is.EqualTo(text));
        }

        [Test]
        public void LeaseRevisionText_IsFormatted()
        {
            // The revision is appended in parentheses: lease 1001 with revision 2 gives 1001(2).
            Assert.That(PMConstants.FormatLeaseRev("1001", "2"), Is.EqualTo("1001(2)"));
            // The (Rev) marker appears only when the flag is true, and both forms end with a
            // space.
            Assert.That(PMConstants.LeaseRevTag(true), Is.EqualTo("[403I](Rev) "));
            Assert.That(PMConstants.LeaseRevTag(false), Is.EqualTo("[403I] "));
        }
    }
}
