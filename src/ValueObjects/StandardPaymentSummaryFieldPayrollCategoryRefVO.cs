/*
 * Declares two serializable reference value objects for payment summary fields, one standard and
 * one superannuation, each closing PayrollCategoryRefBaseVO over its own enum and itself with no
 * added members, so all behaviour comes from that base class.
 */
using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.ValueObjects
{

    [Serializable]
    public class StandardPaymentSummaryFieldPayrollCategoryRefVO : PayrollCategoryRefBaseVO<StandardPaymentSummaryFieldPayrollCategoryType, StandardPaymentSummaryFieldPayrollCategoryRefVO>, IStandardPaymentSummaryFieldPayrollCategoryRef
    {
    }


    [Serializable]
    public class SuperannuationPaymentSummaryFieldPayrollCategoryRefVO : PayrollCategoryRefBaseVO<SuperannuationPaymentSummaryFieldPayrollCategoryType, SuperannuationPaymentSummaryFieldPayrollCategoryRefVO>, ISuperannuationPaymentSummaryFieldPayrollCategoryRef
    {

    }
}
