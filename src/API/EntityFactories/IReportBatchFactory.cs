/*
 * Declares creation of report batches and of new report batch lines, which are typed by the core
 * entity interface.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.Services.API.Entities;
    
    
    public interface IReportBatchFactory : IAggregateFactory<ISAPIReportBatch>, IAggregateFactoryBase {
        
        VALNEVIK.Huxley.API.Entities.IReportBatchLine GetNewReportBatchLine();
    }
}
