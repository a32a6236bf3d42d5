using VelreLor.AccountingServices.Services.CM;

namespace VelreLor.CashManagement_API.Services
{
    /// <summary>
    /// Stub used with the COM engine. Both run counters always return 0, so every transaction and
    /// cash detail in a batch gets run 0.
    /// </summary>
    internal class CMTLastRunServiceCom: ICMTLastRunService
    {
	    /// <summary>
        /// Constructor for CMTLastRunServiceCom
        /// </summary>
        public CMTLastRunServiceCom()
        {
        }

         /// <summary>
        /// Returns 0
        /// </summary>
        /// <returns></returns>
        public uint GetAndIncrementLastCashDetailRun()
        {
            return 0;
        }

         /// <summary>
        /// Returns 0
        /// </summary>
        /// <returns></returns>
        public uint GetAndIncrementLastRun()
        {
            return 0;
        }

    }
}
