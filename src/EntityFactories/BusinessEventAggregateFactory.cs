/*
 * Generic base for business event factories that narrows AggregateFactory, so every entity it
 * handles is a BusinessObject implementing an interface derived from ISAPIBusinessEvent.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// TEntity needs a public parameterless constructor and must implement TInterface, so it can be
    /// returned wherever TInterface is expected.
    /// </summary>
    class BusinessEventAggregateFactory<TInterface, TEntity> : AggregateFactory<TInterface, TEntity>
        where TInterface : ISAPIBusinessEvent
        where TEntity : BusinessObject, TInterface, new()
    {
        #region Constructor  
        public BusinessEventAggregateFactory(IProductProfile prof)
            : base(prof)
        {

        }
        #endregion // Constructor    
    }
}
