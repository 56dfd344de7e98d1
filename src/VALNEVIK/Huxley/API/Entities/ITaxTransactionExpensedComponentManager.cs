
namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of tax transaction expensed components.
    /// </summary>
    public interface ITaxTransactionExpensedComponentManager : ITaxTransactionComponentManager<ISAPIExpensedComponent>
    {
    }
}
