using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer
{
    /// <summary>
    /// Maps a narrowed payroll category type (the kinds a calculation basis or limit may name) to
    /// the general PayrollCategoryType. The narrowed types are stored under the same type codes as
    /// the payroll categories themselves, so the code is kept; a code with no payroll category
    /// type has no entry.
    /// </summary>
    public sealed class PayrollCategoryTypeMap<TCategoryType> where TCategoryType : struct, Enum
    {
        public PayrollCategoryType this[TCategoryType categoryType]
        {
            get
            {
                var code = Convert.ToInt32(categoryType);
                if (!Enum.IsDefined(typeof(PayrollCategoryType), code))
                {
                    throw new KeyNotFoundException(string.Format("{0} {1} has no payroll category type.", typeof(TCategoryType).Name, code));
                }

                return (PayrollCategoryType)code;
            }
        }
    }
}
