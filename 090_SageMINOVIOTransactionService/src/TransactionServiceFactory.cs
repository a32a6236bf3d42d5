using System;

using Sage.AOF;
using Sage.Business.AOF;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;
using Sage.Diagnostics;
using Sage.MINOVIO.TransactionService.Internal;

namespace Sage.MINOVIO.TransactionService
{
    /// <summary>
    /// The transaction service factory.  This exists for the client/caller app to use to retrieve 
    /// <see cref="T:Sage.MINOVIO.TransactionService.TransactionService"/> instances.  New instances of the transaction server will be
    /// retrieved for each unique session object we receive.
    /// </summary>
    public sealed class TransactionServiceFactory
    {
        #region Private internal constants

        /// <summary>
        /// TS's developer Id.
        /// </summary>
        internal const string TransactionServiceDpId = "<development-partner-id>";

        /// <summary>
        /// Sage's developer Id.
        /// </summary>
        internal const string TransactionServiceTsId = "<transaction-service-developer-id>";

        /// <summary>
        /// Developer Id used to open the suite manager and identify the security client.
        /// </summary>
        internal const string SuiteManagerDeveloperId = "<suite-manager-developer-id>";

        #endregion

        /// <summary>
        /// The private constructor means instances can be created only through
        /// CreateTransactionService.
        /// </summary>
        private TransactionServiceFactory() { }
        
        /// <summary>
        /// Static method for obtaining a new transaction service object.  Clients call this method to 
        /// get a <see cref="T:Sage.MINOVIO.TransactionService.TransactionService"/> instance.
        /// </summary>
        /// <param name="session">
        /// An object that implements the <see cref="T:Sage.AOF.ISession"/> interface that the 
        /// <see cref="T:Sage.MINOVIO.TransactionService.TransactionService"/> instance will use to provie 
        /// information to persist and retrieve information.
        /// </param>
        /// <param name="devId">
        /// A development partner id that provides the transaction service with information about which
        /// development partner is making the request of the TransactionService.
        /// </param>
        /// <returns>A TransactionService instance that the caller can use to invoke transaction service
        /// methods to create hosted transactions.</returns>
        public static TransactionService CreateTransactionService(ISession session, string devId)
        {
            ArgumentValidator.ValidateNonNullReference(session, Constants.SessionParameter, Constants.TransactionServiceFactoryCreate);
            ArgumentValidator.ValidateNonEmptyString(devId, Constants.DevIdParameter, Constants.TransactionServiceFactoryCreate);
            TransactionService service;

            // Only these two developer ids are accepted. The TransactionService checks the partner
            // id again to turn on partner-only behaviour.
            if ((devId != TransactionServiceDpId) && (devId != TransactionServiceTsId))
            {
                String msg = String.Format(stringTable.INVALID_DEV_ID, Constants.TransactionServiceFactoryCreate);
                throw new ArgumentException(msg, Constants.DevIdParameter);
            }

            service = new TransactionService(session, devId);
            // Initialize loads the metadata and opens connections. If it throws, the half-built
            // service is never returned to the caller.
            service.Initialize();
            
            return service;
        }
    }
}
