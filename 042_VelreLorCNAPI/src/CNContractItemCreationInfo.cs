using VelreLor.Accounting;

namespace VelreLor.CN_API
{
    /// <summary>
    /// The AddContractItem request information for a Contract Request
    /// </summary>
    public class CNContractItemCreationInfo
    {
        /// <summary>
        /// The Contract the Contract Request is on (required)
        /// </summary>
        public string Contract;

        /// <summary>
        /// The Contract Item of the Contract Request (optional)
        /// </summary>
        public string ContractItem;

        /// <summary>
        /// The Contract Description of the Contract Request (required)
        /// </summary>
        public string Description;

        /// <summary>
        /// Optional field to specify Job of the Contract Request
        /// </summary>
        public string Job;

        /// <summary>
        /// Optional field to specify Job Extra of the Contract Request
        /// </summary>
        public string Extra;

        /// <summary>
        /// The status of the Contract
        /// Use CNContractItemCreator.CN_STATUS_ constants
        /// </summary>
        public short Status;

        /// <summary>
        /// The Contract Billing Type
        /// Use CNContractItemCreator.CN_BILLING_TYPE_ constants
        /// </summary>
        public short BillingType;

        /// <summary>
        /// Optional field to specify format of the Contract (this applies only if a SE line is required, eg billing type of T&amp;M).
        /// </summary>
        public string Format;

        /// <summary>
        /// The unit price of the Contract Request (required)
        /// </summary>
        public double UnitPrice;

        /// <summary>
        /// The origin of the Contract Request
        /// </summary>
        public short Origin;

        /// <summary>
        /// Method to check the field sizes for the Contract Request
        /// </summary>
        public void CheckSizeLimits()
        {
            // Each check throws ArgumentException on its first failure, so only the first
            // oversized field is reported. Null or empty strings pass every length check, so
            // required fields are not enforced here.
            CNContractItemCreator.ValidateStringField(
                RepTermCodeWrapper.ReplaceCustomDescriptions("<303I>"),
                Contract,
                RepTermCodeWrapper.GetFieldWidth(303, 0));

            // The item is checked against the width of field 304, and the combined contract and
            // item term is used only as the label in the message.
            CNContractItemCreator.ValidateStringField(
                RepTermCodeWrapper.ReplaceCustomDescriptions("<303I> <304I>"),
                ContractItem,
                RepTermCodeWrapper.GetFieldWidth(304, 0));

            CNContractItemCreator.ValidateStringField(
                "Description",
                Description,
                30);

            CNContractItemCreator.ValidateStringField(
                RepTermCodeWrapper.ReplaceCustomDescriptions("<16I>"),
                Job,
                RepTermCodeWrapper.GetFieldWidth(16, 0));

            CNContractItemCreator.ValidateStringField(
                RepTermCodeWrapper.ReplaceCustomDescriptions("<15I>"),
                Extra,
                RepTermCodeWrapper.GetFieldWidth(15, 0));

            CNContractItemCreator.ValidateStringField(
                "Format",
                Format,
                30);

            // The bounds are inclusive, and the price can have at most 4 decimal places. For
            // example, 12.34567 fails, while 9999999.9999 and -9999999.9999 both pass.
            CNContractItemCreator.ValidateDoubleField(
            "UnitPrice",
                UnitPrice,
            9999999.9999,
            -9999999.9999,
                4);

            // Zero passes this check even though the billing type constants start at 1. Any value
            // from 0 through CN_BILLING_TYPE_TO_MAX (5) is accepted.
            if (BillingType < 0 ||
                BillingType > CNContractItemCreator.CN_BILLING_TYPE_TO_MAX)
            {
                throw new System.ArgumentException("BillingType not set to a valid value.");
            }
        }
    }
}
