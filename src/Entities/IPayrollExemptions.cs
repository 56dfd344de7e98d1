/*
 * Declares a cloneable set of payroll category exemptions tied to a parent PayrollCategory. It is
 * generic over the reference type and its enum. Separate steps prepare the set for insert and for
 * update, and other methods return the persistables to attach and the change lists for delete and
 * update.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// TInterface must be an IPayrollCategoryRef over TEnum, so every exemption carries that enum
    /// type.
    /// </summary>
    internal interface IPayrollExemptions<TInterface, TEnum> : ICloneable<IPayrollExemptions<TInterface, TEnum>>
        where TInterface : IPayrollCategoryRef<TEnum>
    {
        void SetParentPayrollCategory(PayrollCategory parentPayrollCategory);

        IList<TInterface> Exemptions { get; }

        void PrepareForInsert();

        IEnumerable<IPersistable> GetListForAttach();

        IChangeList<IPersistable> GetChangeListForDelete();

        void PrepareForUpdate();

        IChangeList<IPersistable> GetChangeListForUpdate();
    }
}
