using System;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;


namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface ITaxTableRepository : IRepository<ISAPITaxTable>
	{


		/// <summary>
		///	Gets a new SAPITaxTableLine
		/// </summary>
		/// <returns></returns>
		ISAPITaxTableLine GetNewLine();

		/// <summary>
		/// Gets a SAPITaxTable by its description
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="description"></param>
		/// <returns></returns>
		ISAPITaxTable GetTaxTableByDescription(IUnitOfWork uow, string description);

		/// <summary>
		/// Overload of the description lookup that also takes a revision date. A null revision date
		/// is allowed.
		/// </summary>
		ISAPITaxTable GetTaxTableByDescription(IUnitOfWork uow, string description, DateTime? revisionDate);

		/// <summary>
		/// Gets the RevisionDate from the TaxTable parent TaxTableData
		/// </summary>
		/// <param name="uow"></param>
		/// <returns></returns>
		DateTime? GetRevisionDate(IUnitOfWork uow);
	}
}
