/*
 * Template manager for transfer-money event templates. It takes all behaviour from
 * BusinessEventTemplateManager and passes it the unit of work.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class TransferMoneyTemplateManager:BusinessEventTemplateManager<ISAPITransferMoneyEventTemplate, TransferMoneyEventTemplate>, ITransferMoneyTemplateManager
	{
		public TransferMoneyTemplateManager(IUnitOfWork dc) : base(dc)
		{
		}
	}
}
