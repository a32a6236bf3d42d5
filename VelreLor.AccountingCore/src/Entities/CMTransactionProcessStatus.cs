/*
 * Successful and ProcessedSuccessfully share the value 0, so they compare equal.
 */
namespace VelreLor.AccountingCore.Entities
{
	public enum CMTransactionProcessStatus
	{
		Successful = 0,
		ProcessedSuccessfully = Successful,
		Failed
	}
}
