using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	/// <summary>
	/// Offers a repository for the SAPISchedule.
	/// </summary>
	public interface IScheduleRepository : IRepository<ISAPISchedule>, IQueryableRepository<ISAPISchedule>
	{
		/// <summary>
		/// Gets a new SAPISchedule.
		/// </summary>
		/// <returns>A ISAPISchedule.</returns>
		ISAPISchedule GetNewSchedule();
	}
}
