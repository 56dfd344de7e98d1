/*
 * Creates contact log entries, which must belong to a card record. The parameterless inherited
 * entry point is blocked, so the overload that takes a card identifier is the way to get a new
 * log.
 */
using System;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class ContactLogFactory : AggregateFactory<ISAPIContactLog, ContactLog>, IContactLogFactory
	{
		static ContactLogFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.IContactLog), typeof(ContactLog));
		}

		#region Constructor

		public ContactLogFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor

        public override ISAPIContactLog GetNewItem()
        {
            // must supply a CardId - throw a NotSupportedException
            throw new NotSupportedException("This method is not supported by this factory.");
        }

	    /// <summary>
	    /// Uses the parameterless constructor, then sets CardRecordId through an object
	    /// initializer, so the log is tied to the card before it is returned.
	    /// </summary>
	    public ISAPIContactLog GetNewItem(int cardId)
	    {
	        return new ContactLog {CardRecordId = cardId};
	    }
	}
}
