/*
 * Holds fallback account names and identifiers for the asset, income and cost of sales accounts as
 * compile-time string constants.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    public static class AccountConstant
    {
        #region [Asset]

        /// <summary>
        /// Each name constant pairs with the identifier constant that follows it in the same
        /// region.
        /// </summary>
        public const string FallbackAssetAccountName = "Inventory";

        public const string FallbackAssetAccountIdentifier = "1-1320";

        #endregion [Asset]

        #region [Income]

        public const string FallbackIncomeAccountName = "Sales";

        public const string FallbackIncomeAccountIdentifier = "4-1400";

        #endregion [Income]

        #region [Cost of Sales]

        public const string FallbackCostOfSalesAccountName = "Cost of Sales";

        public const string FallbackCostOfSalesAccountIdentifier = "5-0600";

        #endregion [Cost of Sales]
    }
}
