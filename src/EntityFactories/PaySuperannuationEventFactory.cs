using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.EntityFactories;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// Factory for superannuation events; maps the event and line interfaces to their concrete
    /// records.
    /// </summary>
    internal class PaySuperannuationEventFactory : AggregateFactory<ISAPIPaySuperannuationEvent, PaySuperannuationEvent>, IPaySuperannuationEventFactory
    {
        /// <summary>
        /// Runs once per type before first use, so both mappings exist before any instance creates
        /// or copies records.
        /// </summary>
        static PaySuperannuationEventFactory()
        {
            RegisterType(typeof(IPaySuperannuationEvent), typeof(PaySuperannuationEvent));
            RegisterType(typeof(IPaySuperannuationEventLine), typeof(PaySuperannuationEventLine));
        }

        public PaySuperannuationEventFactory(IProductProfile profile)
            : base(profile)
        {
        }

        public override ISAPIPaySuperannuationEvent DuplicateItem(
            ISAPIPaySuperannuationEvent original)
        {
            // The base copy supplies the event itself; its lines are rebuilt below so the
            // duplicate never shares line objects with the original.
            ISAPIPaySuperannuationEvent tfEventLine = base.DuplicateItem(original);

            foreach (IPaySuperannuationEventLine line in original.Lines)
            {
                IPaySuperannuationEventLine duplicateLine;
                // Only lines of the service-side line interface can be copied; any other line type
                // makes the whole duplicate fail rather than drop that line.
                if (line is ISAPIPaySuperannuationEventLine)
                {
                    duplicateLine = new PaySuperannuationEventLine();
                }
                else
                {
                    throw new NotImplementedException("Line type not handled in Factory.DuplicateItem()");
                }

                // Copies value-type fields only, so the new line holds the same ids and scalar
                // values without sharing reference members.
                LinqEntityCopier.CopyValueTypes(duplicateLine, line);
                tfEventLine.Lines.Add(duplicateLine);
            }
            return tfEventLine;
        }

        #region IPaySuperannuationEventFactory Members

        /// <summary>
        /// Creates a new superannuation event line for a superannuation-related
        /// line on an employee payment event.
        /// </summary>
        /// <remarks>
        /// The following fields are set:
        /// <list type="bullet">
        /// <item><description>EmployeePaymentEventId to the employeePaymentEvent Id</description></item>
        /// <item><description>EmployeePaymentEventLineId to the employeePaymentEventFinancialLine Id</description></item>
        /// <item><description>SuperannuationFundId to the superannuationFundId</description></item>
        /// <item><description>AccountId to the employeePaymentEventFinancialLine AccountId</description></item>
        /// <item><description>Amount to the employeePaymentEventFinancialLine Amount.Value</description></item>
        /// </list>
        /// </remarks>
        /// <param name="employeePaymentEvent">The employee payment event for whom the super event is being created</param>
        /// <param name="employeePaymentEventFinancialLine">The current superannuation-related line on the employee payment event</param>
        /// <param name="superannuationFundId">The Id of the fund being associated</param>
        public ISAPIPaySuperannuationEventLine GetNewLine(
            IEmployeePaymentEvent employeePaymentEvent,
            ISAPIEmployeePaymentEventFinancialLine employeePaymentEventFinancialLine,
            int superannuationFundId)
        {
            // Only the number is copied; the new line does not share the event line's amount
            // object.
            ISAPIPaySuperannuationEventLine pseeLine = new PaySuperannuationEventLine
                                                           {
                                                               EmployeePaymentEventId = employeePaymentEvent.Id,
                                                               EmployeePaymentEventLineId = employeePaymentEventFinancialLine.Id,
                                                               SuperannuationFundId = superannuationFundId,
                                                               AccountId = employeePaymentEventFinancialLine.AccountId,
                                                               Amount = employeePaymentEventFinancialLine.Amount.Value
                                                           };
            return pseeLine;
        }
        #endregion
    }
}
