/*
 * Loads wages payroll categories with raw SQL through Dapper, with a cache lookup keyed on the ID
 * and the row's change counter. On a cache miss it builds the entity, fills its exempt maps from a
 * child query, sets the super guarantee flag, attaches it and caches it.
 */
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.General;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class WagesPayrollCategoryManager : PayrollCategoryManager<ISAPIWagesPayrollCategory, WagesPayrollCategory>, IWagesPayrollCategoryManager
	{
		public WagesPayrollCategoryManager(IUnitOfWork dc) : base(dc)
		{
		}

		public override ISAPIWagesPayrollCategory GetItemById(int id)
		{
		    var cn = UnitOfWork.Connection;
		    // Buffered query; only the first row is used. No row means the ID is unknown.
		    var getStatus = SqlMapper.Query<dynamic>(cn, SqlQueries.Init(cn).WagesPayrollCategory_SelectById, new { Id = id }, null, true).FirstOrDefault();

		    if (getStatus == null)
		        return null;

			ulong changeCtr = ((byte[])getStatus.ChangeCtr).ToUlong();

		    // A cache hit returns at once and skips all child loading.
		    WagesPayrollCategory p = ((ICacheableBusinessObjectContext) UnitOfWork).GetFromCache<WagesPayrollCategory>(id, changeCtr);

		    if (p != null)
		        return p;

		    p = WagesPayrollCategory.CreateFromDynamic(getStatus);
            
		    // A fresh set is assigned, so the entity holds only the rows the child query returns.
		    p.ExemptPayrollCategoryMap = new NotifyingHashSet<ExemptPayrollCategoryMap>();
		    foreach (dynamic item in SqlMapper.Query<dynamic>(cn, SqlQueries.Init(cn).WagesPayrollCategory_SelectById_Child, new { Id = id }, null, true))
		    {
		        var map = ExemptPayrollCategoryMap.CreateFromDynamic(item);
		        p.ExemptPayrollCategoryMap.Add(map);
		        TryAttachToContext(map);
            }

		    ((IWagesPayrollCategory) p).IsExcludedFromSuperGuarantee = IsExcludedFromSuperGuaranteeCheck(id);

		    // The flag is set before attaching and caching, so the cached copy carries it. The
		    // entity is attached as PayrollCategoryBase.
		    TryAttachToContext<PayrollCategoryBase>(p);

		    ((ICacheableBusinessObjectContext) UnitOfWork).InsertIntoCache(p);
		    return p;
        }

        /// <summary>
        /// True when any superannuation expense category with ContributionBasis 3 lists this wages
        /// ID in an exempt map of type 0. For example, such a category with a map (12, type 0)
        /// excludes wages 12, while (12, type 1) does not.
        /// </summary>
        private bool IsExcludedFromSuperGuaranteeCheck(int wagesId)
        {
            return UnitOfWork.GetTable<PayrollCategoryBase>().OfType<SuperannuationExpensePayrollCategory>()
                .Where(pc => pc.ContributionBasis == 3)
                .Any(
                    super =>
                        super.ExemptPayrollCategoryMap.Any(
                            e => e.ExemptPayrollCategoryId == wagesId && e.ExemptPayrollCategoryType == 0));
        }

        public override bool ItemExists(int id)
		{
		    var cn = UnitOfWork.Connection;
		    // First throws if the query returns no row. The item exists only when the row's Count
		    // is above zero.
		    return SqlMapper.Query<dynamic>(cn, SqlQueries.Init(cn).WagesPayrollCategory_ItemExists, new { Id = id }, null, true).First().Count > 0;
		}
	}
}
