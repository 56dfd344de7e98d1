namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.Services.API.Entities;

	/// <summary>
	///     Repository for Licence
	/// </summary>
	public interface ILicenceRepository : IRepository<ISAPILicence>
	{
		#region Methods

		/// <summary>
		/// Gets the licence.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <returns>the license of the system</returns>
		ISAPILicence GetLicence(IUnitOfWork uow);

		/// <summary>
		/// Is check out file.
		/// </summary>
		/// <returns> false if checkout file does not exits anymore</returns>
		bool IsCheckOutFile(IUnitOfWork uow);

		#endregion Methods
	}
}
