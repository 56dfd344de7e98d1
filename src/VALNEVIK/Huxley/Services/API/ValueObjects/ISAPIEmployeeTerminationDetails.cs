/*
 * Empty employee termination details contract, with no members or base interfaces.
 */
namespace VALNEVIK.Huxley.Services.API.ValueObjects
{
    public interface ISAPIEmployeeTerminationDetails
    {
    }
}
