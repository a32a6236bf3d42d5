/*
 * Creates a Job Cost batch. The next batch number comes from the Job Cost controls, and the batch
 * is recorded with the current user's name and its source text, after custom descriptions have
 * been substituted into it.
 */
using System;
using Mobile.RolesProviderService;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Interfaces;
using VelreLor.AccountingCore.Interfaces.ServiceInterfaces;
using VelreLor.AccountingServices.Interfaces.Service.JC;

namespace VelreLor.AccountingServices.Services.JC
{
	/// <summary>Makes Job Cost batches: the next number of the Job Cost controls, recorded in the transaction file with its source and operator.</summary>
	public class JCTBatchService : IJCTBatchService
	{
		private readonly IJCBatchRepository _batches;
		private readonly IJCTransactionRepository _transactions;
		private readonly IJCMasterRepository _master;
		private readonly Lazy<IPJMProcessingControlsRepository> _processingControls;
		/// <summary>
		/// Lazy, so the description service is created on the first CreateBatch.
		/// </summary>
		private readonly Lazy<ICustomDescriptionService> _descriptions;
		private readonly IRolesProviderService _roles;

		public JCTBatchService(IJCBatchRepository batches, IJCTransactionRepository transactions, IJCMasterRepository master,
			Lazy<IPJMProcessingControlsRepository> processingControls, Lazy<ICustomDescriptionService> descriptions, IRolesProviderService roles)
		{
			_batches = batches;
			_transactions = transactions;
			_master = master;
			_processingControls = processingControls;
			_descriptions = descriptions;
			_roles = roles;
		}

		/// <summary>
		/// The batch made by the most recent CreateBatch on this instance; null before the first
		/// call.
		/// </summary>
		public string LastBatch { get; private set; }

		public string CreateBatch(string source)
		{
			string batch = _master.IncrementAndReturnLastBatch();
			_batches.Add(batch, _descriptions.Value.ReplaceCustomDescriptions(source), _roles.UserName);
			LastBatch = batch;
			return batch;
		}
	}
}
