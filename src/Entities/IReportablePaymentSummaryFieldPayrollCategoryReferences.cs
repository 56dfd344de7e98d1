/*
 * Declares a cloneable list of payroll category references owned by a parent
 * ReportablePaymentSummaryField. It follows the same pattern as the exemptions contract: steps
 * that prepare for insert and update, plus methods returning the persistables to attach and the
 * change lists for delete and update.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// The constraint ties each list item to IPayrollCategoryRef over TEnum.
    /// </summary>
    internal interface IReportablePaymentSummaryFieldPayrollCategoryReferences<TInterface, TEnum> : ICloneable<IReportablePaymentSummaryFieldPayrollCategoryReferences<TInterface, TEnum>>
            where TInterface: IPayrollCategoryRef<TEnum>
    {
        void SetParentReportablePaymentSummaryField(ReportablePaymentSummaryField parentReportablePaymentSummaryField);

        IList<TInterface> PayrollCategoriesList { get; }

        void PrepareForInsert();

        IEnumerable<IPersistable> GetListForAttach();

        IChangeList<IPersistable> GetChangeListForDelete();

        void PrepareForUpdate();

        IChangeList<IPersistable> GetChangeListForUpdate();
    }
}
