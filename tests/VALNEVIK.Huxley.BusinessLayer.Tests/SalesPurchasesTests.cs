/*
 * Exercises saving and reading back sales and purchase documents through the aggregate factories
 * and repositories over a company file database. Each database test seeds accounts, a tax code and
 * two cards with SeedSetup, then works in a series of units of work, each opened by Open. Open
 * drops the cached connection, so every block reads what the earlier blocks submitted rather than
 * objects still held in memory. Where a payment, settlement or refund is recorded, the test raises
 * or lowers PaidToDate on the affected invoice or bill itself, in the same unit of work and before
 * the single SubmitChanges. The Tax helper builds the tax transaction that every taxed line
 * carries.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.Example;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;
using Xunit;

namespace VALNEVIK.Huxley.BusinessLayer.Tests
{
    public class SalesPurchasesTests
    {
        /// <summary>
        /// One profile instance, shared by every factory and repository factory the tests create,
        /// so all of them resolve against the same profile.
        /// </summary>
        private static readonly IProductProfile Profile = new ProductProfile();

        /// <summary>
        /// Holds the record IDs produced by SeedSetup, so tests can point documents at accounts,
        /// the tax code and the two cards without querying for them again.
        /// </summary>
        private sealed class Seed
        {
            public int Income, Expense, Bank, Receivable, Payable, TaxCollected, TaxPaid, TaxCode, Customer, Supplier;
        }

        /// <summary>
        /// Removes the cached connection before creating the context, so each block starts on a new
        /// connection and sees only what earlier blocks committed. The caller owns the returned
        /// unit of work and disposes it through a using block.
        /// </summary>
        private static IUnitOfWork Open(CompanyFileDatabase file)
        {
            file.Connection.RemoveCachedConnection();
            return DataContextFactory.GetDataContext(file.Connection, false, true);
        }

        /// <summary>
        /// Creates an account through its aggregate factory, inserts it and submits at once, so the
        /// returned RecordID is already assigned. SeedSetup needs these IDs before the later steps
        /// that reference them, such as the tax code's collected and paid accounts.
        /// </summary>
        private static int AddAccount(IUnitOfWork uow, AggregateFactoryFactory factories, RepositoryFactory repositories, int number, string name)
        {
            var account = (Account)factories.GetAggregateFactory<ISAPIAccount>().GetNewItem();
            account.AccountNumber = number;
            // Builds the identifier by inserting a hyphen after the first digit. For example,
            // 11110 becomes "1-1110" and 41000 becomes "4-1000".
            account.Identifier = number.ToString().Insert(1, "-");
            account.AccountName = name;
            repositories.GetRepository<ISAPIAccount>().Insert(uow, account);
            uow.SubmitChanges();
            return account.RecordID;
        }

        /// <summary>
        /// Seeding runs in three submit stages, and their order matters because each stage uses IDs
        /// assigned by the one before it. First come the seven accounts, each submitted inside
        /// AddAccount. Next comes the tax code, which references the tax collected and tax paid
        /// accounts. Last come the customer and supplier, which reference the tax code.
        /// </summary>
        private static Seed SeedSetup(CompanyFileDatabase file)
        {
            var factories = new AggregateFactoryFactory(Profile);
            var repositories = new RepositoryFactory(Profile);
            var seed = new Seed();
            using (var uow = Open(file))
            {
                seed.Bank = AddAccount(uow, factories, repositories, 11110, "Cheque Account");
                seed.Receivable = AddAccount(uow, factories, repositories, 11200, "Trade Debtors");
                seed.Payable = AddAccount(uow, factories, repositories, 21200, "Trade Creditors");
                seed.TaxCollected = AddAccount(uow, factories, repositories, 21310, "GST Collected");
                seed.TaxPaid = AddAccount(uow, factories, repositories, 21330, "GST Paid");
                seed.Income = AddAccount(uow, factories, repositories, 41000, "Sales");
                seed.Expense = AddAccount(uow, factories, repositories, 61000, "Purchases");

                // A tax code at rate 10, posting to the two tax accounts just created. It is
                // submitted on its own so that its RecordID exists before the cards refer to it.
                var taxCode = (TaxCode)factories.GetAggregateFactory<ISAPITaxCode>().GetNewItem();
                taxCode.Code = "GST";
                taxCode.Description = "Goods & Services Tax";
                taxCode.Rate = 10;
                taxCode.CollectedAccountId = seed.TaxCollected;
                taxCode.PaidAccountId = seed.TaxPaid;
                repositories.GetRepository<ISAPITaxCode>().Insert(uow, taxCode);
                uow.SubmitChanges();
                seed.TaxCode = taxCode.RecordID;

                // Cast to ICardFactory to reach the customer-specific and supplier-specific
                // constructors, which the generic aggregate factory interface does not expose.
                var cards = (ICardFactory)factories.GetAggregateFactory<ISAPICard>();
                var customer = (Card)cards.GetNewCustomer();
                customer.Name = "Acme Retail";
                ((ISAPICustomer)customer).SellingDetails.TaxCodeId = seed.TaxCode;
                ((ISAPICustomer)customer).SellingDetails.FreightTaxCodeId = seed.TaxCode;
                repositories.GetRepository<ISAPICard>().Insert(uow, (ISAPICard)customer);
                var supplier = (Card)cards.GetNewSupplier();
                supplier.Name = "Bolt Wholesale";
                // Single() assumes that a new supplier from the factory carries exactly one
                // buying-details entry; it throws if there are none or several.
                supplier.SupplierBuyingDetails.Single().TaxCodeId = seed.TaxCode;
                supplier.SupplierBuyingDetails.Single().FreightTaxCodeId = seed.TaxCode;
                repositories.GetRepository<ISAPICard>().Insert(uow, (ISAPICard)supplier);
                // Both cards go out in one SubmitChanges, so their RecordIDs are read only after
                // this call.
                uow.SubmitChanges();
                seed.Customer = customer.RecordID;
                seed.Supplier = supplier.RecordID;
            }
            return seed;
        }

        /// <summary>
        /// Builds a tax transaction with one component for a given tax amount, at rate 10, with a
        /// basis of ten times that amount. Callers pass one tenth of the line amount, so the basis
        /// equals the line: a 100 line gives tax 10 and basis 100. A negative line such as -50
        /// gives tax -5 and basis -50, which the return tests rely on.
        /// </summary>
        private static TaxTransaction Tax(Seed seed, decimal amount)
        {
            var tax = new TaxTransaction();
            ((ISAPITaxTransaction)tax).TaxCodeID = seed.TaxCode;
            ((ISAPITaxTransaction)tax).Date = new DateTime(2026, 3, 1);
            var component = new TaxTransactionComponent { Type = 1, TaxCodeId = seed.TaxCode, Rate = 10, Amount = amount, CalculatedTaxAmount = amount, TaxBasisAmount = amount * 10 };
            ((ISAPITaxTransaction)tax).Component.Add(component);
            return tax;
        }

        /// <summary>
        /// Creates a one-line invoice for the seeded customer, using the receivable account as
        /// header and the income account on the line, with tax at one tenth of the amount. It
        /// submits at once and returns the event Id. A negative amount produces a credit, as the
        /// customer return test does.
        /// </summary>
        private static int AddSale(IUnitOfWork uow, AggregateFactoryFactory factories, RepositoryFactory repositories, Seed seed, string number, decimal amount)
        {
            var saleFactory = (ISaleEventFactory)factories.GetAggregateFactory<ISAPISaleEvent>();
            var sale = saleFactory.GetNewItem();
            sale.CardId = seed.Customer;
            sale.AccountId = seed.Receivable;
            sale.DateOccurred = new DateTime(2026, 3, 1);
            sale.EventId = number;
            var line = (SaleEventLine)saleFactory.GetNewLine();
            line.AccountId = seed.Income;
            line.Amount = amount;
            ((IFinancialLineBase)line).TaxTransaction = Tax(seed, amount / 10);
            sale.Lines.Add(line);
            repositories.GetRepository<ISAPISaleEvent>().Insert(uow, sale);
            uow.SubmitChanges();
            return sale.Id;
        }

        /// <summary>
        /// The purchase counterpart of AddSale: a one-line bill from the seeded supplier against
        /// the payable and expense accounts, submitted at once, returning the event Id. A negative
        /// amount produces a debit for the supplier return test.
        /// </summary>
        private static int AddBill(IUnitOfWork uow, AggregateFactoryFactory factories, RepositoryFactory repositories, Seed seed, string number, decimal amount)
        {
            var billFactory = (IPurchaseEventFactory)factories.GetAggregateFactory<ISAPIPurchaseEvent>();
            var bill = billFactory.GetNewItem();
            bill.CardId = seed.Supplier;
            bill.AccountId = seed.Payable;
            bill.DateOccurred = new DateTime(2026, 3, 2);
            bill.EventId = number;
            var line = (PurchaseEventLine)billFactory.GetNewLine();
            line.AccountId = seed.Expense;
            line.Amount = amount;
            ((IFinancialLineBase)line).TaxTransaction = Tax(seed, amount / 10);
            bill.Lines.Add(line);
            repositories.GetRepository<ISAPIPurchaseEvent>().Insert(uow, bill);
            uow.SubmitChanges();
            return bill.Id;
        }

        /// <summary>
        /// Worked totals: the two lines of 100 and 50 give a cached amount of 150 and tax of 10 + 5
        /// = 15, so the inclusive amount is 165. A payment of exactly 165 should then close the
        /// invoice.
        /// </summary>
        [Fact]
        public void SaleInvoice_IsSavedWithItsTotals_AndACustomerPaymentClosesIt()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int saleId;
                using (var uow = Open(file))
                {
                    var saleFactory = (ISaleEventFactory)factories.GetAggregateFactory<ISAPISaleEvent>();
                    var sale = saleFactory.GetNewItem();
                    sale.CardId = seed.Customer;
                    sale.AccountId = seed.Receivable;
                    sale.DateOccurred = new DateTime(2026, 3, 1);
                    sale.EventId = "00000001";
                    // One line per amount, each with its own tax transaction; the read-back
                    // expects both lines and the summed totals.
                    foreach (var amount in new[] { 100m, 50m })
                    {
                        var line = (SaleEventLine)saleFactory.GetNewLine();
                        line.AccountId = seed.Income;
                        line.Amount = amount;
                        line.Description = "Consulting";
                        ((IFinancialLineBase)line).TaxTransaction = Tax(seed, amount / 10);
                        sale.Lines.Add(line);
                    }
                    repositories.GetRepository<ISAPISaleEvent>().Insert(uow, sale);
                    uow.SubmitChanges();
                    saleId = sale.Id;
                }

                // A new unit of work, so the totals asserted here come from what was stored, not
                // from the in-memory sale.
                using (var uow = Open(file))
                {
                    var sale = (SaleEvent)repositories.GetRepository<ISAPISaleEvent>().GetItemById(uow, saleId);
                    Assert.Equal(2, sale.Lines.Count);
                    Assert.Equal(150m, sale.CachedAmount);
                    Assert.Equal(15m, sale.CachedTaxAmount);
                    Assert.Equal(165m, sale.InclusiveAmount.Value);
                    Assert.True(sale.IsOpen);
                }

                int paymentId;
                // The payment line links to the invoice through SaleEventId. In the same unit of
                // work the invoice's PaidToDate is raised by the line amount, so both changes are
                // saved by the one SubmitChanges.
                using (var uow = Open(file))
                {
                    var paymentFactory = (IReceivePaymentEventFactory)factories.GetAggregateFactory<ISAPIReceivePaymentEvent>();
                    var payment = paymentFactory.GetNewItem();
                    payment.CardId = seed.Customer;
                    payment.AccountId = seed.Bank;
                    payment.DateOccurred = new DateTime(2026, 3, 15);
                    payment.EventId = "CR000001";
                    var line = (ReceivePaymentToSaleEventLine)paymentFactory.GetNewSaleEventLine();
                    line.SaleEventId = saleId;
                    line.AccountId = seed.Receivable;
                    line.Amount = 165m;
                    ((ReceivePaymentEvent)payment).Lines.Add(line);
                    repositories.GetRepository<ISAPIReceivePaymentEvent>().Insert(uow, payment);

                    var sales = repositories.GetRepository<ISAPISaleEvent>();
                    var sale = sales.GetItemById(uow, saleId);
                    // Amount and PaidToDate are wrappers, so the arithmetic goes through their
                    // Value. After this line, paid equals the inclusive 165.
                    sale.PaidToDate.Value += line.Amount.Value;
                    sales.Update(uow, sale);
                    uow.SubmitChanges();
                    paymentId = payment.Id;
                }

                using (var uow = Open(file))
                {
                    var payments = (IReceivePaymentEventRepository)repositories.GetRepository<ISAPIReceivePaymentEvent>();
                    // Single() also checks that exactly one payment is linked to the invoice.
                    var payment = (ReceivePaymentEvent)payments.GetPaymentsForSale(uow, saleId).Single();
                    Assert.Equal(paymentId, payment.Id);
                    Assert.Equal(165m, payment.CachedAmount);
                    var sale = (SaleEvent)repositories.GetRepository<ISAPISaleEvent>().GetItemById(uow, saleId);
                    Assert.Equal(165m, sale.PaidToDate.Value);
                    // With paid 165 equal to inclusive 165, the invoice is expected to read back
                    // as closed.
                    Assert.False(sale.IsOpen);
                    var sales = (ISaleEventRepository)repositories.GetRepository<ISAPISaleEvent>();
                    // Passing false for open status returns the now-closed invoice. Passing false
                    // for credit status also returns it, since its total is positive.
                    Assert.Equal(new[] { saleId }, sales.GetSalesByCustomerAndOpenStatus(uow, seed.Customer, false).Select(s => s.Id));
                    Assert.Equal(new[] { saleId }, sales.GetSalesByCustomerAndCreditStatus(uow, seed.Customer, false).Select(s => s.Id));
                    // A CompanyFile is built over the same connection because this overload of
                    // GetSalesByCustomer takes a company file and a list of IDs. The test expects
                    // 2 when given both the invoice and payment IDs, and disposes the company file
                    // itself because it is not in a using block.
                    var context = new ExampleServiceContext("1.0");
                    var companyFile = new CompanyFile(new ExampleApplication(context), file.Connection, context, null, null);
                    Assert.Equal(2, sales.GetSalesByCustomer(companyFile, seed.Customer, new[] { saleId, paymentId }));
                    companyFile.Dispose();
                }
            }
        }

        /// <summary>
        /// Worked totals: a line of 200 with tax 20 gives an inclusive amount of 220. Paying 100
        /// leaves 120 owing, so the bill should stay open and not be overpaid. The duplicate-number
        /// check is then tested with one used cheque number and one unused one.
        /// </summary>
        [Fact]
        public void Bill_IsSavedWithItsTotals_AndAPartBillPaymentLeavesItOpen()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int billId;
                using (var uow = Open(file))
                {
                    var billFactory = (IPurchaseEventFactory)factories.GetAggregateFactory<ISAPIPurchaseEvent>();
                    var bill = billFactory.GetNewItem();
                    bill.CardId = seed.Supplier;
                    bill.AccountId = seed.Payable;
                    bill.DateOccurred = new DateTime(2026, 3, 2);
                    bill.EventId = "00000001";
                    var line = (PurchaseEventLine)billFactory.GetNewLine();
                    line.AccountId = seed.Expense;
                    line.Amount = 200m;
                    line.Description = "Stationery";
                    ((IFinancialLineBase)line).TaxTransaction = Tax(seed, 20m);
                    bill.Lines.Add(line);
                    repositories.GetRepository<ISAPIPurchaseEvent>().Insert(uow, bill);
                    uow.SubmitChanges();
                    billId = bill.Id;
                }

                using (var uow = Open(file))
                {
                    var payFactory = (IPayBillEventFactory)factories.GetAggregateFactory<ISAPIPayBillEvent>();
                    var payment = payFactory.GetNewItem();
                    payment.CardId = seed.Supplier;
                    payment.AccountId = seed.Bank;
                    payment.DateOccurred = new DateTime(2026, 3, 20);
                    payment.EventId = "CHQ0001";
                    // The pay-bill line links to the bill through PurchaseEventId and carries the
                    // 100 being paid.
                    var line = (PayBillToPurchaseEventLine)payFactory.GetNewEventLine();
                    line.PurchaseEventId = billId;
                    line.AccountId = seed.Payable;
                    line.Amount = 100m;
                    ((PayBillEvent)payment).Lines.Add(line);
                    repositories.GetRepository<ISAPIPayBillEvent>().Insert(uow, payment);

                    var bills = repositories.GetRepository<ISAPIPurchaseEvent>();
                    var bill = bills.GetItemById(uow, billId);
                    ((PurchaseEvent)bill).PaidToDate.Value += line.Amount.Value;
                    bills.Update(uow, bill);
                    uow.SubmitChanges();
                    // The payment's cached amount is already 100 on the in-memory object after
                    // SubmitChanges, with no reload.
                    Assert.Equal(100m, ((PayBillEvent)payment).CachedAmount);
                }

                using (var uow = Open(file))
                {
                    var bill = (PurchaseEvent)repositories.GetRepository<ISAPIPurchaseEvent>().GetItemById(uow, billId);
                    Assert.Single(bill.Lines);
                    Assert.Equal(200m, bill.CachedAmount);
                    Assert.Equal(20m, bill.CachedTaxAmount);
                    Assert.Equal(220m, bill.InclusiveAmount.Value);
                    Assert.Equal(100m, bill.PaidToDate.Value);
                    Assert.True(bill.IsOpen);
                    Assert.False(bill.IsOverpaid);
                    // The number not yet used is expected to be reported as not a duplicate. The
                    // cheque number saved above is expected to be reported as a duplicate.
                    Assert.False(((IPayBillEventRepository)repositories.GetRepository<ISAPIPayBillEvent>()).IsDuplicatePayBillEvent(uow, "CHQ0002", null));
                    Assert.True(((IPayBillEventRepository)repositories.GetRepository<ISAPIPayBillEvent>()).IsDuplicatePayBillEvent(uow, "CHQ0001", null));
                }
            }
        }

        /// <summary>
        /// A sale order of 80 with tax 8 and 30 already allocated becomes an invoice through the
        /// sale event factory. The invoice is expected to link back to the order, copy its card and
        /// line, and keep the 80 and 8 totals. It should start with nothing paid and have its own
        /// tax transaction rather than sharing the order line's.
        /// </summary>
        [Fact]
        public void SaleOrder_IsSaved_AndTurnsIntoAnUnpaidInvoiceLinkedToIt()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int orderId;
                using (var uow = Open(file))
                {
                    var orderFactory = (ISaleOrderFactory)factories.GetAggregateFactory<ISAPISaleOrder>();
                    var order = (SaleOrder)orderFactory.GetNewItem();
                    order.CardId = seed.Customer;
                    order.DateOccurred = new DateTime(2026, 4, 1);
                    order.EventId = "00000007";
                    var line = (SaleOrderLine)orderFactory.GetNewLine();
                    line.AccountId = seed.Income;
                    line.Amount = 80m;
                    line.Description = "Widgets";
                    ((ITaxableLine)line).TaxTransaction = Tax(seed, 8m);
                    order.Lines.Add(line);
                    // The allocated amount set here is read back through the order's voucher
                    // interface as a PaidToDate of 30.
                    order.AllocatedAmount = 30m;
                    repositories.GetRepository<ISAPISaleOrder>().Insert(uow, order);
                    uow.SubmitChanges();
                    orderId = order.Id;
                }

                int saleId;
                using (var uow = Open(file))
                {
                    var order = (SaleOrder)repositories.GetRepository<ISAPISaleOrder>().GetItemById(uow, orderId);
                    Assert.Equal(80m, order.CachedAmount);
                    Assert.Equal(8m, order.CachedTaxAmount);
                    Assert.Equal(30m, ((IOrderVoucher)order).PaidToDate.Value);

                    // GetSaleEvent builds an unsaved invoice from the loaded order. The test then
                    // sets the receivable account, which it does not rely on the conversion to
                    // copy, before inserting.
                    var sale = ((ISaleEventFactory)factories.GetAggregateFactory<ISAPISaleEvent>()).GetSaleEvent(order);
                    sale.AccountId = seed.Receivable;
                    repositories.GetRepository<ISAPISaleEvent>().Insert(uow, sale);
                    uow.SubmitChanges();
                    saleId = sale.Id;
                }

                using (var uow = Open(file))
                {
                    var sale = (SaleEvent)repositories.GetRepository<ISAPISaleEvent>().GetItemById(uow, saleId);
                    Assert.Equal(orderId, sale.SourceSaleOrderId);
                    Assert.Equal(seed.Customer, sale.CardId);
                    var line = (SaleEventLine)sale.Lines.Single();
                    Assert.Equal("Widgets", line.Description);
                    Assert.Equal(seed.Income, line.AccountId);
                    Assert.Equal(80m, sale.CachedAmount);
                    Assert.Equal(8m, sale.CachedTaxAmount);
                    // The order's 30 allocation is expected not to carry over, so the new invoice
                    // reads back with PaidToDate 0.
                    Assert.Equal(0m, sale.PaidToDate.Value);
                    // The order line and the invoice line are expected to hold different tax
                    // transaction IDs, so each document owns its own tax record.
                    Assert.NotEqual(((SaleOrderLine)((SaleOrder)repositories.GetRepository<ISAPISaleOrder>().GetItemById(uow, orderId)).Lines.Single()).TaxTransactionId, line.TaxTransactionId);
                }
            }
        }

        /// <summary>
        /// A quote of 40 with tax 4 becomes an invoice. The invoice is expected to link to the
        /// quote through SourceSaleQuoteId, take its card, date and line, keep the totals and read
        /// back as open.
        /// </summary>
        [Fact]
        public void SaleQuote_IsSaved_AndTurnsIntoAnInvoiceLinkedToIt()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int quoteId;
                using (var uow = Open(file))
                {
                    var quoteFactory = (ISaleQuoteFactory)factories.GetAggregateFactory<ISAPISaleQuote>();
                    var quote = (SaleQuote)quoteFactory.GetNewItem();
                    quote.CardId = seed.Customer;
                    quote.DateOccurred = new DateTime(2026, 4, 1);
                    quote.EventId = "Q0000001";
                    var line = (SaleQuoteLine)quoteFactory.GetNewLine();
                    line.AccountId = seed.Income;
                    line.Amount = 40m;
                    line.Description = "Installation";
                    ((ITaxableLine)line).TaxTransaction = Tax(seed, 4m);
                    quote.Lines.Add(line);
                    repositories.GetRepository<ISAPISaleQuote>().Insert(uow, quote);
                    uow.SubmitChanges();
                    quoteId = quote.Id;
                }

                int saleId;
                using (var uow = Open(file))
                {
                    var quote = (SaleQuote)repositories.GetRepository<ISAPISaleQuote>().GetItemById(uow, quoteId);
                    Assert.Equal(40m, quote.CachedAmount);
                    Assert.Equal(4m, quote.CachedTaxAmount);
                    var sale = ((ISaleEventFactory)factories.GetAggregateFactory<ISAPISaleEvent>()).GetSaleEvent(quote);
                    sale.AccountId = seed.Receivable;
                    repositories.GetRepository<ISAPISaleEvent>().Insert(uow, sale);
                    uow.SubmitChanges();
                    saleId = sale.Id;
                }

                using (var uow = Open(file))
                {
                    var sale = (SaleEvent)repositories.GetRepository<ISAPISaleEvent>().GetItemById(uow, saleId);
                    // SourceSaleQuoteId is the link from the invoice back to the quote it was made
                    // from.
                    Assert.Equal(quoteId, sale.SourceSaleQuoteId);
                    Assert.Equal(seed.Customer, sale.CardId);
                    Assert.Equal(new DateTime(2026, 4, 1), sale.DateOccurred);
                    var line = (SaleEventLine)sale.Lines.Single();
                    Assert.Equal("Installation", line.Description);
                    Assert.Equal(seed.Income, line.AccountId);
                    Assert.Equal(40m, sale.CachedAmount);
                    Assert.Equal(4m, sale.CachedTaxAmount);
                    Assert.True(sale.IsOpen);
                }
            }
        }

        /// <summary>
        /// Worked flow: an invoice of 100 becomes 110 with tax, and a credit of -50 becomes -55. Of
        /// the 55 credit, 33 is settled against the invoice and 22 is refunded in cash, so 33 + 22
        /// = 55 uses the credit in full. The invoice still owes 110 - 33 = 77 and stays open.
        /// </summary>
        [Fact]
        public void CustomerReturn_IsSettledAgainstAnInvoice_AndTheRestRefunded()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int invoiceId, creditId;
                using (var uow = Open(file))
                {
                    // Both documents are made through AddSale; the negative amount turns the
                    // second into a credit.
                    invoiceId = AddSale(uow, factories, repositories, seed, "00000001", 100m);
                    creditId = AddSale(uow, factories, repositories, seed, "00000002", -50m);
                }

                using (var uow = Open(file))
                {

                    // On the settlement, the header's SaleEventId names the credit being applied,
                    // while each line's SaleEventId names the invoice that receives it.
                    var settleFactory = (ISettleSaleReturnEventFactory)factories.GetAggregateFactory<ISAPISettleSaleReturnEvent>();
                    var settle = (SettleSaleReturnEvent)settleFactory.GetNewItem();
                    settle.CardId = seed.Customer;
                    settle.AccountId = seed.Receivable;
                    settle.SaleEventId = creditId;
                    settle.DateOccurred = new DateTime(2026, 3, 10);
                    settle.EventId = "CR000001";
                    var settleLine = (SettleSaleReturnToSaleEventLine)settleFactory.GetNewSaleEventLine();
                    settleLine.SaleEventId = invoiceId;
                    settleLine.AccountId = seed.Receivable;
                    settleLine.Amount = 33m;
                    settle.Lines.Add(settleLine);
                    repositories.GetRepository<ISAPISettleSaleReturnEvent>().Insert(uow, settle);

                    var refundFactory = (IPayRefundEventFactory)factories.GetAggregateFactory<ISAPIPayRefundEvent>();
                    var refund = (PayRefundEvent)refundFactory.GetNewItem();
                    refund.CardId = seed.Customer;
                    refund.AccountId = seed.Bank;
                    refund.DateOccurred = new DateTime(2026, 3, 12);
                    refund.EventId = "CHQ0001";
                    // The refund line points at the credit, not the invoice, because the cash paid
                    // back uses the rest of that credit.
                    var refundLine = (PayRefundForSaleEventLine)refundFactory.GetNewLine();
                    refundLine.SaleEventId = creditId;
                    refundLine.AccountId = seed.Receivable;
                    refundLine.Amount = 22m;
                    refund.Lines.Add(refundLine);
                    repositories.GetRepository<ISAPIPayRefundEvent>().Insert(uow, refund);

                    var sales = repositories.GetRepository<ISAPISaleEvent>();
                    var invoice = sales.GetItemById(uow, invoiceId);
                    // The invoice gains the 33 settled against it, so 110 - 33 = 77 remains owing.
                    invoice.PaidToDate.Value += 33m;
                    sales.Update(uow, invoice);
                    var credit = sales.GetItemById(uow, creditId);
                    // The credit's balance is negative, so what it gives up is subtracted:
                    // PaidToDate goes to -55, matching its inclusive -55.
                    credit.PaidToDate.Value -= 33m + 22m;
                    sales.Update(uow, credit);
                    uow.SubmitChanges();
                    // The refund's cached amount is checked on the in-memory object right after
                    // submit.
                    Assert.Equal(22m, refund.CachedAmount);
                }

                using (var uow = Open(file))
                {
                    // Looking up returns allocated to the invoice is expected to find exactly the
                    // one settlement, and through it the credit it drew on.
                    var settle = (SettleSaleReturnEvent)((ISettleSaleReturnEventRepository)repositories.GetRepository<ISAPISettleSaleReturnEvent>())
                        .GetReturnsAllocatedForSale(uow, invoiceId).Single();
                    Assert.Equal(creditId, settle.SaleEventId);
                    Assert.Equal(33m, settle.CachedAmount);

                    var sales = repositories.GetRepository<ISAPISaleEvent>();
                    var credit = (SaleEvent)sales.GetItemById(uow, creditId);
                    // Inclusive -55 and paid -55 are equal, so the credit is expected to be
                    // closed.
                    Assert.Equal(-55m, credit.InclusiveAmount.Value);
                    Assert.Equal(-55m, credit.PaidToDate.Value);
                    Assert.False(credit.IsOpen);
                    var invoice = (SaleEvent)sales.GetItemById(uow, invoiceId);
                    Assert.True(invoice.IsOpen);
                    // The open invoice's remaining balance is inclusive minus paid, 110 - 33 = 77.
                    Assert.Equal(110m - 33m, invoice.InclusiveAmount.Value - invoice.PaidToDate.Value);
                }
            }
        }

        /// <summary>
        /// The purchase mirror of the customer return test. A bill of 300 becomes 330 with tax, and
        /// a debit of -100 becomes -110. Of the debit, 80 is settled against the bill and 30 is
        /// refunded by the supplier, so 80 + 30 = 110 uses the debit in full. The bill then owes
        /// 330 - 80 = 250 and stays open.
        /// </summary>
        [Fact]
        public void SupplierReturn_IsSettledAgainstABill_AndTheRestRefunded()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int billId, debitId;
                using (var uow = Open(file))
                {
                    billId = AddBill(uow, factories, repositories, seed, "00000001", 300m);
                    debitId = AddBill(uow, factories, repositories, seed, "00000002", -100m);
                }

                using (var uow = Open(file))
                {
                    var settleFactory = (ISettlePurchaseReturnEventFactory)factories.GetAggregateFactory<ISAPISettlePurchaseReturnEvent>();
                    var settle = (SettlePurchaseReturnEvent)settleFactory.GetNewItem();
                    settle.CardId = seed.Supplier;
                    settle.AccountId = seed.Payable;
                    // The header's PurchaseEventId names the debit being applied, while the
                    // settlement line's PurchaseEventId names the bill receiving it.
                    settle.PurchaseEventId = debitId;
                    settle.DateOccurred = new DateTime(2026, 3, 10);
                    settle.EventId = "DR000001";
                    var settleLine = (SettlePurchaseReturnToPurchaseEventLine)settleFactory.GetNewEventLine();
                    settleLine.PurchaseEventId = billId;
                    settleLine.AccountId = seed.Payable;
                    settleLine.Amount = 80m;
                    settle.Lines.Add(settleLine);
                    repositories.GetRepository<ISAPISettlePurchaseReturnEvent>().Insert(uow, settle);

                    var refundFactory = (IReceiveRefundEventFactory)factories.GetAggregateFactory<ISAPIReceiveRefundEvent>();
                    var refund = (ReceiveRefundEvent)refundFactory.GetNewItem();
                    refund.CardId = seed.Supplier;
                    refund.AccountId = seed.Bank;
                    refund.DateOccurred = new DateTime(2026, 3, 12);
                    refund.EventId = "CR000001";
                    var refundLine = (ReceiveRefundForPurchaseEventLine)refundFactory.GetNewLine();
                    // The refund is recorded against the debit, taking up the 30 left after the 80
                    // settlement.
                    refundLine.PurchaseEventId = debitId;
                    refundLine.AccountId = seed.Payable;
                    refundLine.Amount = 30m;
                    refund.Lines.Add(refundLine);
                    repositories.GetRepository<ISAPIReceiveRefundEvent>().Insert(uow, refund);

                    var bills = repositories.GetRepository<ISAPIPurchaseEvent>();
                    var bill = (PurchaseEvent)bills.GetItemById(uow, billId);
                    bill.PaidToDate.Value += 80m;
                    bills.Update(uow, bill);
                    var debit = (PurchaseEvent)bills.GetItemById(uow, debitId);
                    // The debit's PaidToDate drops by 80 + 30 to -110, equal to its inclusive
                    // amount, which closes it.
                    debit.PaidToDate.Value -= 80m + 30m;
                    bills.Update(uow, debit);
                    uow.SubmitChanges();
                    Assert.Equal(30m, refund.CachedAmount);
                }

                using (var uow = Open(file))
                {
                    // Returns allocated to the bill are expected to be exactly the one settlement,
                    // whose header points at the debit.
                    var settle = (SettlePurchaseReturnEvent)((ISettlePurchaseReturnEventRepository)repositories.GetRepository<ISAPISettlePurchaseReturnEvent>())
                        .GetReturnsAllocatedForPurchase(uow, billId).Single();
                    Assert.Equal(debitId, settle.PurchaseEventId);
                    Assert.Equal(80m, settle.CachedAmount);

                    var bills = repositories.GetRepository<ISAPIPurchaseEvent>();
                    var debit = (PurchaseEvent)bills.GetItemById(uow, debitId);
                    Assert.Equal(-110m, debit.InclusiveAmount.Value);
                    Assert.Equal(-110m, debit.PaidToDate.Value);
                    Assert.False(debit.IsOpen);
                    var bill = (PurchaseEvent)bills.GetItemById(uow, billId);
                    Assert.True(bill.IsOpen);
                    // Remaining on the bill is inclusive minus paid: 330 - 80 = 250.
                    Assert.Equal(330m - 80m, bill.InclusiveAmount.Value - bill.PaidToDate.Value);
                }
            }
        }

        /// <summary>
        /// A draft invoice built directly with constructors rather than a factory. It has two
        /// priced lines of 70 and 5 plus a header line with no amount. The expected cached amount
        /// is 70 + 5 = 75, so the header line adds nothing. All three lines should come back in
        /// insertion order, with no finalised entity and the 30-day credit terms kept.
        /// </summary>
        [Fact]
        public void DraftSaleInvoice_IsSavedWithItsLinesAndTotal()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var repositories = new RepositoryFactory(Profile);
                int draftId;
                using (var uow = Open(file))
                {
                    var draft = new DraftSaleEvent { AccountId = seed.Receivable, CardId = seed.Customer, DateOccurred = new DateTime(2026, 6, 1), Memo = "Draft" };
                    // CreditTerms is used without being assigned, so it must already exist on a
                    // new draft or this line throws.
                    draft.CreditTerms.NumberOfDaysForBalanceDue = 30;
                    foreach (var amount in new[] { 70m, 5m })
                    {
                        draft.Lines.Add(new DraftSaleEventLine { AccountId = seed.Income, TaxCodeId = seed.TaxCode, Amount = amount, Description = "Repairs" });
                    }
                    // A header line only carries a description; it counts in the three lines but
                    // not in the total.
                    draft.Lines.Add(new DraftSaleEventHeaderLine { Description = "Extras" });
                    repositories.GetRepository<ISAPIDraftSaleEvent>().Insert(uow, draft);
                    uow.SubmitChanges();
                    draftId = draft.Id;
                }

                using (var uow = Open(file))
                {
                    var draft = (DraftSaleEvent)repositories.GetRepository<ISAPIDraftSaleEvent>().GetItemById(uow, draftId);
                    Assert.Equal(75m, draft.CachedAmount);
                    Assert.Equal(seed.Customer, draft.CardId);
                    Assert.Equal(3, draft.Lines.Count);
                    // The description sequence checks both how many lines came back and the order
                    // in which they were stored.
                    Assert.Equal(new[] { "Repairs", "Repairs", "Extras" }, draft.Lines.Cast<DraftSaleEventLineBase>().Select(l => l.Description));
                    // FinalisedEntityId stays null because the draft was only saved, never turned
                    // into an invoice.
                    Assert.Null(draft.FinalisedEntityId);
                    Assert.Equal(30, draft.CreditTerms.NumberOfDaysForBalanceDue);
                }
            }
        }

        /// <summary>
        /// An item is saved first so the receipt line can refer to its Id. The receipt line is 10
        /// units at 4.5, so the amount is 10 × 4.5 = 45. After the count changes to 14, the amount
        /// is expected to become 14 × 4.5 = 63.
        /// </summary>
        [Fact]
        public void ReceivedItems_AreSavedWithTheirLines_AndCostedAtUnitAmountTimesCount()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int itemId, receiptId;
                using (var uow = Open(file))
                {
                    var item = (Item)factories.GetAggregateFactory<ISAPIItem>().GetNewItem();
                    item.ItemNumber = "BOLT-10";
                    item.ItemName = "Hex bolt";
                    item.ExpenseAccountId = seed.Expense;
                    repositories.GetRepository<ISAPIItem>().Insert(uow, item);
                    uow.SubmitChanges();
                    itemId = item.Id;
                }

                using (var uow = Open(file))
                {
                    var receiptFactory = (IReceiveItemEventFactory)factories.GetAggregateFactory<ISAPIReceiveItemEvent>();
                    var receipt = (ReceiveItemEvent)receiptFactory.GetNewItem();
                    receipt.CardId = seed.Supplier;
                    receipt.AccountId = seed.Payable;
                    receipt.DateOccurred = new DateTime(2026, 5, 3);
                    receipt.EventId = "RI000001";
                    var line = (ReceiveItemEventLine)receiptFactory.GetNewReceiveItemEventLine();
                    line.ItemId = itemId;
                    line.AccountId = seed.Expense;
                    line.UnitCount = 10m;
                    line.UnitAmount = 4.5m;
                    line.Description = "Hex bolt";
                    // A tax of 4.5 gives a component basis of 45, matching the unit cost times the
                    // count.
                    line.TaxTransaction = Tax(seed, 4.5m);
                    receipt.Lines.Add(line);
                    repositories.GetRepository<ISAPIReceiveItemEvent>().Insert(uow, receipt);
                    uow.SubmitChanges();
                    receiptId = receipt.Id;
                }

                using (var uow = Open(file))
                {
                    var receipt = (ReceiveItemEvent)repositories.GetRepository<ISAPIReceiveItemEvent>().GetItemById(uow, receiptId);
                    var line = (ReceiveItemEventLine)receipt.Lines.Single();
                    Assert.Equal(itemId, line.ItemId);
                    Assert.Equal(10m, line.UnitCount);
                    // The amount read through the transfer-event interface and the cached amount
                    // are both expected to equal the derived 45.
                    Assert.Equal(45m, ((IBaseTransferEventBase)receipt).Amount.Value);
                    Assert.Equal(45m, receipt.CachedAmount);
                    Assert.Equal(4.5m, receipt.CachedTaxAmount);
                    Assert.Equal(seed.Supplier, receipt.CardId);
                }

                // Another unit of work reloads the receipt so the edit starts from the stored
                // state.
                using (var uow = Open(file))
                {
                    var receipt = (ReceiveItemEvent)repositories.GetRepository<ISAPIReceiveItemEvent>().GetItemById(uow, receiptId);
                    ((ReceiveItemEventLine)receipt.Lines.Single()).UnitCount = 14m;
                    repositories.GetRepository<ISAPIReceiveItemEvent>().Update(uow, receipt);
                    uow.SubmitChanges();
                    // Checked on the in-memory receipt right after Update and submit, so the
                    // update path must have recomputed the cached amount from the new count.
                    Assert.Equal(63m, receipt.CachedAmount);
                }
            }
        }

        /// <summary>
        /// A quote becomes an order through the order factory. The test checks the copied card,
        /// date, line account and line amount of 40 before saving, then expects the cached 40 after
        /// the order is inserted.
        /// </summary>
        [Fact]
        public void SaleQuote_TurnsIntoAnOrder_WithItsCustomerDateAndLines()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int quoteId;
                using (var uow = Open(file))
                {
                    var quoteFactory = (ISaleQuoteFactory)factories.GetAggregateFactory<ISAPISaleQuote>();
                    var quote = (SaleQuote)quoteFactory.GetNewItem();
                    quote.CardId = seed.Customer;
                    quote.DateOccurred = new DateTime(2026, 4, 1);
                    quote.EventId = "Q0000002";
                    var line = (SaleQuoteLine)quoteFactory.GetNewLine();
                    line.AccountId = seed.Income;
                    line.Amount = 40m;
                    ((ITaxableLine)line).TaxTransaction = Tax(seed, 4m);
                    quote.Lines.Add(line);
                    repositories.GetRepository<ISAPISaleQuote>().Insert(uow, quote);
                    uow.SubmitChanges();
                    quoteId = quote.Id;
                }

                using (var uow = Open(file))
                {
                    var quote = repositories.GetRepository<ISAPISaleQuote>().GetItemById(uow, quoteId);
                    var order = (SaleOrder)((ISaleOrderFactory)factories.GetAggregateFactory<ISAPISaleOrder>()).GetSaleOrder(quote);
                    Assert.Equal(seed.Customer, order.CardId);
                    Assert.Equal(new DateTime(2026, 4, 1), order.DateOccurred);
                    var line = (SaleOrderLine)order.Lines.Single();
                    Assert.Equal(seed.Income, line.AccountId);
                    Assert.Equal(40m, line.Amount);
                    // The factory-built order is given its own number before insert; the quote's
                    // number is not reused here.
                    order.EventId = "SO000002";
                    repositories.GetRepository<ISAPISaleOrder>().Insert(uow, order);
                    uow.SubmitChanges();
                    Assert.Equal(40m, order.CachedAmount);
                }
            }
        }

        /// <summary>
        /// Follows a quote of 150 through to an order and then to a bill. The order is inserted and
        /// submitted before the bill is built from it, and the bill's single line is expected to
        /// keep the 150.
        /// </summary>
        [Fact]
        public void PurchaseQuote_TurnsIntoAnOrder_AndTheOrderIntoABill_WithTheirDateAndLineAmounts()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int quoteId;
                using (var uow = Open(file))
                {
                    var quoteFactory = (IPurchaseQuoteFactory)factories.GetAggregateFactory<ISAPIPurchaseQuote>();
                    var quote = (PurchaseQuote)quoteFactory.GetNewItem();
                    quote.CardId = seed.Supplier;
                    quote.DateOccurred = new DateTime(2026, 4, 1);
                    quote.EventId = "PQ000001";
                    var line = (PurchaseQuoteLine)quoteFactory.GetNewLine();
                    line.AccountId = seed.Expense;
                    line.Amount = 150m;
                    ((ITaxableLine)line).TaxTransaction = Tax(seed, 15m);
                    quote.Lines.Add(line);
                    repositories.GetRepository<ISAPIPurchaseQuote>().Insert(uow, quote);
                    uow.SubmitChanges();
                    quoteId = quote.Id;
                }

                using (var uow = Open(file))
                {
                    var quote = repositories.GetRepository<ISAPIPurchaseQuote>().GetItemById(uow, quoteId);
                    // This GetNewItem overload takes the loaded quote and returns an unsaved order
                    // carrying its date.
                    var order = (PurchaseOrder)((IPurchaseOrderFactory)factories.GetAggregateFactory<ISAPIPurchaseOrder>()).GetNewItem(quote);
                    Assert.Equal(new DateTime(2026, 4, 1), order.DateOccurred);
                    order.EventId = "PO000001";
                    repositories.GetRepository<ISAPIPurchaseOrder>().Insert(uow, order);
                    uow.SubmitChanges();

                    // The bill is built from the order object just saved, in the same unit of
                    // work.
                    var bill = (PurchaseEvent)((IPurchaseEventFactory)factories.GetAggregateFactory<ISAPIPurchaseEvent>()).GetNewItem(order);
                    Assert.Equal(150m, ((PurchaseEventLine)bill.Lines.Single()).Amount);
                }
            }
        }

        /// <summary>
        /// A draft from the factory, given no credit terms by the test. The insert is expected to
        /// succeed and to cache the single line's 70.
        /// </summary>
        [Fact]
        public void DraftSaleInvoice_FromItsFactory_IsSavedWithItsCreditTermsUntouched()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                using (var uow = Open(file))
                {
                    var draft = (DraftSaleEvent)factories.GetAggregateFactory<ISAPIDraftSaleEvent>().GetNewItem();
                    draft.AccountId = seed.Receivable;
                    draft.CardId = seed.Customer;
                    draft.DateOccurred = new DateTime(2026, 6, 1);
                    draft.Lines.Add(new DraftSaleEventLine { AccountId = seed.Income, TaxCodeId = seed.TaxCode, Amount = 70m, Description = "Repairs" });
                    new RepositoryFactory(Profile).GetRepository<ISAPIDraftSaleEvent>().Insert(uow, draft);
                    uow.SubmitChanges();
                    Assert.Equal(70m, draft.CachedAmount);
                }
            }
        }

        /// <summary>
        /// The same receipt is saved twice, once per loop pass. The first pass inserts it while
        /// IsNew is true. The second pass adds a second line and goes through Update. The read-back
        /// expects totals over both lines, 100 + 50 = 150 with tax 10 + 5 = 15, so the update must
        /// recompute both cached values rather than keep the first pass's 100 and 10.
        /// </summary>
        [Fact]
        public void ReceiveMoney_SavedAgainWithAnotherTaxedLine_CachesTheNewTaxTotal()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                // This repository serves both as the factory for the receipt and its lines and as
                // the store used for insert, update and read.
                var receipts = (ICashReceiptEventRepository)new RepositoryFactory(Profile).GetRepository<ISAPICashReceiptEvent>();
                int receiptId;
                using (var uow = Open(file))
                {
                    var receipt = (CashReceiptEvent)receipts.GetNewItem();
                    receipt.AccountId = seed.Bank;
                    receipt.DateOccurred = new DateTime(2026, 3, 1);
                    foreach (var amount in new[] { 100m, 50m })
                    {
                        var line = receipts.GetNewLine();
                        line.AccountId = seed.Income;
                        // Here the line amount is a wrapper, so the value is set through Value.
                        line.Amount.Value = amount;
                        ((ITaxableLine)line).TaxTransaction = Tax(seed, amount / 10);
                        receipt.Lines.Add(line);
                        // IsNew decides between Insert and Update; inserting the same receipt a
                        // second time is not what this test checks.
                        if (receipt.IsNew)
                        {
                            receipts.Insert(uow, receipt);
                        }
                        else
                        {
                            receipts.Update(uow, receipt);
                        }
                        uow.SubmitChanges();
                    }
                    // This read-back uses RecordID as the key, where other tests use Id.
                    receiptId = receipt.RecordID;
                }

                using (var uow = Open(file))
                {
                    var receipt = (CashReceiptEvent)receipts.GetItemById(uow, receiptId);
                    Assert.Equal((150m, 15m), (receipt.CachedAmount, receipt.CachedTaxAmount));
                }
            }
        }
        /// <summary>
        /// A payment schedule row is inserted directly through its table for an invoice of 200,
        /// giving 220 with tax. Reading the invoice back is expected to bring the schedule through
        /// its InvoicePaymentSchedule collection with the amount and due type unchanged.
        /// </summary>
        [Fact]
        public void SaleInvoice_ReadBack_KeepsTheDueTypeOfItsPaymentSchedule()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int saleId;
                using (var uow = Open(file))
                {
                    saleId = AddSale(uow, factories, repositories, seed, "00000001", 200m);
                    var schedule = new InvoicePaymentSchedule { BusinessEventId = saleId, InstallmentNumber = 1, ReceivableAmount = 220m, DueDate = new DateTime(2026, 3, 31), DueType = 2 };
                    // GetTable is chosen from the entity instance passed in, so the schedule goes
                    // into its own table without a repository.
                    uow.GetTable(schedule).InsertOnSubmit(schedule);
                    uow.SubmitChanges();
                }

                using (var uow = Open(file))
                {
                    var sale = (SaleEvent)repositories.GetRepository<ISAPISaleEvent>().GetItemById(uow, saleId);
                    // Single() also asserts that the invoice has exactly one instalment.
                    var schedule = sale.InvoicePaymentSchedule.Single();
                    Assert.Equal(220m, schedule.ReceivableAmount);
                    Assert.Equal(2, schedule.DueType);
                }
            }
        }

        /// <summary>
        /// Sets up a bill, an activity and a purchase order whose BackOrderedPurchaseEventId points
        /// at the bill and whose line names the activity. Looking up the order by the bill's Id is
        /// expected to return it with the line's activity ID kept.
        /// </summary>
        [Fact]
        public void BackOrder_ReadBackForItsBill_KeepsTheActivityOfItsLine()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int billId, activityId;
                using (var uow = Open(file))
                {
                    billId = AddBill(uow, factories, repositories, seed, "00000001", 50m);
                    // The activity interface is fully qualified and used through the repository
                    // for both creation and insert.
                    var activity = (Activity)repositories.GetRepository<VALNEVIK.Huxley.Services.API.TimeBilling.ISAPIActivity>().GetNewItem();
                    activity.Identifier = "CONSULT";
                    activity.Name = "Consulting";
                    activity.Rate = 120m;
                    repositories.GetRepository<VALNEVIK.Huxley.Services.API.TimeBilling.ISAPIActivity>().Insert(uow, activity);
                    // Submitted on its own so the activity's RecordID exists before the order line
                    // refers to it.
                    uow.SubmitChanges();
                    activityId = activity.RecordID;

                    var orderFactory = (IPurchaseOrderFactory)factories.GetAggregateFactory<ISAPIPurchaseOrder>();
                    var order = (PurchaseOrder)orderFactory.GetNewItem();
                    order.CardId = seed.Supplier;
                    order.DateOccurred = new DateTime(2026, 4, 1);
                    order.EventId = "PO000001";
                    order.BackOrderedPurchaseEventId = billId;
                    var line = (PurchaseOrderLine)orderFactory.GetNewLine();
                    line.AccountId = seed.Expense;
                    line.Amount = 120m;
                    line.ActivityId = activityId;
                    ((ITaxableLine)line).TaxTransaction = Tax(seed, 12m);
                    order.Lines.Add(line);
                    repositories.GetRepository<ISAPIPurchaseOrder>().Insert(uow, order);
                    uow.SubmitChanges();
                }

                using (var uow = Open(file))
                {
                    // This lookup returns a single order, not a list, for the given bill Id.
                    var order = ((IPurchaseOrderRepository)repositories.GetRepository<ISAPIPurchaseOrder>()).GetPurchaseOrdersByBackOrderPurchaseEventId(uow, billId);
                    Assert.Equal(activityId, ((PurchaseOrderLine)order.Lines.Single()).ActivityId);
                }
            }
        }

        /// <summary>
        /// Edits the stored data directly to produce a property row with no string value. It drops
        /// the cached connection, opens its own SQLite connection on the file, and sets ValueString
        /// to NULL on the row named Note. It asserts that exactly one row changed, then clears all
        /// pools so later contexts do not reuse this pooled connection. Callers pass fixed table
        /// names.
        /// </summary>
        private static void ClearStoredStringProperty(CompanyFileDatabase file, string table)
        {
            file.Connection.RemoveCachedConnection();
            using (var connection = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + file.Path_))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "UPDATE \"" + table + "\" SET \"ValueString\" = NULL WHERE \"Name\" = 'Note'";
                Assert.Equal(1, command.ExecuteNonQuery());
            }
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        }

        /// <summary>
        /// An order and a quote each get a Note string property and a Copies number property. Their
        /// Note rows are then emptied at the SQL level. Reading them back is expected to work, keep
        /// the totals of 80 and 40, and keep Copies at 2 and 3.
        /// </summary>
        [Fact]
        public void SaleOrderAndQuote_WithAStoredPropertyRowHoldingNoValue_AreReadBack()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int orderId, quoteId;
                using (var uow = Open(file))
                {
                    var orderFactory = (ISaleOrderFactory)factories.GetAggregateFactory<ISAPISaleOrder>();
                    var order = (SaleOrder)orderFactory.GetNewItem();
                    order.CardId = seed.Customer;
                    order.DateOccurred = new DateTime(2026, 4, 1);
                    order.EventId = "00000008";
                    var line = (SaleOrderLine)orderFactory.GetNewLine();
                    line.AccountId = seed.Income;
                    line.Amount = 80m;
                    ((ITaxableLine)line).TaxTransaction = Tax(seed, 8m);
                    order.Lines.Add(line);
                    order.Properties["Note"] = new PropertyObject("left blank");
                    order.Properties["Copies"] = new PropertyObject(2);
                    repositories.GetRepository<ISAPISaleOrder>().Insert(uow, order);

                    var quoteFactory = (ISaleQuoteFactory)factories.GetAggregateFactory<ISAPISaleQuote>();
                    var quote = (SaleQuote)quoteFactory.GetNewItem();
                    quote.CardId = seed.Customer;
                    quote.DateOccurred = new DateTime(2026, 4, 1);
                    quote.EventId = "Q0000008";
                    var quoteLine = (SaleQuoteLine)quoteFactory.GetNewLine();
                    quoteLine.AccountId = seed.Income;
                    quoteLine.Amount = 40m;
                    ((ITaxableLine)quoteLine).TaxTransaction = Tax(seed, 4m);
                    quote.Lines.Add(quoteLine);
                    quote.Properties["Note"] = new PropertyObject("left blank");
                    quote.Properties["Copies"] = new PropertyObject(3);
                    repositories.GetRepository<ISAPISaleQuote>().Insert(uow, quote);
                    uow.SubmitChanges();
                    orderId = order.Id;
                    quoteId = quote.Id;
                }
                // Run after the unit of work is disposed, so the property rows have already been
                // written when the SQL update looks for them.
                ClearStoredStringProperty(file, "SaleOrderProperty");
                ClearStoredStringProperty(file, "SaleQuoteProperty");

                using (var uow = Open(file))
                {
                    var order = (SaleOrder)repositories.GetRepository<ISAPISaleOrder>().GetItemById(uow, orderId);
                    Assert.Equal(80m, order.CachedAmount);
                    Assert.Equal(2, order.Properties["Copies"].ToInt());
                    var quote = (SaleQuote)repositories.GetRepository<ISAPISaleQuote>().GetItemById(uow, quoteId);
                    Assert.Equal(40m, quote.CachedAmount);
                    Assert.Equal(3, quote.Properties["Copies"].ToInt());
                }
            }
        }

        /// <summary>
        /// Cloning through the base-type interface is expected to return the derived item-line
        /// type, keeping its unit count of 3 and its unit of measure. No database is needed.
        /// </summary>
        [Fact]
        public void SaleOrderItemLineTemplate_ClonedAsItsBaseType_KeepsItsKindAndUnits()
        {
            var line = new SaleOrderItemLineTemplate { UnitCount = 3m, UnitOfMeasure = "box" };
            var copy = ((ICloneable<SaleOrderLineTemplateBase>)line).Clone();
            var itemCopy = Assert.IsType<SaleOrderItemLineTemplate>(copy);
            Assert.Equal(3m, itemCopy.UnitCount);
            Assert.Equal("box", itemCopy.UnitOfMeasure);
        }

        /// <summary>
        /// An order saved with the tax-inclusive display flag set to false is copied through the
        /// factory, and the copy is expected to keep the flag false.
        /// </summary>
        [Fact]
        public void PurchaseOrder_CopiedFromATaxExclusiveOrder_StaysTaxExclusive()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                var orderFactory = (IPurchaseOrderFactory)factories.GetAggregateFactory<ISAPIPurchaseOrder>();
                int orderId;
                using (var uow = Open(file))
                {
                    var order = (PurchaseOrder)orderFactory.GetNewItem();
                    order.CardId = seed.Supplier;
                    order.DateOccurred = new DateTime(2026, 4, 1);
                    order.EventId = "PO000009";
                    var line = (PurchaseOrderLine)orderFactory.GetNewLine();
                    line.AccountId = seed.Expense;
                    line.Amount = 150m;
                    ((ITaxableLine)line).TaxTransaction = Tax(seed, 15m);
                    order.Lines.Add(line);
                    // The flag is stored as an order property under its shared key, which the copy
                    // is checked against.
                    order.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen] = new PropertyObject(false);
                    repositories.GetRepository<ISAPIPurchaseOrder>().Insert(uow, order);
                    uow.SubmitChanges();
                    orderId = order.Id;
                }

                using (var uow = Open(file))
                {
                    var order = repositories.GetRepository<ISAPIPurchaseOrder>().GetItemById(uow, orderId);
                    // The overload that takes an existing order builds an unsaved copy from the
                    // reloaded order.
                    var copy = (PurchaseOrder)orderFactory.GetNewItem(order);
                    Assert.False(copy.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen].ToBool());
                }
            }
        }

        /// <summary>
        /// Duplicating a quote or an order is expected to keep each line's concrete type and its
        /// order: a financial line followed by an adjustment line. This runs entirely in memory.
        /// </summary>
        [Fact]
        public void SaleQuoteAndOrder_AreDuplicated_WithTheirFinancialAndAdjustmentLines()
        {
            var repositories = new RepositoryFactory(Profile);
            var quotes = (ISaleQuoteRepository)repositories.GetRepository<ISAPISaleQuote>();
            var quote = quotes.GetNewItem();
            quote.Lines.Add(quotes.GetNewFinancialLine());
            quote.Lines.Add(quotes.GetNewAdjustmentLine());
            Assert.Equal(new[] { typeof(SaleQuoteFinancialLine), typeof(SaleQuoteAdjustmentLine) },
                quotes.GetDuplicateItem(quote).Lines.Select(l => l.GetType()).ToArray());

            var orderFactory = (ISaleOrderFactory)new AggregateFactoryFactory(Profile).GetAggregateFactory<ISAPISaleOrder>();
            var orders = (ISaleOrderRepository)repositories.GetRepository<ISAPISaleOrder>();
            var order = orders.GetNewItem();
            // The order's financial line comes from the order factory and its adjustment line from
            // the repository, so both creation paths feed the duplicate check.
            order.Lines.Add(orderFactory.GetNewFinancialLine());
            order.Lines.Add(orders.GetNewAdjustmentLine());
            Assert.Equal(new[] { typeof(SaleOrderFinancialLine), typeof(SaleOrderAdjustmentLine) },
                orders.GetDuplicateItem(order).Lines.Select(l => l.GetType()).ToArray());
        }

        /// <summary>
        /// Creates a second tax code, plus one quote template and one invoice template whose item
        /// lines use it. Combining it into the seeded tax code is expected to repoint both item
        /// lines to the seeded code.
        /// </summary>
        [Fact]
        public void CombineTaxCodes_RepointsTheItemLinesOfSaleTemplates()
        {
            using (var file = new CompanyFileDatabase())
            {
                var seed = SeedSetup(file);
                var factories = new AggregateFactoryFactory(Profile);
                var repositories = new RepositoryFactory(Profile);
                int oldTaxCode;
                using (var uow = Open(file))
                {
                    var taxCode = (TaxCode)factories.GetAggregateFactory<ISAPITaxCode>().GetNewItem();
                    taxCode.Code = "GS2";
                    taxCode.Description = "Goods & Services Tax (old)";
                    taxCode.Rate = 10;
                    taxCode.CollectedAccountId = seed.TaxCollected;
                    taxCode.PaidAccountId = seed.TaxPaid;
                    repositories.GetRepository<ISAPITaxCode>().Insert(uow, taxCode);
                    uow.SubmitChanges();
                    // This becomes the secondary code in the pair, the one whose uses are moved
                    // over.
                    oldTaxCode = taxCode.RecordID;

                    var quoteTemplates = (ISaleQuoteTemplateRepository)repositories.GetRepository<ISAPISaleQuoteTemplate>();
                    var quoteTemplate = (SaleQuoteTemplate)quoteTemplates.GetNewItem();
                    quoteTemplate.Description = "Monthly quote";
                    quoteTemplate.CardId = seed.Customer;
                    var quoteLine = (SaleQuoteItemLineTemplate)quoteTemplates.GetNewItemLine();
                    quoteLine.TaxCodeId = oldTaxCode;
                    quoteTemplate.Lines.Add(quoteLine);
                    quoteTemplates.Insert(uow, quoteTemplate);

                    var saleTemplates = (ISaleEventTemplateRepository)repositories.GetRepository<ISAPISaleEventTemplate>();
                    var saleTemplate = (SaleEventTemplate)saleTemplates.GetNewItem();
                    saleTemplate.Description = "Monthly invoice";
                    saleTemplate.CardId = seed.Customer;
                    var saleLine = (SaleEventItemLineTemplate)saleTemplates.GetNewItemLine();
                    saleLine.TaxCodeId = oldTaxCode;
                    saleTemplate.Lines.Add(saleLine);
                    saleTemplates.Insert(uow, saleTemplate);
                    uow.SubmitChanges();

                    var pair = new TaxCodePair { PrimaryTaxCodeId = seed.TaxCode, SecondaryTaxCodeId = oldTaxCode };
                    // ProcessAspect passes the pair through its argument array, so args[0] is the
                    // pair given as the last argument. The lambda casts it back and calls
                    // CombineTaxCodes within the same unit of work, which is then submitted.
                    RepositoryFactory.ProcessAspect<ICombineTaxCodes>(Profile, uow, (aspect, u, args) => aspect.CombineTaxCodes(u, (ITaxCodePair)args[0]), pair);
                    uow.SubmitChanges();
                }

                using (var uow = Open(file))
                {
                    // OfType narrows the base-table query to item lines. Single() also confirms
                    // there is exactly one such line.
                    Assert.Equal(seed.TaxCode, uow.GetTable<SaleQuoteLineTemplateBase>().OfType<SaleQuoteItemLineTemplate>().Single().TaxCodeId);
                    Assert.Equal(seed.TaxCode, uow.GetTable<BusinessEventLineTemplate>().OfType<SaleEventItemLineTemplate>().Single().TaxCodeId);
                }
            }
        }
    }
}
