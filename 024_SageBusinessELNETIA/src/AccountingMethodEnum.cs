namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// How a company keeps its books (ACTMTHD of its company information). Callers name the hybrid
	/// accrual-cash method and the cash method in two ways each; those names share one value.
	/// </summary>
	public enum AccountingMethodEnum
	{
		Accrual = 0,
		Cash = 1,
		CASH = Cash,
		Hybrid = 2,
		AccrualCash = Hybrid
	}
}
