/*
 * Creates electronic reporting specification data templates and the parts that go into them:
 * company and provider details, payment summary fields, and payroll category references. The
 * static constructor registers ten interface-to-class pairs with the base once per process. Each
 * public field method creates a concrete field through a private static helper, fills Name and
 * GeneratedDescription, and returns it through its interface. The two category reference methods
 * return a fresh value object on every call. No instance state is shared, so calls may come in any
 * order.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;

using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class ElectronicReportingSpecificationDataTemplateFactory : AggregateFactory<ISAPIElectronicReportingSpecificationDataTemplate, ElectronicReportingSpecificationDataTemplate>, IElectronicReportingSpecificationDataTemplateFactory
    {
        /// <summary>
        /// Static constructors run once, before first use of the type. All ten registrations
        /// therefore exist before any factory instance is built.
        /// </summary>
        static ElectronicReportingSpecificationDataTemplateFactory()
        {
            // Each call pairs an interface with the concrete class used for it. Adding a new field
            // kind means adding a new pair here as well as a creator method below.
            RegisterType(typeof(IElectronicReportingSpecificationDataTemplate), typeof(ElectronicReportingSpecificationDataTemplate));
            RegisterType(typeof(IPaymentSummaryCompanyDetails), typeof(PaymentSummaryCompanyDetailsVO));
            RegisterType(typeof(IPaymentSummaryCompanyContactDetails), typeof(PaymentSummaryCompanyContactDetailsVO));
            RegisterType(typeof(IPaymentSummaryProviderDetails), typeof(PaymentSummaryProviderDetailsVO));
            RegisterType(typeof(IPaymentSummaryProviderContactDetails), typeof(PaymentSummaryProviderContactDetailsVO));
            RegisterType(typeof(IStandardPaymentSummaryField), typeof(StandardPaymentSummaryField));
            RegisterType(typeof(INameablePaymentSummaryField), typeof(NameablePaymentSummaryField));
            RegisterType(typeof(ISuperannuationPaymentSummaryField), typeof(SuperannuationPaymentSummaryField));
            RegisterType(typeof(IFringeBenefitPaymentSummaryField), typeof(FringeBenefitPaymentSummaryField));
		    RegisterType(typeof(IExemptFringeBenefitPaymentSummaryField), typeof(ExemptFringeBenefitPaymentSummaryField));
        }

        public ElectronicReportingSpecificationDataTemplateFactory(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Overrides the base creation and builds the template directly with its parameterless
        /// constructor.
        /// </summary>
        public override ISAPIElectronicReportingSpecificationDataTemplate GetNewItem()
        {
            return new ElectronicReportingSpecificationDataTemplate();
        }

        /// <summary>
        /// All five named field methods follow the same pattern: create through the private helper,
        /// copy the two strings onto the field, then return it. The factory does not check name or
        /// generatedDescription itself, so null or empty values reach the field setters as given.
        /// </summary>
        public ISuperannuationPaymentSummaryField GetNewSuperannuationPaymentSummaryField(string name, string generatedDescription)
        {
            // Uses the private static overload with no parameters. C# tells the two apart by their
            // parameter lists, and this one returns the concrete type, so Name and
            // GeneratedDescription can be set before the field is returned as its interface.
            var field = GetNewSuperannuationPaymentSummaryField();

            field.Name = name;
            field.GeneratedDescription = generatedDescription;

            return field;
        }

        public IStandardPaymentSummaryField GetNewStandardPaymentSummaryField(string name, string generatedDescription)
        {
            var field = GetNewStandardPaymentSummaryField();

            field.Name = name;
            field.GeneratedDescription = generatedDescription;

            return field;
        }

        public INameablePaymentSummaryField GetNewNameablePaymentSummaryField(string name, string generatedDescription)
        {
            var field = GetNewNameablePaymentSummaryField();

            field.Name = name;
            field.GeneratedDescription = generatedDescription;

            return field;
        }

        public IFringeBenefitPaymentSummaryField GetNewFringeBenefitPaymentSummaryField(string name, string generatedDescription)
        {
            var field = GetNewFringeBenefitPaymentSummaryField();

            field.Name = name;
            field.GeneratedDescription = generatedDescription;

            return field;
        }

        public IExemptFringeBenefitPaymentSummaryField GetNewExemptFringeBenefitPaymentSummaryField(string name, string generatedDescription)
        {
            var field = GetNewExemptFringeBenefitPaymentSummaryField();

            field.Name = name;
            field.GeneratedDescription = generatedDescription;

            return field;
        }

        /// <summary>
        /// Returns a new value object on each call, so callers never share one reference between
        /// fields.
        /// </summary>
        public IStandardPaymentSummaryFieldPayrollCategoryRef GetNewStandardPaymentSummaryFieldPayrollCategoryRef()
        {
            return new StandardPaymentSummaryFieldPayrollCategoryRefVO();
        }

        public ISuperannuationPaymentSummaryFieldPayrollCategoryRef GetNewSuperannuationPaymentSummaryFieldPayrollCategoryRef()
        {
            return new SuperannuationPaymentSummaryFieldPayrollCategoryRefVO();
        }

        /// <summary>
        /// The private helpers return concrete types rather than interfaces. This lets the public
        /// methods set properties on them before returning them through the narrower interface.
        /// </summary>
        private static SuperannuationPaymentSummaryField GetNewSuperannuationPaymentSummaryField()
        {
            return new SuperannuationPaymentSummaryField();
        }

        private static FringeBenefitPaymentSummaryField GetNewFringeBenefitPaymentSummaryField()
        {
            return new FringeBenefitPaymentSummaryField();
        }

        private static ExemptFringeBenefitPaymentSummaryField GetNewExemptFringeBenefitPaymentSummaryField()
        {
            return new ExemptFringeBenefitPaymentSummaryField();
        }

        private static StandardPaymentSummaryField GetNewStandardPaymentSummaryField()
        {
            return new StandardPaymentSummaryField();
        }

        private static NameablePaymentSummaryField GetNewNameablePaymentSummaryField()
        {
            return new NameablePaymentSummaryField();
        }
    }
}
