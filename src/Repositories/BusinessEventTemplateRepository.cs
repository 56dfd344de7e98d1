/*
 * Base repository for business event templates that deletes and updates event lines through
 * managers fetched from ManagerFactory for the caller's unit of work. Deleting a line first
 * removes any tax transaction attached to a taxable line, then the line itself. Each method takes
 * the IUnitOfWork in which the work is done.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// TIEvent is the aggregate handled by the base Repository, and TILine is the line type the
    /// helper methods act on.
    /// </summary>
    public class BusinessEventTemplateRepository<TIEvent, TILine> : Repository<TIEvent>
        where TIEvent : class, Huxley.API.Core.IAggregateRoot, IBusinessEventTemplate
        where TILine : ISAPIBusinessEventLineTemplate
    {
        /// <summary>
        /// Only derived repositories can construct this, and the profile goes straight to the base
        /// Repository.
        /// </summary>
        protected BusinessEventTemplateRepository(IProductProfile profile) : base(profile)
        {
        }

        protected void DeleteLines(IUnitOfWork dataSession, IEnumerable<TILine> lines)
        {
            // Each line goes through DeleteLine, so tax data on taxable lines is removed along
            // with it.
            foreach (TILine line in lines)
                DeleteLine(dataSession, line);
        }

        protected void DeleteLine(IUnitOfWork ds, TILine line)
        {
            // Delete the business event line
            ITaxableLine taxableLine = line as ITaxableLine;
            // Only lines that implement ITaxableLine and have a tax transaction carry tax data,
            // and other lines go straight to the final line delete.
            if (taxableLine != null && taxableLine.TaxTransaction != null)
            {
                // Components are deleted before their transaction, each through the manager that
                // matches its own type.
                foreach (ITaxTransactionComponent taxTransactionComponent in taxableLine.TaxTransaction.Component)
                    ((ITaxTransactionComponentManagerBase)ManagerFactory.GetManager(ds, taxTransactionComponent)).Delete(taxTransactionComponent);
                ((IBusinessObjectManager<ISAPITaxTransaction>)ManagerFactory.GetTaxTransactionManager(ds)).Delete((ISAPITaxTransaction)taxableLine.TaxTransaction);
            }
            ((IBusinessLineTemplateManagerBase)ManagerFactory.GetManager(ds, line)).Delete(line);
        }

        protected void UpdateLine(IUnitOfWork dataSession, TILine line)
        {
            ((IBusinessLineTemplateManagerBase)ManagerFactory.GetManager(dataSession, line)).UpdateItem(line);
        }

        private void UpdateTaxTransaction(IUnitOfWork ds, ITaxTransaction value)
        {
            // The transaction is updated before its components.
            ManagerFactory.GetTaxTransactionManager(ds).UpdateItem((ISAPITaxTransaction) value);

            foreach (ITaxTransactionComponent component in value.Component)
            {
                ((ITaxTransactionComponentManagerBase)ManagerFactory.GetManager(ds, component)).UpdateItem(component);
            }
        }
    }
}
