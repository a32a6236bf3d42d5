using System.Collections;
using System.Collections.Generic;
using VelreLor.AccountingCore.Models;

namespace VelreLor.AccountingServices.Interfaces.Service.JC
{
	/// <summary>Makes Job Cost transactions from change-management activity, and posts them.</summary>
	public interface IJCTransactionService
	{
		/// <summary>Checks every activity, adding the cost codes and categories they need; a bad one throws JCTranException.</summary>
		void Validate(ChangeManagement changeManagement);

		/// <summary>Writes the activities as transactions of the batch.</summary>
		void Add(ChangeManagement changeManagement, string batch);

		/// <summary>Moves the batch's transactions, posted, into the current transaction file, and gives them.</summary>
		List<Hashtable> PostBatch(string batch, string currentFileName);
	}
}
