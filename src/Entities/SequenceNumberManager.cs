/*
 * Manages sequence number records on the non-hierarchical base, and overrides only the lookup by
 * record ID.
 */
using System.Linq.Expressions;

using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class SequenceNumberManager : BusinessObjectManager<ISAPISequenceNumber, SequenceNumber>, ISequenceNumberManager
	{
		public SequenceNumberManager(IUnitOfWork dc) : base(dc)
		{
		}

        public override ISAPISequenceNumber GetItemById(int id)
		{
            // SequenceNumber already converts to the interface, so no cast is needed. An unknown
            // ID yields null.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
	}
}
