/*
 * Checks that an account inserted and submitted through one data context can be read back from a
 * second context opened on the same company file. The test expects the saved name and identifier,
 * and a change counter that the save filled in even though the test never set it.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using Xunit;

namespace VALNEVIK.Huxley.BusinessLayer.Tests
{
    public class DataContextTests
    {
        [Fact]
        public void AccountSavedWithSubmitChanges_IsReadBackInANewContext()
        {
            using (var file = new CompanyFileDatabase())
            {
                int id;
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    var account = new Account { AccountName = "Cheque Account", AccountNumber = 11110, Identifier = "1-1110" };
                    ((IDataContext)unitOfWork).GetTable<Account>().InsertOnSubmit(account);
                    unitOfWork.SubmitChanges();
                    // Read after SubmitChanges, once the insert has been written, so the key can
                    // locate the row from the second context.
                    id = account.RecordID;
                }
                // Dropping the cached connection means the second context does not reuse the first
                // one's connection, so the read-back comes from the saved file.
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    var back = ((IDataContext)unitOfWork).GetTable<Account>().Single(a => a.RecordID == id);
                    Assert.Equal("Cheque Account", back.AccountName);
                    Assert.Equal("1-1110", back.Identifier);
                    Assert.NotNull(back.ChangeCtr);
                }
            }
        }
    }
}
