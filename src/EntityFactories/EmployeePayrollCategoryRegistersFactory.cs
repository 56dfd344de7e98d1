/*
 * Builds employee payroll category register sets, each identified by year, employee payroll
 * details id, payroll category id and category type. One overload creates a blank set of twelve
 * zero-valued registers. Another rebuilds an existing set under a different employee payroll
 * details id, taking everything else from the source.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class EmployeePayrollCategoryRegistersFactory : AggregateFactory<ISAPIEmployeePayrollCategoryRegisters, EmployeePayrollCategoryRegisters>, IEmployeePayrollCategoryRegistersFactory
    {
        static EmployeePayrollCategoryRegistersFactory()
        {
            RegisterType(typeof(IEmployeePayrollCategoryRegisters), typeof(EmployeePayrollCategoryRegisters));
        }

        public EmployeePayrollCategoryRegistersFactory(IProductProfile profile)
            : base(profile)
        {
        }

        public override ISAPIEmployeePayrollCategoryRegisters GetNewItem()
        {
            return new EmployeePayrollCategoryRegisters();
        }

		public override ISAPIEmployeePayrollCategoryRegisters DuplicateItem(ISAPIEmployeePayrollCategoryRegisters original)
        {
            throw new System.NotImplementedException("EmployeePayrollCategoryRegisters.DuplicateItem not implemented");
        }

        /// <summary>
        /// Builds a fresh register set. For example, year 2 with payroll category 5 yields twelve
        /// DecimalRegisterVO entries indexed 0 to 11, each holding two decimal zeros.
        /// </summary>
        public ISAPIEmployeePayrollCategoryRegisters GetNewItem(int year, int employeePayrollDetailsId, int payrollCategoryId, PayrollCategoryType payrollCategoryType)
	    {
	    	var registers = new List<IDecimalRegister>();
		    // The bound of 12 fixes the register count. Each index i is passed into its
		    // DecimalRegisterVO, so the list order matches the indexes 0 through 11.
		    for (var i = 0; i < 12; i++)
		    {
			    // default to 0 instead of null
		    	registers.Add(new DecimalRegisterVO(i, decimal.Zero, decimal.Zero));
		    }

		    return new EmployeePayrollCategoryRegisters(year, employeePayrollDetailsId, payrollCategoryId, payrollCategoryType, registers);
	    }

	    /// <summary>
	    /// Takes Year, PayrollCategoryId, PayrollCategoryType and the Registers collection from the
	    /// source and replaces only the employee payroll details id. The source must not be null,
	    /// because its properties are read with no check.
	    /// </summary>
	    public ISAPIEmployeePayrollCategoryRegisters GetNewItem(ISAPIEmployeePayrollCategoryRegisters registers, int employeePayrollDetailsId)
	    {
		    // The explicit cast converts the source's PayrollCategoryType to the enum the
		    // constructor expects. An enum cast in C# does not check the value, so an undefined
		    // number passes through unchanged.
		    return new EmployeePayrollCategoryRegisters(registers.Year, employeePayrollDetailsId, registers.PayrollCategoryId, (PayrollCategoryType)registers.PayrollCategoryType, registers.Registers);
	    }
    }
}
