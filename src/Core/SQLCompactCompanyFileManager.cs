/*
 * Creates and fills SQL Server Compact company files. The constructors choose the file path that a
 * SqlCeDatabaseManager opens, and the overrides copy, rename and delete that single file and run
 * the schema upgrader against it. Every Insert method follows one pattern: it passes a DataTable
 * and a target table name to DatabaseManager.InsertDataToTable, with a callback that parses each
 * row's values from their string form and writes them into the record by ordinal. Ordinals only
 * advance in step with the target table's column order, so adding, removing or reordering one set
 * call or skip shifts every later value into the wrong column.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Services.Helpers.NewCompanyFileService;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.DataUpgrader;
using VALNEVIK.Huxley.VersionIndependent.Utilities.SQL;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public class SQLCompactCompanyFileManager : CompanyFileManager
    {
        /// <summary>
        /// Both a null path and an empty path are rejected with ArgumentNullException, so an empty
        /// string is reported as a null argument.
        /// </summary>
        public SQLCompactCompanyFileManager(string fullPathFileName) : base(fullPathFileName)
        {
            if (string.IsNullOrEmpty(fullPathFileName))
            {
                throw new ArgumentNullException("fullPathFileName");
            }

            DatabaseManager = new SqlCeDatabaseManager(fullPathFileName);
        }

        public SQLCompactCompanyFileManager(INewCompanyFileSettings newCompanyFileSettings) : base(newCompanyFileSettings)
        {
            if (newCompanyFileSettings == null)
            {
                throw new ArgumentNullException("newCompanyFileSettings");
            }

            // Online files are opened from a local copy: only the file-name part of
            // DatabaseFileName is kept and joined to LocalFileNameForOnlineFiles, e.g. "C:\cache"
            // with "D:\x\co.sdf" gives "C:\cache\co.sdf".
            NewCompanyFileSettings = newCompanyFileSettings;
            if (newCompanyFileSettings.FileLocation == CompanyFileLocation.Online)
            {
                DatabaseManager = new SqlCeDatabaseManager(Path.Combine(NewCompanyFileSettings.LocalFileNameForOnlineFiles, Path.GetFileName(newCompanyFileSettings.DatabaseFileName)));
            }
            else
            {
                // Any other location opens DatabaseFileName exactly as given.
                DatabaseManager = new SqlCeDatabaseManager(NewCompanyFileSettings.DatabaseFileName);
            }
        }

        /// <summary>
        /// This class sets nothing on this path: the connection string, retry policy and timeout
        /// all go to the base constructor, and no SqlCeDatabaseManager is built here.
        /// </summary>
        public SQLCompactCompanyFileManager(INewCompanyFileSettings newCompanyFileSettings, string dbConnectionString, IRetryDbAction retryDbAction, TimeSpan sqlTimeout) : base(newCompanyFileSettings, dbConnectionString, retryDbAction, sqlTimeout)
        {
        }

        /// <summary>
        /// Uses the caller's database manager through the base constructor instead of creating a
        /// SqlCeDatabaseManager.
        /// </summary>
        public SQLCompactCompanyFileManager(INewCompanyFileSettings newCompanyFileSettings, IDatabaseManager databaseManager) : base(newCompanyFileSettings, databaseManager)
        {
        }

        public override void MoveTempFileToFinalLocation(string tempFilePath, string destinationFilePath)
        {
            // The file is copied rather than moved, and any file already at the destination is
            // overwritten; the temp file stays in place until CleanUpTempFile deletes it.
            File.Copy(tempFilePath, destinationFilePath, true);
            // Blocks the calling thread for two seconds after the copy, before returning.
            Thread.Sleep(2000);
        }

        public override void RenameCompanyFile(string oldFileName, string newFileName)
        {
            // File.Move throws if newFileName already exists; only the one data file is moved,
            // whereas the LocalDb manager also moves a log file.
            File.Move(oldFileName, newFileName);
        }

        public override void CleanUpTempFile(string tempFilePath)
        {
            // TryDeleteFile is inherited; only the single temp file is removed.
            TryDeleteFile(tempFilePath);
        }

        public override void RunUpgradeProcess(string filePath, Version version)
        {
            // The upgrader opens filePath directly rather than going through DatabaseManager,
            // using an empty password and a max database size of 4000, which SQL Server Compact
            // reads as megabytes.
            try
            {
                // prebuilt project, using Data Source and NOT DataSource because of version incompatability http://stackoverflow.com/questions/27023020/what-is-the-different-between-data-source-and-datasource
                IUpgrader upgrader = new Upgrader(string.Format("Data Source = {0}; Password =''; max database size=4000;", filePath), DbProvider.Compact);

                // Only the major version reaches the upgrader, e.g. version 19.2.1 runs
                // Upgrade(19).
                upgrader.Upgrade(version.Major);
            }
            catch (Exception ex)
            {
                // Any failure, whether in building the upgrader or in Upgrade, is rethrown with
                // the ErrorUpdatingCompanyFile code, and the original exception is kept as the
                // inner exception.
                throw new HuxleyApplicationException(ExceptionCodes.ErrorUpdatingCompanyFile, ex);
            }
        }

        public override void InsertAccounts(DataTable accountTable)
        {
            // Maps each account row onto the Account table; only ParentPtr, TaxCodeRecordId and
            // LastReconcileDate accept DBNull.
            DatabaseManager.InsertDataToTable(accountTable, "Account", (record, row) =>
            {
                // The callback starts at ordinal 4 and writes nothing to 0–3. Tracing the
                // increments: ParentPtr lands at 4, AccountNumber at 8, ConversionOpeningBalance
                // at 13, DisplayInLocalCurrency at 15, LastCheckNumber at 21, LastReconcileDate at
                // 23 and SubAcctType at 26.
                var i = 4;
                // A DBNull parent is written as null, but i still advances so later columns stay
                // aligned; any other value must parse as an int, or int.Parse throws
                // FormatException.
                if (row["ParentPtr"] == Convert.DBNull)
                {
                    record.SetValue(i++, null);
                }
                else
                {
                    record.SetInt32(i++, int.Parse(row["ParentPtr"].ToString()));
                }
                if (row["TaxCodeRecordId"] == Convert.DBNull)
                {
                    record.SetValue(i++, null);
                }
                else
                {
                    record.SetInt32(i++, int.Parse(row["TaxCodeRecordId"].ToString()));
                }
                // From here on, columns are read without a DBNull check. DBNull.ToString() yields
                // an empty string, which string columns accept but which the int, short, decimal
                // and bool parsing rejects with FormatException.
                record.SetString(i++, row["AccountDescription"].ToString());
                record.SetString(i++, row["AccountName"].ToString());
                record.SetInt32(i++, int.Parse(row["AccountNumber"].ToString()));
                record.SetString(i++, row["AccountantLinkCode"].ToString());
                record.SetInt16(i++, short.Parse(row["AcctType"].ToString()));
                record.SetInt16(i++, short.Parse(row["ChartLevel"].ToString()));
                record.SetInt16(i++, short.Parse(row["ClassificationForStatementOfCashFlow"].ToString()));
                // Numbers and dates are parsed with the current culture, so the text must use that
                // culture's decimal and date separators.
                record.SetDecimal(i++, decimal.Parse(row["ConversionOpeningBalance"].ToString()));
                // Ordinal 14 is skipped and left unset by this callback.
                i++;
                // bool.Parse accepts "True" or "False" in any letter case; text such as "1" or
                // "yes" throws FormatException.
                record.SetBoolean(i++, bool.Parse(row["DisplayInLocalCurrency"].ToString()));
                record.SetString(i++, row["Identifier"].ToString());
                record.SetBoolean(i++, bool.Parse(row["IsHeader"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IsImmutable"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IsSystem"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IsVisible"].ToString()));
                record.SetInt32(i++, int.Parse(row["LastCheckNumber"].ToString()));
                // Ordinal 22 is skipped the same way.
                i++;
                // A DBNull reconcile date writes null at ordinal 23; any other value goes through
                // DateTime.Parse.
                if (row["LastReconcileDate"] == Convert.DBNull)
                {
                    record.SetValue(i++, null);
                }
                else
                {
                    record.SetDateTime(i++, DateTime.Parse(row["LastReconcileDate"].ToString()));
                }
                record.SetBoolean(i++, bool.Parse(row["PostingDisabled"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["ReportSubtotal"].ToString()));
                record.SetInt16(i++, short.Parse(row["SubAcctType"].ToString()));
            });
        }

        public override void InsertCompanyFileSettings(DataTable companysettingsTable)
        {
            // Copies company settings by ordinal, skipping several columns; none of the parsed
            // values has a DBNull branch.
            DatabaseManager.InsertDataToTable(companysettingsTable, "CompanySettings", (record, row) =>
            {
                // Writing starts at ordinal 10 and leaves 0–9 untouched. AOEntityId is at 10 and
                // BackupTemplate at 16, and the four commented skips take 17–20, so
                // CashReceiptPrefix lands at 21.
                var i = 10;
                record.SetInt32(i++, int.Parse(row["AOEntityId"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["APBalances"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["APLinks"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["ARBalances"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["ARLinks"].ToString()));
                record.SetString(i++, row["BackupDirName"].ToString());
                record.SetBoolean(i++, bool.Parse(row["BackupTemplate"].ToString()));
                // Each bare increment skips the one column named in its comment and leaves it
                // unset; removing a skip would move every later value into its neighbour's column.
                i++; // BACKUPTODAYSDATE
                i++; // BooksClosedUntil
                i++; // BUDGET
                i++; // CASHBUDGET
                record.SetString(i++, row["CashReceiptPrefix"].ToString());
                record.SetBoolean(i++, bool.Parse(row["CoInfo"].ToString()));
                record.SetString(i++, row["CurrencyFormatCode"].ToString());
                record.SetString(i++, row["CurrencyFormatDecimalSymbol"].ToString());
                record.SetString(i++, row["CurrencyFormatDigitGroupingSymbol"].ToString());
                record.SetBoolean(i++, bool.Parse(row["CurrencyFormatDisplayLeadingZeros"].ToString()));
                record.SetString(i++, row["CurrencyFormatName"].ToString());
                record.SetInt32(i++, int.Parse(row["CurrencyFormatNegativeNumberFormatInternal"].ToString()));
                record.SetInt32(i++, int.Parse(row["CurrencyFormatNumberOfDigitsAfterDecimal"].ToString()));
                record.SetInt32(i++, int.Parse(row["CurrencyFormatNumberOfDigitsInGroup"].ToString()));
                record.SetInt32(i++, int.Parse(row["CurrencyFormatPositionOfCurrencySymbolInternal"].ToString()));
                record.SetString(i++, row["CurrencyFormatSymbol"].ToString());
                record.SetDecimal(i++, decimal.Parse(row["DefaultCustomerBillingRate"].ToString()));
                record.SetInt16(i++, short.Parse(row["DefaultPurchaseLayout"].ToString()));
                record.SetInt16(i++, short.Parse(row["DefaultSaleLayout"].ToString()));
                record.SetDecimal(i++, decimal.Parse(row["DefaultSupplierBillingRate"].ToString()));
                record.SetDecimal(i++, decimal.Parse(row["DefaultSupplierCostPerHour"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["DisableProcessPayrollWarning"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["DisplayFormFilter"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["ExcludeARLForms"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["GLBalances"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["GLLinks"].ToString()));
                record.SetString(i++, row["GeneralAccountingPrefix"].ToString());
                record.SetBoolean(i++, bool.Parse(row["IBoxPacking"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IBoxUnpacked"].ToString()));
                record.SetString(i++, row["InventoryPrefix"].ToString());
                // Ordinal 47 is skipped, so the last-number counters that follow fill ordinals 48
                // to 58, with LastSlipNumber at 58.
                i++; // kInvItemsAboveMustBeSerial
                record.SetInt32(i++, int.Parse(row["LastCashDispNumber"].ToString()));
                record.SetInt32(i++, int.Parse(row["LastCashReceiptNumber"].ToString()));
                record.SetInt32(i++, int.Parse(row["LastGeneralJournalNumber"].ToString()));
                record.SetInt32(i++, int.Parse(row["LastInventoryJournalNumber"].ToString()));
                record.SetInt32(i++, int.Parse(row["LastPaymentNumber"].ToString()));
                record.SetInt32(i++, int.Parse(row["LastPurchInvoiceNumber"].ToString()));
                record.SetInt32(i++, int.Parse(row["LastPurchJournalNumber"].ToString()));
                record.SetInt32(i++, int.Parse(row["LastReceiptNumber"].ToString()));
                record.SetInt32(i++, int.Parse(row["LastSaleInvoiceNumber"].ToString()));
                record.SetInt32(i++, int.Parse(row["LastSalesJournalNumber"].ToString()));
                record.SetInt32(i++, int.Parse(row["LastSlipNumber"].ToString()));
                // Ordinal 59 is skipped, so Lock13 lands at 60.
                i++; // LastSyncAttmpt
                record.SetBoolean(i++, bool.Parse(row["Lock13"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["NeedTALExport"].ToString()));
                record.SetInt16(i++, short.Parse(row["NumberCurrentIBoxConnections"].ToString()));
                record.SetInt32(i++, int.Parse(row["OSCConnectionId"].ToString()));
                record.SetString(i++, row["OscId"].ToString());
                record.SetBoolean(i++, bool.Parse(row["Purge13"].ToString()));
                // Date columns go through DateTime.Parse with the current culture and have no
                // DBNull branch, so an empty value throws FormatException.
                record.SetDateTime(i++, DateTime.Parse(row["PurgeDate"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["PurgeInvDetail13"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["PurgeInvoice13"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["PurgePurchDetail13"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["PurgePurchase13"].ToString()));
                record.SetDateTime(i++, DateTime.Parse(row["PurgePurchaseDetailsDate"].ToString()));
                record.SetDateTime(i++, DateTime.Parse(row["PurgePurchasesDate"].ToString()));
                record.SetDateTime(i++, DateTime.Parse(row["PurgeSaleDetailsDate"].ToString()));
                record.SetDateTime(i++, DateTime.Parse(row["PurgeSalesDate"].ToString()));
                // These five skips take ordinals 75–79, after PurgeSalesDate at 74.
                i++; // ReportFontHeight
                i++; // ReportFontName
                i++; // RetailStoreCode
                i++; // uReceiveItemsIntoLocation
                i++; // ProtectCardFilesMode
                // UsedTransAssist is the last value written, at ordinal 80.
                record.SetBoolean(i++, bool.Parse(row["UsedTransAssist"].ToString()));
            });
        }

        public override void InsertCompanyFilePreferences(DataTable companypreferencesTable)
        {
            // Apart from the email profile id, every preferences value must be present and
            // parseable.
            DatabaseManager.InsertDataToTable(companypreferencesTable, "CompanyPreferences", (record, row) =>
            {
                // Starts at ordinal 2: DefaultCustomerFreightTaxCodeId is at 2, ordinal 3 is
                // skipped, DefaultCustomerTaxStatusTaxCodeId is at 4 and the email profile id is
                // at 5.
                var i = 2;
                record.SetInt32(i++, int.Parse(row["DefaultCustomerFreightTaxCodeId"].ToString()));
                i++; //  DefaultItemSalesTaxCode
                record.SetInt32(i++, int.Parse(row["DefaultCustomerTaxStatusTaxCodeId"].ToString()));
                int defaultSendEmailProfileId;
                // The email profile id is optional: TryParse turns an empty or DBNull value, which
                // becomes empty text, into a skip. For example, "" leaves ordinal 5 unset, while
                // "7" writes 7.
                if (int.TryParse(row["DefaultSendEmailProfileId"].ToString(), out defaultSendEmailProfileId))
                {
                    record.SetInt32(i++, defaultSendEmailProfileId);
                }
                else
                {
                    // Advancing here even without a value keeps DefaultSupplierFreightTaxCodeId at
                    // ordinal 6 in both branches.
                    i++;
                }
                record.SetInt32(i++, int.Parse(row["DefaultSupplierFreightTaxCodeId"].ToString()));
                record.SetInt32(i++, int.Parse(row["DefaultSupplierTaxStatusTaxCodeId"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["AllowNegativeInventory"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["AutoAllocateBankFeedInvoiceBill"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["AutoApproveBankFeedCategory"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["AutoApproveBankFeedMatches"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["AutoCheckSpelling"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["AutoLogForCheques"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["AutoLogForDeposits"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["AutoLogForPurchases"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["AutoLogForSales"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["ChangeableTransactions"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["ConfirmOnline"].ToString()));
                // The text is parsed as a float and then widened to double for SetDouble; the
                // supplier rates further down are handled the same way.
                record.SetDouble(i++, float.Parse(row["CustomerChargeForLatePayment"].ToString()));
                record.SetDouble(i++, float.Parse(row["CustomerDiscountForEarlyPayment"].ToString()));
                record.SetInt32(i++, int.Parse(row["CustomerNumberOfDaysForBalanceDue"].ToString()));
                record.SetInt32(i++, int.Parse(row["CustomerNumberOfDaysForDiscount"].ToString()));
                record.SetInt32(i++, int.Parse(row["CustomerPaymentType"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["CustomerUseCardTaxCode"].ToString()));
                record.SetInt32(i++, int.Parse(row["DaysInFirstAgePeriod"].ToString()));
                record.SetInt32(i++, int.Parse(row["DaysInSecondAgePeriod"].ToString()));
                record.SetInt32(i++, int.Parse(row["DaysInThirdAgePeriod"].ToString()));
                record.SetString(i++, row["DefaultAmendmentPaySummaryEmailBody"].ToString());
                record.SetString(i++, row["DefaultAmendmentPaySummaryEmailSubject"].ToString());
                record.SetDecimal(i++, decimal.Parse(row["DefaultCreditLimitCustomer"].ToString()));
                record.SetDecimal(i++, decimal.Parse(row["DefaultCreditLimitSupplier"].ToString()));
                record.SetString(i++, row["DefaultLayout"].ToString());
                record.SetString(i++, row["DefaultNewPaySummaryEmailBody"].ToString());
                record.SetString(i++, row["DefaultNewPaySummaryEmailSubject"].ToString());
                record.SetString(i++, row["DefaultPaySlipEmailBody"].ToString());
                record.SetString(i++, row["DefaultPaySlipEmailSubject"].ToString());
                record.SetString(i++, row["DefaultPurchaseInvoiceEmailBody"].ToString());
                record.SetString(i++, row["DefaultPurchaseInvoiceEmailSubject"].ToString());
                record.SetString(i++, row["DefaultPurchaseOrderEmailBody"].ToString());
                record.SetString(i++, row["DefaultPurchaseOrderEmailSubject"].ToString());
                record.SetString(i++, row["DefaultPurchaseQuoteEmailBody"].ToString());
                record.SetString(i++, row["DefaultPurchaseQuoteEmailSubject"].ToString());
                record.SetString(i++, row["DefaultReceiptEmailBody"].ToString());
                record.SetString(i++, row["DefaultReceiptEmailSubject"].ToString());
                record.SetString(i++, row["DefaultRemitEmailBody"].ToString());
                record.SetString(i++, row["DefaultRemitEmailSubject"].ToString());
                // Only the sale invoice, order and quote bodies have each LF turned into CRLF,
                // e.g. "a\nb" becomes "a\r\nb"; all other bodies and subjects are written as read.
                record.SetString(i++, row["DefaultSaleInvoiceEmailBody"].ToString().Replace("\n", "\r\n"));
                record.SetString(i++, row["DefaultSaleInvoiceEmailSubject"].ToString());
                record.SetString(i++, row["DefaultSaleOrderEmailBody"].ToString().Replace("\n", "\r\n"));
                record.SetString(i++, row["DefaultSaleOrderEmailSubject"].ToString());
                record.SetString(i++, row["DefaultSaleQuoteEmailBody"].ToString().Replace("\n", "\r\n"));
                record.SetString(i++, row["DefaultSaleQuoteEmailSubject"].ToString());
                record.SetString(i++, row["DefaultStatementEmailBody"].ToString());
                record.SetString(i++, row["DefaultStatementEmailSubject"].ToString());
                record.SetBoolean(i++, bool.Parse(row["DeleteInvoiceQuote"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["DeletePOQuote"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["DisplayPayee"].ToString()));
                record.SetInt32(i++, int.Parse(row["DuplicatePurchaseWarningType"].ToString()));
                record.SetInt32(i++, int.Parse(row["DuplicateSaleWarningType"].ToString()));
                record.SetString(i++, row["EInvoiceAPPInfo"].ToString());
                record.SetBoolean(i++, bool.Parse(row["GroupUndepositedFunds"].ToString()));
                record.SetInt32(i++, int.Parse(row["IdentifyAgeByMonthNumber"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IncludeInvoiceNumberInEmail"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IncludeInvoiceOrderNumberInEmail"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IncludeInvoiceQuoteNumberInEmail"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IncludePurchaseNumberInEmail"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IncludePurchaseOrderNumberInEmail"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IncludePurchaseQuoteNumberInEmail"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IsBankFeedCategorySuggested"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IsBankFeedMatchesSuggested"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["isOnlineEmail"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IsSmartBankingEnabled"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["IsStpRegistered"].ToString()));
                record.SetInt32(i++, int.Parse(row["LimitCreditType"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["LinkBackorderToInvoice"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["LinkBackorderToPO"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["LinkQuoteToInvoice"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["LinkQuoteToPO"].ToString()));
                // LocationTransactions here, and ShowDefaultsAndLastsForTransPrefixesOnCreate and
                // suppliersPrinted below, are each skipped with a bare increment and left unset.
                i++; //   LocationTransactions
                record.SetBoolean(i++, bool.Parse(row["LockPeriods"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["PrintAllYTDOnStub"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["PrintOnlinePaymentInvoicePdfAppendix"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["PrintPaymentSchedulesOnInvoicePdf"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["RemindSession"].ToString()));
                record.SetInt32(i++, int.Parse(row["RequireCategory"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["SeparateSalesIdentifiers"].ToString()));
                i++; //   ShowDefaultsAndLastsForTransPrefixesOnCreate
                record.SetDouble(i++, float.Parse(row["SupplierChargeForLatePayment"].ToString()));
                record.SetDouble(i++, float.Parse(row["SupplierDiscountForEarlyPayment"].ToString()));
                record.SetInt32(i++, int.Parse(row["SupplierNumberOfDaysForBalanceDue"].ToString()));
                record.SetInt32(i++, int.Parse(row["SupplierNumberOfDaysForDiscount"].ToString()));
                record.SetInt32(i++, int.Parse(row["SupplierPaymentType"].ToString()));
                i++; //   suppliersPrinted
                record.SetBoolean(i++, bool.Parse(row["TrackCategories"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseAccountantLinkCode"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseAlphaAccountIdentifier"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseAuditTracking"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseCreditLimitWarning"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseDailyAging"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseHybridLayout"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseInventoryPrice"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseLiveCurrencyRates"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseMultiCurrency"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseOnlineBackupRestore"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseRetailManager"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseSmallBusinessEntityConcessions"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["UseTimesheets"].ToString()));
                record.SetInt32(i++, int.Parse(row["UseTimesheetsAction"].ToString()));
                record.SetInt32(i++, int.Parse(row["UseTimesheetsWeekStarts"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["VendorUseCardTaxCode"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["VerifyDataOnBackup"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["WarnDuplicateCheque"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["WarnDuplicateInvoice"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["WarnDuplicatePO"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["WarnTransactionNoJobAssigned"].ToString()));
                record.SetBoolean(i++, bool.Parse(row["WarnVendorHasNoABN"].ToString()));
            });
        }

        public override void InsertCompanySendEmailProfile(DataTable companySendEmailProfileTable)
        {
            DatabaseManager.InsertDataToTable(companySendEmailProfileTable, "CompanySendEmailProfile", (record, row) =>
            {
                // Five values fill ordinals 2–6; CCme must read "True" or "False", and
                // SendEmailOption must be an integer.
                var i = 2;
                record.SetBoolean(i++, bool.Parse(row["CCme"].ToString()));
                record.SetString(i++, row["CCToEmail"].ToString());
                record.SetString(i++, row["FromName"].ToString());
                record.SetString(i++, row["ReplyToEmail"].ToString());
                record.SetInt32(i++, int.Parse(row["SendEmailOption"].ToString()));
            });
        }

        public override void InsertTaxCodes(DataTable taxCodesTable)
        {
            // The rename changes the caller's DataTable itself, and the callbacks below read the
            // new names. A table passed in a second time no longer has "id" or "CodeType", so the
            // indexer returns null and this line throws NullReferenceException.
            taxCodesTable.Columns["id"].ColumnName = "TaxCodeId";
            taxCodesTable.Columns["CodeType"].ColumnName = "TaxCodeType";
            DatabaseManager.InsertDataToTable(taxCodesTable, "TaxCode", (record, row) =>
            {
                // Tax code values fill ordinals 4–15 with 10 skipped: CalculationMethod is at 4,
                // IsSystem at 9, PayedBehaviour at 11, Rate at 12, TaxCodeType at 14 and Threshold
                // at 15.
                var i = 4;
                record.SetString(i++, row["CalculationMethod"].ToString());
                record.SetString(i++, row["Code"].ToString());
                record.SetInt32(i++, int.Parse(row["CollectedBehaviour"].ToString()));
                record.SetString(i++, row["Description"].ToString());
                record.SetBoolean(i++, bool.Parse(row["IncludeInGstReturn"].ToString() ?? "false"));
                record.SetBoolean(i++, bool.Parse(row["IsSystem"].ToString()));
                i++; //  IsWetNotAssigned
                record.SetInt32(i++, int.Parse(row["PayedBehaviour"].ToString()));
                record.SetDouble(i++, double.Parse(row["Rate"].ToString()));
                record.SetString(i++, row["RoundingMethod"].ToString());
                record.SetInt16(i++, short.Parse(row["TaxCodeType"].ToString()));
                record.SetDecimal(i++, decimal.Parse(row["Threshold"].ToString()));
            });
            // The same rows are passed twice more, first to TaxCodeCollectedAccount and then to
            // TaxCodePaidAccount; each of these callbacks writes only the renamed TaxCodeId, into
            // ordinal 0.
            DatabaseManager.InsertDataToTable(taxCodesTable, "TaxCodeCollectedAccount", (record, row) =>
            {
                record.SetInt32(0, int.Parse(row["TaxCodeId"].ToString()));
            });
            DatabaseManager.InsertDataToTable(taxCodesTable, "TaxCodePaidAccount", (record, row) =>
            {
                record.SetInt32(0, int.Parse(row["TaxCodeId"].ToString()));
            });
        }
    }
}
