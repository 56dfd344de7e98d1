/*
 * Builds new identifier sequence numbers through the repository's factory and finds the identifier
 * sequence stored for a given event type.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;


namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	internal class IdentifierSequenceRepository : Repository<ISAPIIdentifierSequence>, IIdentifierSequenceRepository
	{
		#region Data Members

		private readonly IIdentifierSequenceFactory _factory;

		#endregion

		internal IdentifierSequenceRepository(IProductProfile profile)
			: base(profile)
		{
			// The factory from the base class is cast once and kept. If it is not an
			// IIdentifierSequenceFactory, the constructor throws InvalidCastException.
			_factory = (IIdentifierSequenceFactory)GetFactory();
		}

		#region Implementation of IIdentifierSequenceRepository

		public ISAPISequenceNumber GetNewSequenceNumber()
		{
			return _factory.GetNewSequenceNumber();
		}

		/// <summary>
		/// The enum is converted to int to match the stored EventType column. It returns null if no
		/// sequence exists for that event type.
		/// </summary>
		public ISAPIIdentifierSequence GetItemByEventType(IUnitOfWork uow, IdentifierSequenceEventType eventType)
		{
			int eventTypeAsInt = (int)eventType;

			return uow.GetTable<IdentifierSequence>(false)
					  .FirstOrDefault(i => i.EventType == eventTypeAsInt);
		}

		#endregion
	}
}
