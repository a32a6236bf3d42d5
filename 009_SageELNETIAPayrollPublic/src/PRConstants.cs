namespace Sage.ELNETIA.Payroll.Public {
	/// <summary>
	/// Provides constants that are frequently used by the PR application.
	/// </summary>
	public sealed class PRConstants
	{

		/// <summary>
		/// The private constructor stops any instance from being created, so the class only serves
		/// as a holder for its nested enums. A sealed class is used here rather than a static
		/// class, which means nothing outside this file can derive from it or create it. Callers
		/// refer to the enums through the class name, as in PRConstants.CalcMethod.FlatAmount.
		/// Since the enum values start at 1, a CalcMethod, DeductionType, PayTypes or TaxLevel
		/// variable left at its default of zero matches none of the named members. Code that reads
		/// these values has to treat zero as not set. The numbers are explicit, so reordering the
		/// members does not change their values.
		/// </summary>
		private PRConstants() { }

		/// <summary>
		/// Enumerates the different types of calculations that can be used to calculate an employee's Pay, Deduction, Fringe, or Tax.
		/// </summary>
		public enum CalcMethod
		{
			/// <summary>
			/// A flat dollar amount.
			/// </summary>
			FlatAmount = 1,

			/// <summary>
			/// A percentage of regular hours.
			/// </summary>
			RegularHours = 2,

			/// <summary>
			/// A percentage of overtime hours.
			/// </summary>
			OvertimeHours = 3,

			/// <summary>
			/// A percentage of total hours.
			/// </summary>
			TotalHours = 4,

			/// <summary>
			/// A percentage of regular pay.
			/// </summary>
			RegularPay = 5,

			/// <summary>
			/// A percentage of overtime pay.
			/// </summary>
			OvertimePay = 6,

			/// <summary>
			/// A percentage of total pay.
			/// </summary>
			TotalPay = 7,

			/// <summary>
			/// A percentage of straight-time pay.
			/// </summary>
			StraightPay = 8,

			/// <summary>
			/// A percentage of net pay.
			/// </summary>
			NetPay = 9,

			/// <summary>
			/// A percentage of gross pay.
			/// </summary>
			GrossPay = 10,

			/// <summary>
			/// A percentage of days worked.
			/// </summary>
			DaysWorked = 11,

			/// <summary>
			/// A percentage of weeks worked.
			/// </summary>
			WeeksWorked = 12,

			/// <summary>
			/// A percentage of other units.
			/// </summary>
			OtherUnits = 13,

			/// <summary>
			/// Calculated with a formula.
			/// </summary>
			Formula = 14,

			/// <summary>
			/// The CalcMethod that has been stored in the database as the default.
			/// </summary>
			Default = 15,

			/// <summary>
			/// A percentage of hours paid.
			/// </summary>
			HoursPaid = 16
		};


		/// <summary>
		/// Enumerates the different types of deductions.
		/// </summary>
		public enum DeductionType
		{
			/// <summary>
			/// Standard deduction that goes to a fringe benefit or miscellaneous provider
			/// </summary>
			Normal = 1,
			/// <summary>
			/// Deduction processed as a Direct Deposit
			/// </summary>
			DirectDeposit = 2,
			/// <summary>
			/// Deduction that sends the net pay amount as a Direct Deposit
			/// </summary>
			NetDirectDeposit = 3
		}


		/// <summary>
		/// Enumerates the different types of PayID's.
		/// </summary>
		public enum PayTypes
		{
			/// <summary>
			/// Regular Pay
			/// </summary>
			Regular = 1,

			/// <summary>
			/// Overtime Pay
			/// </summary>
			Overtime = 2,

			/// <summary>
			/// Other Pay
			/// </summary>
			Other = 3,

			/// <summary>
			/// Reimbursement Pay
			/// </summary>
			Reimbursement = 4,

			/// <summary>
			/// Accrual Pay
			/// </summary>
			Accrual = 5,

			/// <summary>
			/// Cash Fringe Benefit
			/// </summary>
			CashFringe = 6
		};


		/// <summary>
		/// Enumerates the different levels of taxes.
		/// </summary>
		public enum TaxLevel
		{
			/// <summary>
			/// Federal Taxes
			/// </summary>
			Federal = 1,

			/// <summary>
			/// State Taxes
			/// </summary>
			State = 2,

			/// <summary>
			/// Local Taxes
			/// </summary>
			Local = 3
		};


	}
}
