using System;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	/// <summary>
	/// Repository for tax table data. The lookup below takes both the date and a Version.
	/// </summary>
	public interface ITaxTableDataRepository : IRepository<ISAPITaxTableData>
	{	/// <summary>
		///	Gets a TaxTableData for the specfied date.
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="date"></param>
		/// <returns></returns>
		ISAPITaxTableData GetTaxTableDataForDate(IUnitOfWork uow, DateTime date, Version version);
  
	}
}
