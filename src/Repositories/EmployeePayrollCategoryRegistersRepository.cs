using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Class EmployeePayrollCategoryRegistersRepository.
    /// </summary>
    public class EmployeePayrollCategoryRegistersRepository : PeriodicValueRepository<ISAPIEmployeePayrollCategoryRegisters, EmployeePayrollCategoryRegisters, EmployeePayrollCategoryRegistersKey>,
        IEmployeePayrollCategoryRegistersRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeePayrollCategoryRegistersRepository"/> class.
        /// </summary>
        /// <param name="productProfile">The product profile.</param>
        internal EmployeePayrollCategoryRegistersRepository(VALNEVIK.Huxley.API.Configuration.IProductProfile productProfile) : base(productProfile)
        {
        }

        /// <summary>
        /// Gets new item.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>ISAPIEmployeePayrollCategoryRegisters.</returns>
        public override ISAPIEmployeePayrollCategoryRegisters GetNewItem(EmployeePayrollCategoryRegistersKey key)
        {
            // The four key parts are passed to the factory separately, so the new item starts out
            // carrying the key it was asked for.
            return ((IEmployeePayrollCategoryRegistersFactory)GetFactory()).GetNewItem(key.Year, key.EmployeePayrollDetailsId, key.PayrollCategoryId, key.PayrollCategoryType);
        }

        /// <summary>
        /// Gets the items by key.
        /// </summary>
        /// <param name="ds">The ds.</param>
        /// <param name="key">The key.</param>
        /// <returns>IEnumerable&lt;ISAPIEmployeePayrollCategoryRegisters&gt;.</returns>
        protected override IEnumerable<ISAPIEmployeePayrollCategoryRegisters> GetItemsByKey(IUnitOfWork ds, EmployeePayrollCategoryRegistersKey key)
        {
            // The enum is cast inside the query here, while GetByKeyQuery casts it to a local
            // first; both should match the same row for the same key.
            return (from item in ds.GetTable<EmployeePayrollCategoryRegisters>(false) where item.Year == key.Year && item.EmployeePayrollDetailsId == key.EmployeePayrollDetailsId && item.PayrollCategoryId == key.PayrollCategoryId && item.PayrollCategoryType == (int)key.PayrollCategoryType select item);
        }


        /// <summary>
        /// Gets the key query.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="key">The key.</param>
        /// <returns>IQueryable&lt;EmployeePayrollCategoryRegisters&gt;.</returns>
        protected override IQueryable<EmployeePayrollCategoryRegisters> GetByKeyQuery(IUnitOfWork uow, EmployeePayrollCategoryRegistersKey key)
        {
            // The enum is cast outside the query expression so the query compares a plain int
            // column with a captured int value.
            var payrollCategoryType = (int)key.PayrollCategoryType;
            return (from item in uow.GetTable<EmployeePayrollCategoryRegisters>(false) where item.Year == key.Year && item.EmployeePayrollDetailsId == key.EmployeePayrollDetailsId && item.PayrollCategoryId == key.PayrollCategoryId && item.PayrollCategoryType == payrollCategoryType select item);
        }

        /// <summary>
        /// Gets the registers by employee payroll details.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="employeePayrollDetailsIds">The employee payroll details ids.</param>
        /// <returns>IEnumerable&lt;IEmployeePayrollCategoryRegisters&gt;.</returns>
        public IEnumerable<ISAPIEmployeePayrollCategoryRegisters> GetRegistersByEmployeePayrollDetails(IUnitOfWork uow, IEnumerable<int> employeePayrollDetailsIds)
        {
            // Nothing is materialized here, so the query runs when the caller enumerates it. An
            // empty id list matches no rows.
            return uow.GetTable<EmployeePayrollCategoryRegisters>(false).Where(item => employeePayrollDetailsIds.Contains(item.EmployeePayrollDetailsId));
        }

        /// <summary>
        /// Gets the registers by employee payroll details and year.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="employeePayrollDetailsIds">The employee payroll details ids.</param>
        /// <param name="year">The year.</param>
        /// <returns>IEnumerable&lt;IEmployeePayrollCategoryRegisters&gt;.</returns>
        public IEnumerable<ISAPIEmployeePayrollCategoryRegisters> GetRegistersByEmployeePayrollDetailsAndYear(IUnitOfWork uow, IEnumerable<int> employeePayrollDetailsIds, int year)
        {
            // The registers are materialized so WageType can be set on the loaded objects. These
            // values are not part of the query and would be lost on requery.
            var registers = uow.GetTable<EmployeePayrollCategoryRegisters>(false).Where(item => item.Year == year && employeePayrollDetailsIds.Contains(item.EmployeePayrollDetailsId)).ToList();
            if (registers.Any())
            {
                // Every register's category id goes into one lookup, so the wage categories are
                // read in a single query. Duplicate ids only repeat values in the Contains list.
                var payrollCats = registers.Select(x => x.PayrollCategoryId).ToArray();
                // OfType keeps only wage categories. A register under any other category type
                // finds no match and gets a null WageType.
                var payrollcategorylist = uow.GetTable<PayrollCategoryBase>(false).OfType<WagesPayrollCategory>()
                        .Where(payrollCategoryBase => payrollCats.Contains(payrollCategoryBase.RecordID))
                        .Select(payrollCategoryBase => new { payrollCategoryBase.RecordID, payrollCategoryBase.WageType })
                        .ToList();
                // A linear search per register is made over a list already in memory, so it costs
                // no extra database trips.
                foreach (var registera in registers)
                {
                    var payrollCategoryId = registera.PayrollCategoryId;
                    // A category id with no wage category row gives null rather than a default
                    // wage type. For example, categories 5 and 9 where only 5 is a wage category
                    // give 9 a null.
                    registera.WageType = !payrollcategorylist.Any(x => x.RecordID == payrollCategoryId) ? null : payrollcategorylist.First(x => x.RecordID == payrollCategoryId).WageType;
                }
            }
            // An empty result returns the empty list without querying the category table.
            return registers;
        }

        /// <summary>
        /// Gets the registers by employee payroll details and year.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="employeePayrollDetailsId">The employee payroll details ids.</param>
        /// <param name="year">The year.</param>
        /// <returns>IEnumerable&lt;IEmployeePayrollCategoryRegisters&gt;.</returns>
        public IEnumerable<ISAPIEmployeePayrollCategoryRegisters> GetRegistersByEmployeePayrollDetailsAndYear(IUnitOfWork uow, int employeePayrollDetailsId, int year)
        {
            var registers = uow.GetTable<EmployeePayrollCategoryRegisters>(false).Where(item => item.Year == year && item.EmployeePayrollDetailsId == employeePayrollDetailsId).ToList();
            if (registers.Any())
            {
                // The category ids are gathered for a single lookup, the same as in the overload
                // that takes a list of employee ids.
                var payrollcats = registers.Select(x => x.PayrollCategoryId).ToArray();
                // There is no ToList here, so each Any and First inside the loop re-runs this
                // query against the database. That is two round trips per register.
                var payrollcategorylist = uow.GetTable<PayrollCategoryBase>(false).OfType<WagesPayrollCategory>()
                    .Where(payrollCategoryBase => payrollcats.Contains(payrollCategoryBase.RecordID))
                    .Select(payrollCategoryBase => new { payrollCategoryBase.RecordID, payrollCategoryBase.WageType });

                foreach (var register in registers)
                {
                    var payrollCategoryId = register.PayrollCategoryId;
                    // Null means the category is not a wage category or no longer exists.
                    register.WageType =
                        !payrollcategorylist.Any(x => x.RecordID == payrollCategoryId)
                        ? null
                        : payrollcategorylist.First(x => x.RecordID == payrollCategoryId).WageType;
                }
            }
            return registers;
        }
        /// <summary>
        /// Gets the new item.
        /// </summary>
        /// <param name="registers">The registers.</param>
        /// <param name="employeePayrollDetailsId">The employee payroll details identifier.</param>
        /// <returns>ISAPIEmployeePayrollCategoryRegisters.</returns>
        public ISAPIEmployeePayrollCategoryRegisters GetNewItem(ISAPIEmployeePayrollCategoryRegisters registers, int employeePayrollDetailsId)
        {
            return ((IEmployeePayrollCategoryRegistersFactory)GetFactory()).GetNewItem(registers, employeePayrollDetailsId);
        }

        /// <summary>
        /// Determines whether [has reference to payroll category] [the specified data session].
        /// </summary>
        /// <param name="dataSession">The data session.</param>
        /// <param name="payrollCategoryId">The payroll category identifier.</param>
        /// <returns><c>true</c> if [has reference to payroll category] [the specified data session]; otherwise, <c>false</c>.</returns>
        public bool HasReferenceToPayrollCategory(IDataSession dataSession, int payrollCategoryId)
        {
            var uow = (IUnitOfWork)dataSession;
            // This is true if any register points at the category, even one whose activity and
            // adjustment are zero.
            return uow.GetTable<EmployeePayrollCategoryRegisters>(false).Count(r => r.PayrollCategoryId == payrollCategoryId) > 0;
        }


        /// <summary>
        /// Determines whether this instance has registers the specified data session.
        /// </summary>
        /// <param name="dataSession">The data session.</param>
        /// <returns><c>true</c> if this instance has registers the specified data session; otherwise, <c>false</c>.</returns>
        public bool HasRegisters(IDataSession dataSession)
        {
            // Registers that have only zero Activity and zero Adjustment do not count, so rows
            // created empty still give false.
            return ((IUnitOfWork)dataSession)
                .GetTable<EmployeePayrollCategoryRegister>(false)
                .Any(pcr => pcr.Activity != 0 || pcr.Adjustment != 0);
        }
    }
}
