/*
 * Declares storage of transfer money templates as both a standard and a queryable repository, with
 * ways to build a template from an event and to count or test matches of an executable query.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface ITransferMoneyTemplateRepository : IRepository<ISAPITransferMoneyEventTemplate>, IQueryableRepository<ISAPITransferMoneyEventTemplate>
	{
		/// <summary>
		/// Builds a new template from an existing transfer money event.
		/// </summary>
		ISAPITransferMoneyEventTemplate GetNewItem(ISAPITransferMoneyEvent transferMoneyEvent);

		int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPITransferMoneyEventTemplate> query);

		bool HasAnyItems(IUnitOfWork ds, IExecutableQuery<ISAPITransferMoneyEventTemplate> query);

		/// <summary>
		///	Create/Updates a TransferMoneyTemplate from a transfer money event.
		/// </summary>
		/// <param name="sourceEvent"></param>
		/// <param name="destTemplate"></param>
		void CopyEventToTemplate(ISAPITransferMoneyEvent sourceEvent, ISAPITransferMoneyEventTemplate destTemplate);
	}
}
