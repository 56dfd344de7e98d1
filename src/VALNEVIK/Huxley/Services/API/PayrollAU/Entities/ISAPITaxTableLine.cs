/*
 * Tax table line that clones as this interface type.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPITaxTableLine : ICloneable<ISAPITaxTableLine>, ITaxTableLine
    {
    }
}
