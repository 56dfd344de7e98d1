/*
 * An enumeration of profit split company kinds that declares no named values.
 */
namespace VALNEVIK.Huxley.API
{
    public enum ProfitSplitCompanyType
    {
    }
}
