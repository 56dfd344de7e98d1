using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.Services.API.Entities;
    
    /// <summary>
    /// Creates user audit records.
    /// </summary>
    public interface IUserAuditFactory : IAggregateFactory<ISAPIUserAudit> {
    }
}
