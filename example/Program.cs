/*
 * Creates a new company file at the path in the first argument and opens it. It then saves a tax
 * code, an account and a customer card, and reads the account and card back. Main turns success
 * into exit code 0 and any exception into 1. Run's order matters. The file's profile must be read
 * before CompanyFile is built, since the constructor takes it. The tax code's id must be known
 * before the customer's selling details name it.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.Example
{
    /// <summary>
    /// Creates a company file at the path given on the command line, opens it, saves an account
    /// and a customer card, and reads them back in a new unit of work.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                // With no arguments, null is passed on as the path; Run does not check it itself.
                Run(args.Length > 0 ? args[0] : null);
                return 0;
            }
            catch (Exception ex)
            {
                // Every failure prints the short form to standard error. Only non-argument,
                // non-I/O exceptions also print their full ToString, including the stack trace.
                Console.Error.WriteLine("error: {0}: {1}", ex.GetType().FullName, ex.Message);
                if (!(ex is ArgumentException) && !(ex is System.IO.IOException))
                {
                    Console.Error.WriteLine(ex);
                }
                return 1;
            }
        }

        private static void Run(string path)
        {
            // The library assembly's version is used both to create the database and as the
            // service context's version string.
            var version = typeof(CompanyFile).Assembly.GetName().Version;

            // A new company file, made by the program's own company-file manager.
            var fileManager = new SQLCompactCompanyFileManager(new LocalCompanyFileSettings(path));
            using (fileManager.DatabaseManager)
            {
                // The database manager is disposed once creation and seeding finish, before the
                // file is opened again through a new connection below.
                fileManager.CreateDatabase(version, 0);
                fileManager.InsertCompanySettings();
                fileManager.InsertCompanyDefaultForm();
            }
            Console.WriteLine("Created company file {0}", path);

            // The file's key, which its profile carries, is made once when the file is new.
            var connection = new SqlCeConnection(path);
            var fileProfileRepository = new FileProfileRepository();
            ISAPIFileProfile fileProfile;
            using (var dataContext = DataContextFactory.GetDataContext(connection, false))
            {
                // Key creation comes before the profile read within one data context. The profile
                // object is kept after the context is disposed, for the CompanyFile constructor.
                fileProfileRepository.CreateCompanyFileKeyData(dataContext);
                fileProfile = fileProfileRepository.GetCompanyFileProfile(dataContext);
            }

            var serviceContext = new ExampleServiceContext(version.ToString());
            var application = new ExampleApplication(serviceContext);
            // This host has no licence to hand over.
            var companyFile = new CompanyFile(application, connection, serviceContext, null, fileProfile);
            // The finally block disposes the company file on every path, including when a later
            // step throws.
            try
            {
                Console.WriteLine("Opened company file {0} (key {1})", companyFile.Id, companyFile.FileKeyData.FileKeyId);
                Console.WriteLine("Product profile: {0}", companyFile.ProductProfile);
                try
                {
                    // Only a HuxleySecurityException from reading the licence is caught and
                    // printed, so the run goes on without a licence. Any other exception still
                    // ends Run.
                    Console.WriteLine("Licence: {0}", companyFile.Licence.SerialNumber);
                }
                catch (HuxleySecurityException ex)
                {
                    Console.WriteLine("Licence: none ({0})", ex.Message);
                }

                // A customer's selling details name a tax code, and a new file has none yet.
                int taxCodeId;
                // The tax code gets its own unit of work, submitted before the next one opens. Its
                // Id is read only after SubmitChanges and then used by the customer.
                using (var unitOfWork = companyFile.GetNewUnitOfWork(false))
                {
                    var taxCode = companyFile.AggregateFactoryFactory.GetAggregateFactory<ISAPITaxCode>().GetNewItem();
                    taxCode.Code = "N-T";
                    taxCode.Description = "Not Reportable";
                    companyFile.RepositoryFactory.GetRepository<ISAPITaxCode>().Insert(unitOfWork, taxCode);
                    unitOfWork.SubmitChanges();
                    taxCodeId = taxCode.Id;
                }

                int accountId;
                int cardId;
                // The account and the customer go into one unit of work and are saved by a single
                // SubmitChanges. Both ids are read after it.
                using (var unitOfWork = companyFile.GetNewUnitOfWork(false))
                {
                    var accountFactory = companyFile.AggregateFactoryFactory.GetAggregateFactory<ISAPIAccount>();
                    var account = accountFactory.GetNewItem();
                    account.AccountNumber = 11110;
                    account.Identifier = "1-1110";
                    account.AccountName = "Cheque Account";
                    account.SubType = SubAccountType.Bank;
                    companyFile.RepositoryFactory.GetRepository<ISAPIAccount>().Insert(unitOfWork, account);

                    // The card factory is cast to ICardFactory to reach GetNewCustomer; accounts
                    // need only the generic factory.
                    var cardFactory = (ICardFactory)companyFile.AggregateFactoryFactory.GetAggregateFactory<ISAPICard>();
                    var customer = cardFactory.GetNewCustomer();
                    customer.Identifier = "CUS001";
                    customer.Name = "Harbour Cafe";
                    // The sale tax code and the freight tax code both point at the one tax code
                    // created above.
                    customer.SellingDetails.TaxCodeId = taxCodeId;
                    customer.SellingDetails.FreightTaxCodeId = taxCodeId;
                    companyFile.RepositoryFactory.GetRepository<ISAPICard>().Insert(unitOfWork, customer);

                    unitOfWork.SubmitChanges();
                    accountId = account.Id;
                    cardId = customer.Id;
                }
                Console.WriteLine("Saved account {0} and card {1}", accountId, cardId);

                // A new unit of work, opened with true like the other reads, fetches both records
                // by the ids kept from the save.
                using (var unitOfWork = companyFile.GetNewUnitOfWork(true))
                {
                    var account = companyFile.RepositoryFactory.GetRepository<ISAPIAccount>().GetItemById(unitOfWork, accountId);
                    Console.WriteLine("Account {0}: {1} {2} ({3}, {4})",
                        account.Id, account.Identifier, account.AccountName, account.AccountType, account.SubType);

                    var card = companyFile.RepositoryFactory.GetRepository<ISAPICard>().GetItemById(unitOfWork, cardId);
                    // The card is cast to ISAPICustomer to reach its selling details; a null
                    // SellingDetails prints as "none".
                    var sellingDetails = ((ISAPICustomer)card).SellingDetails;
                    Console.WriteLine("Card {0}: {1} {2} ({3}, tax code {4})",
                        card.Id, card.Identifier, card.Name, card.Type, sellingDetails == null ? "none" : sellingDetails.TaxCodeId.ToString());
                }
            }
            finally
            {
                companyFile.Dispose();
            }
        }
    }
}
