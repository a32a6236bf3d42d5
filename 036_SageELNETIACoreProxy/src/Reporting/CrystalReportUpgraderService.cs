/*
 * Exposes a report upgrader to WCF clients. Each operation takes an upgrader identifier, resolves
 * it through the inherited GetObject to an ICrystalReportUpgrader, and forwards the remaining
 * arguments unchanged. Any exception from the lookup or from the upgrader goes, with the
 * identifier, to Exceptions.ThrowFaultException, so the client sees a fault rather than a raw
 * exception.
 */
using System;
using System.Linq;
using System.ServiceModel;

using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
    //--------------------------------------------------------------------------
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single,
        UseSynchronizationContext = true)]
    //--------------------------------------------------------------------------
    public class CrystalReportUpgraderService : ServiceBase<CrystalReportUpgraderService, ICrystalReportUpgrader>, ICrystalReportUpgraderService
    {
        public CrystalReportUpgraderService()
        {
        }

        /// <summary>
        /// Builds a new CrystalReportUpgrader with both constructor arguments null.
        /// </summary>
        public static ICrystalReportUpgrader CreateObject()
        {
            return new CrystalReportUpgrader(null, null);
        }

        public bool UpgradeCrystalReport(string strUpgraderGUID, string strReportFilename, bool bOverwriteReportFile, int nNumberTries)
        {
            try
            {
                return GetObject(strUpgraderGUID).UpgradeCrystalReport(strReportFilename, bOverwriteReportFile, nNumberTries);
            }
            catch (Exception e)
            {
                // The false below is reached only if ThrowFaultException returns; the compiler
                // requires a return value because it cannot know that call throws.
                Exceptions.ThrowFaultException(e, strUpgraderGUID);
                return false;
            }
        }

        public string GetStatisticsAsXML(string strUpgraderGUID)
        {
            try
            {
                // The XML string comes from the upgrader itself and is passed back unchanged.
                return GetObject(strUpgraderGUID).GetStatisticsAsXML();
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strUpgraderGUID);
                return null;
            }
        }

        public string GetLogAsXML(string strUpgraderGUID)
        {
            try
            {
                return GetObject(strUpgraderGUID).GetLogAsXML();
            }
            catch (Exception e)
            {
                Exceptions.ThrowFaultException(e, strUpgraderGUID);
                return null;
            }
        }
    } //CrystalReportUpgrader (service)
}
