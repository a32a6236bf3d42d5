using System;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AccountingServices.Interfaces.Service.CM
{
	/// <summary>The cash details of CM transactions.</summary>
	public interface ICMTCashDetailService
	{
		/// <summary>Adds the cash detail to the transaction: true, or false with the reason.</summary>
		Tuple<string, bool> AddCashDetailForTransaction(CMTTransaction cmtTran, CMTCashDetail cmtCashDetail);
	}
}
