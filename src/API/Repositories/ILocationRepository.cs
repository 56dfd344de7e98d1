namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.Services.API.Entities;

	/// <summary>
	/// The extended location repository interface
	/// </summary>
	public interface ILocationRepository : IRepository<ISAPILocation>
	{
		#region Methods

		/// <summary>
		/// Gets the location by identifier.
		/// </summary>
		/// <param name="uow">The unit of work.</param>
		ISAPILocation GetLocationByIdentifier(IUnitOfWork uow, string identifier);

		/// <summary>
		/// Loads the default location.
		/// </summary>
		/// <param name="uow">The unit of work.</param>
		/// <returns>Default Location</returns>
		ISAPILocation GetDefaultLocation(IUnitOfWork uow);

		/// <summary>
		/// Loads the default location identifier.
		/// </summary>
		/// <returns>Default Location Id</returns>
		int GetDefaultLocationId(IUnitOfWork uow);

		/// <summary>
		/// Determines whether [has inventory adjustment event line by location] [the specified location id].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="locationId">The location id.</param>
		/// <returns>
		///   <c>true</c> if [has inventory adjustment event line by location] [the specified location id]; otherwise, <c>false</c>.
		/// </returns>
		bool HasInventoryAdjustmentEventLineByLocation(IUnitOfWork uow, int locationId);

		/// <summary>
		/// Determines whether [has inventory adjustment event line template by location] [the specified location id].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="locationId">The location id.</param>
		/// <returns>
		///   <c>true</c> if [has inventory adjustment event line template by location] [the specified location id]; otherwise, <c>false</c>.
		/// </returns>
		bool HasInventoryAdjustmentEventLineTemplateByLocation(IUnitOfWork uow, int locationId);

		/// <summary>
		/// Determines whether [has build item event line by location] [the specified location id].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="locationId">The location id.</param>
		/// <returns>
		///   <c>true</c> if [has build item event line by location] [the specified location id]; otherwise, <c>false</c>.
		/// </returns>
		bool HasBuildItemEventLineByLocation(IUnitOfWork uow, int locationId);

		/// <summary>
		/// Determines whether [has build item event line template by location] [the specified location id].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="locationId">The location id.</param>
		/// <returns>
		///   <c>true</c> if [has build item event line template by location] [the specified location id]; otherwise, <c>false</c>.
		/// </returns>
		bool HasBuildItemEventLineTemplateByLocation(IUnitOfWork uow, int locationId);

		/// <summary>
		/// Determines whether [has receive item event line by location] [the specified location id].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="locationId">The location id.</param>
		/// <returns>
		///   <c>true</c> if [has receive item event line by location] [the specified location id]; otherwise, <c>false</c>.
		/// </returns>
		bool HasReceiveItemEventLineByLocation(IUnitOfWork uow, int locationId);

		/// <summary>
		/// Determines whether [has receive item event line template by location] [the specified location id].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="locationId">The location id.</param>
		/// <returns>
		///   <c>true</c> if [has receive item event line template by location] [the specified location id]; otherwise, <c>false</c>.
		/// </returns>
		bool HasReceiveItemEventLineTemplateByLocation(IUnitOfWork uow, int locationId);

		/// <summary>
		/// Determines whether [has sale transactions by location] [the specified location id].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="locationId">The location id.</param>
		/// <returns>
		///   <c>true</c> if [has sale transactions by location] [the specified location id]; otherwise, <c>false</c>.
		/// </returns>
		bool HasSaleTransactionsByLocation(IUnitOfWork uow, int locationId);

		/// <summary>
		/// Determines whether [has purchase transactions by location] [the specified location id].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="locationId">The location id.</param>
		/// <returns>
		///   <c>true</c> if [has purchase transactions by location] [the specified location id]; otherwise, <c>false</c>.
		/// </returns>
		bool HasPurchaseTransactionsByLocation(IUnitOfWork uow, int locationId);

		/// <summary>
		/// Determines whether [has inventory pool by location] [the specified location id].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="locationId">The location id.</param>
		/// <returns>
		///   <c>true</c> if [has inventory pool by location] [the specified location id]; otherwise, <c>false</c>.
		/// </returns>
		bool HasInventoryPoolByLocation(IUnitOfWork uow, int locationId);

		/// <summary>
		/// Determines whether [has non financial inventory event line by location] [the specified uow].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="locationId">The location id.</param>
		/// <returns>
		///   <c>true</c> if [has non financial inventory event line by location] [the specified uow]; otherwise, <c>false</c>.
		/// </returns>
		bool HasNonFinancialInventoryEventLineByLocation(IUnitOfWork uow, int locationId);

		/// <summary>
		/// Determines whether [has inventoried items by location] [the specified uow].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="locationId">The location id.</param>
		/// <returns>
		///   <c>true</c> if [has inventoried items by location] [the specified uow]; otherwise, <c>false</c>.
		/// </returns>
		bool HasInventoriedItemByLocation(IUnitOfWork uow, int locationId);

		/// <summary>
		/// Determines whether [is sell location] [the specified uow].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="locationId">The location id.</param>
		/// <returns>
		///   <c>true</c> if [is sell location] [the specified uow]; otherwise, <c>false</c>.
		/// </returns>
		bool? IsSellLocation(IUnitOfWork uow, int locationId);
		#endregion Methods
	}
}
