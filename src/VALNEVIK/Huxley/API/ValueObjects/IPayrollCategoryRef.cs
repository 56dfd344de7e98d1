/*
 * Untyped base of every payroll category reference: the category id, a user-defined flag and the
 * category type as an int.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IPayrollCategoryRef : IValueObject
    {
        int PayrollCategoryId { get; set; }
        int PayrollCategoryTypeEnumAsInt { get; }
        bool IsUserDefined { get; set; }
    }
}
