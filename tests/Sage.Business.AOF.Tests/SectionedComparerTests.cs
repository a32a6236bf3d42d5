/*
 * Checks that SectionedComparer orders dash-separated sections numerically, ranks a shorter prefix
 * first, orders letters regardless of case, and accepts a section width.
 */
using NUnit.Framework;

namespace Sage.Business.AOF.Tests
{
	[TestFixture]
	public class SectionedComparerTests
	{
		[Test]
		public void Compare_OrdersSectionBySectionNumbersByValue()
		{
			SectionedComparer comparer = new SectionedComparer();
			Assert.Less(comparer.Compare("2-7", "10-1"), 0, "2 before 10 although \"1\" < \"2\" as text");
			Assert.Less(comparer.Compare("10-1", "10-1-5"), 0);
			Assert.Greater(comparer.Compare("B-1", "a-9"), 0);
			Assert.Less(new SectionedComparer(2).Compare("0207", "0301"), 0);
		}
	}
}
