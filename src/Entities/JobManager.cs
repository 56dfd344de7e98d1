/*
 * Queries jobs, which form a tree. Header jobs group detail jobs, and each job points to its
 * parent through ParentPtr, compared with the parent's Id. Most methods return filters over the
 * table. GetAllItems flattens the whole tree depth-first: it starts from the jobs with a null
 * ParentPtr and recurses through PopulateChildren, so each parent comes before its descendants.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class JobManager : BusinessObjectManager<ISAPIJob, Job>, IJobManager
    {
        public JobManager(IUnitOfWork dc) : base(dc) { }

        public override ISAPIJob GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        public IEnumerable<ISAPIJob> GetParentJobs()
        {
            // Unlike GetDetailJobs, this also requires IsActive, so inactive headers are skipped.
            return Table.Where(j => j.IsHeader == true && j.IsActive == true);
        }

        public IEnumerable<ISAPIJob> GetDetailJobs()
        {
            return Table.Where(j => j.IsHeader == false);
        }

        public IEnumerable<ISAPIJob> GetJobChildren(ISAPIJob parentJob)
        {
            // Returns direct children only. Grandchildren need further calls, as PopulateChildren
            // makes.
            return Table.Where(j => j.ParentPtr == parentJob.Id);
        }

        public IEnumerable<ISAPIJob> GetDetailActiveJobs()
        {
            return Table.Where(j => j.IsHeader == false && j.IsActive == true);
        }

        public IEnumerable<ISAPIJob> GetJobsByCard(int cardId)
        {
            return Table.Where(j => j.CustomerCardId == cardId);
        }

        public IEnumerable<ISAPIJob> GetDetailActiveJobs(ISAPIJob parentJob)
        {
            // This overload narrows the result to the active direct children of parentJob, whether
            // or not they are headers.
            return Table.Where(j => j.ParentPtr == parentJob.Id && j.IsActive == true);
        }

        //get all parent jobs with no parent ptr 
        public IEnumerable<ISAPIJob> GetTopMostParentJobs()
        {
            return Table.Where(j => j.ParentPtr == null);
        }

        //get all jobs and their underlying children 
        public override IEnumerable<ISAPIJob> GetAllItems()
        {
            //set up top most queryable from db 
            var topMostJobs = GetTopMostParentJobs();

            //add to list   
            IList<ISAPIJob> mergedJobs = new List<ISAPIJob>();

            // Example: roots A and B, where A has child C and C has child D, give the order A, C,
            // D, B. A job is included only if its ParentPtr chain leads back to a root.
            foreach (var job in topMostJobs)
            {
                mergedJobs.Add(job);             
                // Each job added leads to its own GetJobChildren query, so a large tree runs one
                // or more queries per job.
                var childJobs = GetJobChildren(job);
                PopulateChildren(childJobs, mergedJobs);
            }

            return mergedJobs;
        }

        public ISAPIJob GetJobByNumber(string jobNumber)
        {
            // Filters in the query and again in memory on the listed rows. Two jobs with the same
            // Identifier make SingleOrDefault throw.
            return Table.Where(j => j.Identifier.Equals(jobNumber)).ToList()
                       .Where(j => j.Identifier.Equals(jobNumber))
                       .SingleOrDefault();
        }

        /// <summary>
        /// Adds each child, then descends into that child's children before moving to the next
        /// sibling. The Any check skips the recursive call for leaves, at the cost of one extra
        /// query per job.
        /// </summary>
        private   void PopulateChildren(IEnumerable<ISAPIJob> childJobs, IList<ISAPIJob> mergedJobs)
        {
            foreach (var childJob in childJobs)
            {
                mergedJobs.Add(childJob);
                var gChildren = GetJobChildren(childJob);
                if (gChildren.Any())
                {
                   PopulateChildren(gChildren, mergedJobs);
                }
            }

        }



    }
}
