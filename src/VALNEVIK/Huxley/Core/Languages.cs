namespace VALNEVIK.Huxley.Core
{
    /// <summary>
    /// Texts the business layer puts into new records.
    /// </summary>
    public static class Languages
    {
        /// <summary>
        /// Identifier of a new card. Old files hold "M"; the card maps it to this one.
        /// </summary>
        public static string DefaultCardId
        {
            get { return "m"; }
        }

        public static string NewDeductionDescription
        {
            get { return "New Deduction"; }
        }

        public static string NewEmployerExpenseDescription
        {
            get { return "New Employer Expense"; }
        }

        public static string NewEntitlementDescription
        {
            get { return "New Entitlement"; }
        }

        public static string NewSuperannuationDescription
        {
            get { return "New Superannuation"; }
        }

        public static string NewWagesCategoryDescription
        {
            get { return "New Wages Category"; }
        }

        public static string PayEmployeeMemo
        {
            get { return "Pay Employee"; }
        }
    }
}
