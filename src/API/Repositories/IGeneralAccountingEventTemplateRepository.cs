/*
 * Declares the repository for general accounting event templates. GetNewItem builds a template
 * from an event, and Save2Template takes a unit of work, a source event and a target template. Job
 * lookup, counting and any-match checks over IExecutableQuery complete the contract.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface IGeneralAccountingEventTemplateRepository :
		IRepository<ISAPIGeneralAccountingEventTemplate>, IRepositoryBase
		, IQueryableRepository<ISAPIGeneralAccountingEventTemplate>
	{
		ISAPIGeneralAccountingEventLineTemplate GetNewLine();
		ISAPIGeneralAccountingEventTemplate GetNewItem(ISAPIGeneralAccountingEvent generalAccountingEvent);
		void Save2Template(IUnitOfWork ds, ISAPIGeneralAccountingEvent source, ISAPIGeneralAccountingEventTemplate template);

		IEnumerable<ISAPIGeneralAccountingEventTemplate> GetGeneralAccountingTemplateByJobId(IUnitOfWork uow, int jobId);
		int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPIGeneralAccountingEventTemplate> query);

		/// <summary>
		/// Any-match counterpart of GetItemCount, for when only existence matters and not the
		/// number of matches.
		/// </summary>
		bool HasAnyItems(IUnitOfWork ds, IExecutableQuery<ISAPIGeneralAccountingEventTemplate> query);
	}
}
