using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    /// <summary>
    /// The lists of default account settings each business rule applies to. Like the other lists
    /// of this class, a new array is returned on every read.
    /// </summary>
    internal partial class DefaultAccountSettingsManager : IDefaultAccountSettingsService
    {
        /// <summary>
        /// Settings that must name an account. Discount may still be blank in a file without
        /// multi-currency.
        /// </summary>
        private DefaultAccountSettingType[] AccountIdNotBlankTypes
        {
            get
            {
                return new[]
                {
                    DefaultAccountSettingType.RetainedEarnings,
                    DefaultAccountSettingType.HistoricalBalancing,
                    DefaultAccountSettingType.UndepositedFunds,
                    DefaultAccountSettingType.ElectronicPayment,
                    DefaultAccountSettingType.Discount
                };
            }
        }

        /// <summary>
        /// Settings that must name an account in Australasia from VALNEVIKMasterInvoicing upward.
        /// </summary>
        private DefaultAccountSettingType[] AuAccountIdNotBlankTypes
        {
            get
            {
                return new[]
                {
                    DefaultAccountSettingType.BasPayment,
                    DefaultAccountSettingType.BasRefund
                };
            }
        }

        /// <summary>
        /// Settings whose account money is paid from or deposited to.
        /// </summary>
        private DefaultAccountSettingType[] MustBeBankOrCreditCardTypes
        {
            get
            {
                return new[]
                {
                    DefaultAccountSettingType.UndepositedFunds,
                    DefaultAccountSettingType.ElectronicPayment
                };
            }
        }

        private DefaultAccountSettingType[] UsuallyAssetTypes
        {
            get
            {
                return new[]
                {
                    DefaultAccountSettingType.TaxRefundPending
                };
            }
        }

        private DefaultAccountSettingType[] UsuallyIncomeTypes
        {
            get
            {
                return new[]
                {
                    DefaultAccountSettingType.SalesDiscount
                };
            }
        }

        private DefaultAccountSettingType[] UsuallyLiabilityTypes
        {
            get
            {
                return new[]
                {
                    DefaultAccountSettingType.TrackingPayables,
                    DefaultAccountSettingType.ItemReceipts,
                    DefaultAccountSettingType.CustomerDeposits
                };
            }
        }

        private DefaultAccountSettingType[] UsuallyExpenseOrCostOfSalesTypes
        {
            get
            {
                return new[]
                {
                    DefaultAccountSettingType.Purchase,
                    DefaultAccountSettingType.StockAdjustment,
                    DefaultAccountSettingType.ShrinkageExpense,
                    DefaultAccountSettingType.PurchasesDiscount
                };
            }
        }
    }
}
