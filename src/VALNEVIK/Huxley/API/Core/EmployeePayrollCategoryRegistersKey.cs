/*
 * An immutable key of four values for finding registers in dictionaries or sets. Equals and
 * GetHashCode both use all four parts, so two keys built from the same values match even when they
 * are different objects.
 */
using System;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// Identifies the registers of one payroll category of one employee for one payroll year.
    /// </summary>
    [Serializable]
    public sealed class EmployeePayrollCategoryRegistersKey : IEquatable<EmployeePayrollCategoryRegistersKey>
    {
        public EmployeePayrollCategoryRegistersKey(int year, int employeePayrollDetailsId, int payrollCategoryId, PayrollCategoryType payrollCategoryType)
        {
            Year = year;
            EmployeePayrollDetailsId = employeePayrollDetailsId;
            PayrollCategoryId = payrollCategoryId;
            PayrollCategoryType = payrollCategoryType;
        }

        public int Year { get; }

        public int EmployeePayrollDetailsId { get; }

        public int PayrollCategoryId { get; }

        public PayrollCategoryType PayrollCategoryType { get; }

        public bool Equals(EmployeePayrollCategoryRegistersKey other)
        {
            // A null key never matches, and the comparison is by value, not by reference.
            return other != null && other.Year == Year && other.EmployeePayrollDetailsId == EmployeePayrollDetailsId
                && other.PayrollCategoryId == PayrollCategoryId && other.PayrollCategoryType == PayrollCategoryType;
        }

        public override bool Equals(object obj)
        {
            // An object of any other type becomes null through the as cast, so it compares
            // unequal.
            return Equals(obj as EmployeePayrollCategoryRegistersKey);
        }

        public override int GetHashCode()
        {
            // Combines the same four values that Equals compares, so equal keys always hash alike;
            // HashCode.Combine is seeded per process, so the hash should not be stored.
            return HashCode.Combine(Year, EmployeePayrollDetailsId, PayrollCategoryId, PayrollCategoryType);
        }

        public override string ToString()
        {
            // For year 3, details 12 and category 5 this gives "3/12/5/" followed by the category
            // type's enum name.
            return string.Format("{0}/{1}/{2}/{3}", Year, EmployeePayrollDetailsId, PayrollCategoryId, PayrollCategoryType);
        }
    }
}
