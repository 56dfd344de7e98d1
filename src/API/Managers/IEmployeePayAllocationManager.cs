/*
 * Manager contract for ISAPIEmployeePayAllocation entities; IBusinessObjectManager supplies every
 * member.
 */
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface IEmployeePayAllocationManager : IBusinessObjectManager<ISAPIEmployeePayAllocation>
    {
    }
}
