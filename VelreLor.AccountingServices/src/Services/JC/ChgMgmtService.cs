using System;
using VelreLor.AccountingCore.Constants;
using VelreLor.AccountingCore.Interfaces;
using VelreLor.AccountingCore.Models;
using VelreLor.AccountingServices.Interfaces.Service.JC;

namespace VelreLor.AccountingServices.Services.JC
{
	/// <summary>
	/// Writes a change-management document into Job Cost: with the transaction file held, checks every activity,
	/// makes a batch, writes the activities into it, and posts the batch when the document asks.
	/// </summary>
	public class ChgMgmtService : IChgMgmtService
	{
		public const string BatchSource = "Change Management";

		private readonly IJCTBatchService _batches;
		private readonly IJCTransactionService _transactions;
		private readonly IJCTGeneralSettingsRepository _settings;
		private readonly IPervasiveTransactionFactory _holders;

		public ChgMgmtService(IJCTBatchService batches, IJCTransactionService transactions, IJCTGeneralSettingsRepository settings, IPervasiveTransactionFactory holders)
		{
			_batches = batches;
			_transactions = transactions;
			_settings = settings;
			_holders = holders;
		}

		public JCPostStatus ProcessChangeManagement(ChangeManagement changeManagement, IJCPostingServiceFactory postingServiceFactory)
		{
			string holder = _holders.CreateHolderId();
			if (!_settings.Reserve(holder))
			{
				throw new InvalidOperationException("The Job Cost transaction file is in use by another user.");
			}
			try
			{
				_transactions.Validate(changeManagement);
				string batch = _batches.CreateBatch(BatchSource);
				_transactions.Add(changeManagement, batch);
				if (!changeManagement.PostActivity)
				{
					return JCPostStatus.NotPosting;
				}
				return postingServiceFactory.CreatePostingService(_transactions).Post(changeManagement, batch);
			}
			finally
			{
				_settings.Release(holder);
			}
		}
	}
}
