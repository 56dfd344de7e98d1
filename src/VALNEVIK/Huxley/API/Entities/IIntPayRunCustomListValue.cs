/*
 * Extends IPayRunCustomListValue without declaring any members of its own.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IIntPayRunCustomListValue : IPayRunCustomListValue
    {
    }
}
