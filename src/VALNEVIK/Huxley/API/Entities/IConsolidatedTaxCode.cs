namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The link from a consolidated tax code to one of the tax codes it is made of.
    /// </summary>
    public interface IConsolidatedTaxCode
    {
        ITaxCode TaxCodeElement { get; set; }
    }
}
