/*
 * Creates and copies transfer money events on the business-event variant of the generic factory. A
 * new event gets one new line appended after the base builds it. Duplicates have their line list
 * cleared and refilled with fresh copies of the original's lines. The template overload starts
 * from the overridden GetNewItem and then copies accounts, amount, memo, category and the template
 * id.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class TransferMoneyEventFactory : BusinessEventAggregateFactory<ISAPITransferMoneyEvent, TransferMoneyEvent>,
                                               ITransferMoneyEventFactory
    {
        static TransferMoneyEventFactory()
        {
            RegisterType(typeof(ITransferMoneyEvent), typeof(TransferMoneyEvent));
        }

        public TransferMoneyEventFactory(IProductProfile profile) : base(profile)
        {
        }

        public override ISAPITransferMoneyEvent GetNewItem()
        {
            // The base result is cast to the concrete event type to reach its line list; a
            // different runtime type would raise InvalidCastException.
            var item = (TransferMoneyEvent)base.GetNewItem();
            item.BusinessEventLine.Add(new TransferMoneyEventLine());
            return item;
        }

        public override ISAPITransferMoneyEvent DuplicateItem(ISAPITransferMoneyEvent original)
        {
            var tfEventLine = (TransferMoneyEvent)base.DuplicateItem(original);
            // Clearing first drops whatever lines the base copy holds, so the duplicate ends with
            // exactly one new line per original line, e.g. two original lines give two fresh lines
            // and none are shared.
            tfEventLine.BusinessEventLine.Clear();
            // The original must be the concrete event type for this cast to succeed.
            tfEventLine.BusinessEventLine.AddRange(((TransferMoneyEvent)original).BusinessEventLine.Select(l => DuplicateLine(l)));

            return tfEventLine;
        }

        private static TransferMoneyEventLine DuplicateLine(TransferMoneyEventLine original)
        {
            var line = new TransferMoneyEventLine();
            // Field values are copied onto a brand-new line object, keeping the copy separate from
            // the original line.
            LinqEntityCopier.CopyValueTypes(line, original);
            return line;
        }

        #region ITransferMoneyEventFactory Members

        public ISAPITransferMoneyEvent GetNewItem(ITransferMoneyEventTemplate template)
        {
            // Calling the overridden GetNewItem means the event already has its appended line
            // before the template values are set.
            var item = GetNewItem();
            item.ToAccountId = template.ToAccountId;
            item.FromAccountId = template.FromAccountId;
            item.Amount = template.Amount;
            item.Memo = template.Memo;
            item.CategoryId = template.CategoryId;
            // Storing the template id records which template the new event was produced from.
            item.SourceTemplateId = template.Id;
            return item;
        }

        #endregion
    }
}
