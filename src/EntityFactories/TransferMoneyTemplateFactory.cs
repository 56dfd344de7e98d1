/*
 * Builds transfer-money templates, either blank with one empty line or filled from an existing
 * transfer event. It also copies an event's values onto an existing template. Both event-based
 * methods require the event's from and to account ids before changing anything.
 */
using System;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class TransferMoneyTemplateFactory : AggregateFactory<ISAPITransferMoneyEventTemplate, TransferMoneyEventTemplate>, ITransferMoneyTemplateFactory
    {
        public TransferMoneyTemplateFactory(IProductProfile profile) : base(profile) { }

        /// <summary>
        /// Overrides the base so the template starts with one empty line, added to the Lines
        /// collection the template already holds. No UID or LastModified is set here.
        /// </summary>
        public override ISAPITransferMoneyEventTemplate GetNewItem()
        {
            var newTransferMoneyTemplate = new TransferMoneyEventTemplate { Lines = { new TransferMoneyEventLineTemplate { } } };

            return newTransferMoneyTemplate;
        }

        /// <summary>
        /// Both account ids are checked first, so a null id throws ArgumentException before any
        /// template is built. For example, FromAccountId 12 with a null ToAccountId fails at the
        /// second check.
        /// </summary>
        public ISAPITransferMoneyEventTemplate GetNewItem(ISAPITransferMoneyEvent transferMoneyEvent)
        {
            // A transfer money event must have these values.
            if (!transferMoneyEvent.FromAccountId.HasValue) throw new ArgumentException("transferMoneyEvent.FromAccountId may not be null");
            if (!transferMoneyEvent.ToAccountId.HasValue) throw new ArgumentException("transferMoneyEvent.ToAccountId may not be null");

            var newTemplate = GetNewItem();

            newTemplate.FromAccountId = transferMoneyEvent.FromAccountId.Value;
            newTemplate.ToAccountId = transferMoneyEvent.ToAccountId.Value;
            newTemplate.Amount = transferMoneyEvent.Amount;
            newTemplate.CategoryId = transferMoneyEvent.CategoryId;
            newTemplate.Memo = transferMoneyEvent.Memo;
            newTemplate.CategoryId = transferMoneyEvent.CategoryId;

            return newTemplate;
        }

        public void CopyEventToTemplate(ISAPITransferMoneyEvent transferMoneyEvent,
                                        ISAPITransferMoneyEventTemplate transferMoneyTemplate)
        {
            // Either null id throws before any field is written, so the template is left
            // unchanged. This method does not touch the template's Lines.
            if (!transferMoneyEvent.ToAccountId.HasValue || !transferMoneyEvent.FromAccountId.HasValue)
            {
                throw new ArgumentException("transferMoneyEvent must not have null in either accountId field.");
            }

            transferMoneyTemplate.CategoryId = transferMoneyEvent.CategoryId;
            transferMoneyTemplate.Memo = transferMoneyEvent.Memo;
            transferMoneyTemplate.Amount = transferMoneyEvent.Amount;
            transferMoneyTemplate.FromAccountId = transferMoneyEvent.FromAccountId.Value;
            transferMoneyTemplate.ToAccountId = transferMoneyEvent.ToAccountId.Value;
        }
    }
}
