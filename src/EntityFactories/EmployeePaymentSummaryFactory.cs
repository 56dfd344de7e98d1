/*
 * Creates employee payment summaries and their ETP details. The static constructor registers the
 * summary and its field and detail types once. New summaries are built directly, and new ETP
 * details come back with every flag cleared and no death benefit chosen.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class EmployeePaymentSummaryFactory : AggregateFactory<ISAPIEmployeePaymentSummary, EmployeePaymentSummary>, IEmployeePaymentSummaryFactory
    {
        /// <summary>
        /// Runs once before first use. It registers seven interface-to-class pairs, covering the
        /// summary itself, the ETP details and five field kinds.
        /// </summary>
        static EmployeePaymentSummaryFactory()
        {
            RegisterType(typeof(IEmployeePaymentSummary), typeof(EmployeePaymentSummary));
            RegisterType(typeof(IEtpDetails), typeof(EtpDetailsVO));
            RegisterType(typeof(IStandardEmployeePaymentSummaryField), typeof(StandardEmployeePaymentSummaryField));
            RegisterType(typeof(INameableEmployeePaymentSummaryField), typeof(NameableEmployeePaymentSummaryField));
		    RegisterType(typeof(IFringeBenefitEmployeePaymentSummaryField), typeof(FringeBenefitEmployeePaymentSummaryField));
		    RegisterType(typeof(ISuperannuationEmployeePaymentSummaryField), typeof(SuperannuationEmployeePaymentSummaryField));
            RegisterType(typeof(IReportableEmployeePaymentSummaryField), typeof(ReportableEmployeePaymentSummaryField));
        }

        public EmployeePaymentSummaryFactory(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Overrides the base creation with a direct call to the parameterless constructor.
        /// </summary>
        public override ISAPIEmployeePaymentSummary GetNewItem()
        {
            return new EmployeePaymentSummary();
        }

        /// <summary>
        /// Returns a new value object on every call, with explicit defaults: both booleans false
        /// and DeathBenefit set to DeathBenefitType.NoneSelected. Callers start from a known state
        /// rather than relying on the value object's own defaults.
        /// </summary>
        public IEtpDetails GetNewEtpInformation()
        {
            return new EtpDetailsVO
            {
                IsFromEarlyIncomeYear = false,
                IsTransitional = false,
                DeathBenefit = DeathBenefitType.NoneSelected
            };
        }
    }
}
