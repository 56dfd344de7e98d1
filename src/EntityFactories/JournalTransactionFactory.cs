/*
 * Creates journal transactions and their lines. A transaction is duplicated by letting the base
 * class create the header and then appending a new line for each journal line of the source.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class JournalTransactionFactory
        : AggregateFactory<ISAPIJournalTransaction, Entities.JournalTransaction>, IJournalTransactionFactory
    {
        public JournalTransactionFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// The base duplicate supplies the header only as far as this method relies on it; the
        /// lines are rebuilt here, one new object per source line, in the source's order.
        /// </summary>
        public override ISAPIJournalTransaction DuplicateItem(ISAPIJournalTransaction other)
        {
            var retval = base.DuplicateItem(other);

            foreach (var line in other.JournalLines)
            {
                var newLine = GetNewLine();
                // Copies the source line's value-type fields into the new line object.
                LinqEntityCopier.CopyValueTypes(newLine, line);
                retval.JournalLines.Add(newLine);
            }

            return retval;
        }

        public ISAPIJournalLine GetNewLine()
        {
            return new Entities.JournalLine();
        }
    }
}
