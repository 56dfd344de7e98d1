namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    using System.Linq;
    using VALNEVIK.Huxley.API.Configuration;
    using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
    using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.DataAccessLayer.Data;
    using VALNEVIK.Huxley.Services.API.Entities;

    /// <summary>
    /// The inventory move event repository.
    /// </summary>
    public class InventoryMoveEventRepository : Repository<ISAPIInventoryMoveEvent>,
        IInventoryMoveEventRepository
    {
        /// <summary>
        /// Assigned only in the constructor.
        /// </summary>
        private IInventoryMoveEventFactory eventFactory;
        /// <summary>
        /// Initializes a new instance of the <see cref="InventoryMoveEventRepository"/> class.
        /// </summary>
        /// <param name="profile">
        /// The profile.
        /// </param>
        protected InventoryMoveEventRepository(IProductProfile profile)
            : base(profile)
        {
            // The explicit cast throws if the base factory does not implement
            // IInventoryMoveEventFactory, so construction fails early.
            eventFactory =
                (IInventoryMoveEventFactory)GetFactory();
        }

        /// <summary>
        /// The get new line.
        /// </summary>
        /// <returns>
        /// The VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryMoveEventLine.
        /// </returns>
        public ISAPIInventoryMoveEventLine GetNewLine()
        {
            return (ISAPIInventoryMoveEventLine)eventFactory.GetNewInventoryMoveEventLine();
        }

        /// <summary>
        /// The has inventoried item.
        /// </summary>
        /// <param name="uow">
        /// The uow.
        /// </param>
        /// <returns>
        /// The number of inventoried items.
        /// </returns>
        public int HasInventoriedItem(IUnitOfWork uow)
        {
            // Despite the name, this returns a count rather than a flag. Zero means the table
            // holds no inventoried items. It counts every row in the table, not just the items in
            // a given move.
            return
                uow.GetTable<InventoriedItem>(false).Count();
        }
    }
}
