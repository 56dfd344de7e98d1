/*
 * Declares the payroll category reference and summary value objects, each binding one
 * category-type enum to an API interface. Reference classes add no members: they close
 * PayrollCategoryRefBaseVO over their enum and pass themselves as the second type argument, so all
 * state and behaviour come from that base. Summary classes close PayrollCategorySummaryBaseVO the
 * same way and add only two constructors that hand type, category id and description straight to
 * the base. Every class is marked Serializable.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.ValueObjects
{
    /// <summary>
    /// Restricts the reference to WagePayrollCategoryType; the empty body means its interface is
    /// met entirely by inherited members.
    /// </summary>
    [Serializable]
    public class WagesPayrollCategoryRefVO : PayrollCategoryRefBaseVO<WagePayrollCategoryType, WagesPayrollCategoryRefVO>, IWagesPayrollCategoryRef
    {
    }

    /// <summary>
    /// Unlike its neighbours it uses the general PayrollCategoryType, so a history index is not
    /// narrowed to one category role.
    /// </summary>
    [Serializable]
    public class EmployeePayrollHistoryIndexVO : PayrollCategoryRefBaseVO<PayrollCategoryType, EmployeePayrollHistoryIndexVO>, IEmployeePayrollHistoryIndex
    {
    }

    /// <summary>
    /// The deduction basis, limit and exempt references each take their own enum, so a category
    /// picked for one role is not typed as another.
    /// </summary>
    [Serializable]
    public class DeductionCalculationBasisPayrollCategoryRefVO : PayrollCategoryRefBaseVO<DeductionCalculationBasisPayrollCategoryType, DeductionCalculationBasisPayrollCategoryRefVO>, IDeductionCalculationBasisPayrollCategoryRef
    {
    }

    [Serializable]
    public class DeductionLimitPayrollCategoryRefVO : PayrollCategoryRefBaseVO<DeductionLimitPayrollCategoryType, DeductionLimitPayrollCategoryRefVO>, IDeductionLimitPayrollCategoryRef
    {
    }

    [Serializable]
    public class DeductionExemptPayrollCategoryRefVO : PayrollCategoryRefBaseVO<DeductionExemptPayrollCategoryType, DeductionExemptPayrollCategoryRefVO>, IDeductionExemptPayrollCategoryRef
    {
    }

    [Serializable]
    public class DeductionExemptPayrollCategorySummaryVO : PayrollCategorySummaryBaseVO<DeductionExemptPayrollCategoryType, DeductionExemptPayrollCategorySummaryVO>, IDeductionExemptPayrollCategorySummary
    {
        /// <summary>
        /// This explicit parameterless constructor is needed because declaring the three-argument
        /// one stops C# from generating a default.
        /// </summary>
        public DeductionExemptPayrollCategorySummaryVO() 
        {
        }

        /// <summary>
        /// Forwards all three arguments unchanged; no check on the id or description happens at
        /// this level.
        /// </summary>
        public DeductionExemptPayrollCategorySummaryVO(DeductionExemptPayrollCategoryType type, int payrollCategoryId, string desc) : base(type, payrollCategoryId, desc)
        {
        }
    }

    /// <summary>
    /// Entitlement references follow the deduction pattern with separate basis and exempt types,
    /// each bound to its own enum.
    /// </summary>
    [Serializable]
    public class EntitlementCalculationBasisPayrollCategoryRefVO : PayrollCategoryRefBaseVO<EntitlementCalculationBasisPayrollCategoryType, EntitlementCalculationBasisPayrollCategoryRefVO>, IEntitlementCalculationBasisPayrollCategoryRef
    {
    }

    [Serializable]
    public class EntitlementExemptPayrollCategoryRefVO : PayrollCategoryRefBaseVO<EntitlementExemptPayrollCategoryType, EntitlementExemptPayrollCategoryRefVO>, IEntitlementExemptPayrollCategoryRef
    {
    }

    [Serializable]
    public class EntitlementExemptPayrollCategorySummaryVO : PayrollCategorySummaryBaseVO<EntitlementExemptPayrollCategoryType, EntitlementExemptPayrollCategorySummaryVO>, IEntitlementExemptPayrollCategorySummary
    {
        public EntitlementExemptPayrollCategorySummaryVO()
        {
        }

        /// <summary>
        /// Same forwarding pattern as the deduction exempt summary, here for entitlement exempt
        /// categories.
        /// </summary>
        public EntitlementExemptPayrollCategorySummaryVO(EntitlementExemptPayrollCategoryType type, int payrollCategoryId, string desc)
            : base(type, payrollCategoryId, desc)
        {
        }
    }

    /// <summary>
    /// Expense references have basis, limit and exempt variants, matching the deduction set.
    /// </summary>
    [Serializable]
    public class ExpenseCalculationBasisPayrollCategoryRefVO : PayrollCategoryRefBaseVO<ExpenseCalculationBasisPayrollCategoryType, ExpenseCalculationBasisPayrollCategoryRefVO>, IExpenseCalculationBasisPayrollCategoryRef
    {
    }

    [Serializable]
    public class ExpenseLimitPayrollCategoryRefVO : PayrollCategoryRefBaseVO<ExpenseLimitPayrollCategoryType, ExpenseLimitPayrollCategoryRefVO>, IExpenseLimitPayrollCategoryRef
    {
    }

    [Serializable]
    public class ExpenseExemptPayrollCategoryRefVO : PayrollCategoryRefBaseVO<ExpenseExemptPayrollCategoryType, ExpenseExemptPayrollCategoryRefVO>, IExpenseExemptPayrollCategoryRef
    {
    }

    [Serializable]
    public class ExpenseExemptPayrollCategorySummaryVO : PayrollCategorySummaryBaseVO<ExpenseExemptPayrollCategoryType, ExpenseExemptPayrollCategorySummaryVO>, IExpenseExemptPayrollCategorySummary
    {
        public ExpenseExemptPayrollCategorySummaryVO()
        {
        }

        public ExpenseExemptPayrollCategorySummaryVO(ExpenseExemptPayrollCategoryType type, int payrollCategoryId, string desc)
            : base(type, payrollCategoryId, desc)
        {
        }
    }

    /// <summary>
    /// Wages exemption has only an exempt reference and summary; there is no basis or limit
    /// variant.
    /// </summary>
    [Serializable]
    public class WagesExemptPayrollCategoryRefVO : PayrollCategoryRefBaseVO<WagesExemptPayrollCategoryType, WagesExemptPayrollCategoryRefVO>, IWagesExemptPayrollCategoryRef
    {
    }

    [Serializable]
    public class WagesExemptPayrollCategorySummaryVO : PayrollCategorySummaryBaseVO<WagesExemptPayrollCategoryType, WagesExemptPayrollCategorySummaryVO>, IWagesExemptPayrollCategorySummary
    {
        public WagesExemptPayrollCategorySummaryVO() 
        {
        }

        public WagesExemptPayrollCategorySummaryVO(WagesExemptPayrollCategoryType type, int payrollCategoryId, string desc)
            : base(type, payrollCategoryId, desc)
        {
        }
    }

    /// <summary>
    /// State payroll tax has a reference and a summary that share
    /// StatePayrollTaxPayrollCategoryType.
    /// </summary>
    [Serializable]
    public class StatePayrollTaxPayrollCategoryRefVO : PayrollCategoryRefBaseVO<StatePayrollTaxPayrollCategoryType, StatePayrollTaxPayrollCategoryRefVO>, IStatePayrollTaxPayrollCategoryRef
    {
    }

    [Serializable]
    public class StatePayrollTaxPayrollCategorySummaryVO : PayrollCategorySummaryBaseVO<StatePayrollTaxPayrollCategoryType, StatePayrollTaxPayrollCategorySummaryVO>, IStatePayrollTaxPayrollCategorySummary
    {
        public StatePayrollTaxPayrollCategorySummaryVO() 
        {
        }

        public StatePayrollTaxPayrollCategorySummaryVO(StatePayrollTaxPayrollCategoryType type, int payrollCategoryId, string desc) 
            : base(type, payrollCategoryId, desc)
        {
        }
    }

    /// <summary>
    /// The superannuation classes use enums named with the shorter Super prefix, such as
    /// SuperCalculationBasisPayrollCategoryType.
    /// </summary>
    [Serializable]
    public class SuperannuationCalculationBasisPayrollCategoryRefVO : PayrollCategoryRefBaseVO<SuperCalculationBasisPayrollCategoryType, SuperannuationCalculationBasisPayrollCategoryRefVO>, ISuperannuationCalculationBasisPayrollCategoryRef
    {
    }

    [Serializable]
    public class SuperannuationLimitPayrollCategoryRefVO : PayrollCategoryRefBaseVO<SuperLimitPayrollCategoryType, SuperannuationLimitPayrollCategoryRefVO>, ISuperannuationLimitPayrollCategoryRef
    {
    }

    [Serializable]
    public class SuperannuationExemptPayrollCategoryRefVO : PayrollCategoryRefBaseVO<SuperExemptPayrollCategoryType, SuperannuationExemptPayrollCategoryRefVO>, ISuperannuationExemptPayrollCategoryRef
    {
    }

    [Serializable]
    public class SuperannuationExemptPayrollCategorySummaryVO : PayrollCategorySummaryBaseVO<SuperExemptPayrollCategoryType, SuperannuationExemptPayrollCategorySummaryVO>, ISuperannuationExemptPayrollCategorySummary
    {
        public SuperannuationExemptPayrollCategorySummaryVO() 
        {
        }

        /// <summary>
        /// As with the other summaries, type, id and description go straight to the base
        /// constructor.
        /// </summary>
        public SuperannuationExemptPayrollCategorySummaryVO(SuperExemptPayrollCategoryType type, int payrollCategoryId, string desc) 
            : base(type, payrollCategoryId, desc)
        {
        }
    }
}
