namespace VALNEVIK.Huxley.BusinessLayer.Queries.Job
{
    using VALNEVIK.Huxley.Services.API.Queries.Job;

    /// <summary>
    /// Queries for Job business projects.
    /// </summary>
    public class JobQuery : Query<Entities.Job, Services.API.Entities.ISAPIJob, IJobCriterion>, IJobQuery
    {
    }
}
