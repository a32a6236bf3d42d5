using NUnit.Framework;
using Sage.Instrumenting.Class;

namespace Sage.Instrumenting.Tests
{
    /// <summary>
    /// Mono's System.Management does not implement WMI queries, so here the fetch jobs run up to
    /// the query, which fails; Fetch must throw that, SafeFetch must swallow it.
    /// </summary>
    [TestFixture]
    public class WmiCollectionTests
    {
        [Test]
        public void SafeFetchSwallowsAFailedQuery()
        {
            Win32_ServiceCollection services = new Win32_ServiceCollection();
            services.WindowsServiceName = "Spooler";
            Assert.DoesNotThrow(services.SafeFetch);
            Assert.AreEqual(0, services.Count);
            Assert.IsNull(services["Spooler"]);

            Win32_LogicalDiskCollection disks = new Win32_LogicalDiskCollection(Win32_LogicalDisk.WmiDriveType.LocalDisk, "C:\\Temp");
            Assert.AreEqual("C:", disks.SelectedDriveLetter);
            Assert.DoesNotThrow(disks.SafeFetch);
            Assert.IsNull(disks["C:\\Temp"]);
        }

        [Test]
        public void FetchThrowsAFailedQueryAndKeepsItsError()
        {
            // Its property names are known, so the fetch gets as far as the query itself.
            Win32_ServiceCollection services = new NamedServiceCollection();
            Assert.That(services.Fetch, Throws.Exception);
            Assert.IsNotEmpty(services.GetErrors());
        }

        private class NamedServiceCollection : Win32_ServiceCollection
        {
            public NamedServiceCollection()
            {
                m_supportedPropNames.Add("Name");
            }
        }

        [Test]
        public void ShareTypesHaveDisplayNames()
        {
            Assert.AreEqual("Disk Drive", Win32_Share.GetShareTypeName(Win32_Share.ShareType.DiskDrive));
            Assert.AreEqual("Unknown", Win32_Share.GetShareTypeName((Win32_Share.ShareType)77));
        }
    }
}
