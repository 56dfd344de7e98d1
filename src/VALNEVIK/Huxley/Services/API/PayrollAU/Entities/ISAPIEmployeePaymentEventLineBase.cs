using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentEventLineBase : IEmployeePaymentEventLineBase, ICloneable<ISAPIEmployeePaymentEventLineBase>
    {
        /// <summary>A new unsaved copy of the line, of the same line kind.</summary>
        ISAPIEmployeePaymentEventLineBase DuplicateItem();

        void Reverse();
    }
}
