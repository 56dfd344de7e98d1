/*
 * Generic base for order and quote repositories that removes lines together with their tax data.
 * DeleteLines walks the given lines and calls DeleteLine for each one, and DeleteLine uses
 * ManagerFactory to find the manager for every object it deletes.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class OrderQuoteRepository<TIEvent, TILine> : Repository<TIEvent>
		where TIEvent : class, IAggregateRoot
		where TILine : Huxley.API.Entities.Lines.IBusinessObjectLine
	{
		protected OrderQuoteRepository(IProductProfile profile) : base(profile) {}

		protected void DeleteLines(IUnitOfWork dataSession, IEnumerable<TILine> lines)
		{
			foreach (TILine line in lines)
			{
				DeleteLine(dataSession, line);
			}
		}

		protected void DeleteLine(IUnitOfWork ds, TILine line)
		{
			//Delete the tax transaction
			var taxableLine = line as BusinessLayer.API.ITaxableLine;
			// Tax deletion runs only for lines that implement ITaxableLine and have a tax
			// transaction. The components are deleted before the transaction that holds them, and
			// the line itself is deleted last.
			if (taxableLine != null && taxableLine.TaxTransaction != null)
			{
				//we need to delete the tax transaction component first
				foreach (Huxley.API.Entities.ITaxTransactionComponent component in taxableLine.TaxTransaction.Component)
					((Huxley.API.Entities.ITaxTransactionComponentManagerBase) ManagerFactory.GetManager(ds, component)).Delete(component);

				//now delete the tax transaction
				((BusinessLayer.API.Managers.IBusinessObjectManager<Services.API.Entities.ISAPITaxTransaction>) ManagerFactory.GetTaxTransactionManager(ds)).Delete((Services.API.Entities.ISAPITaxTransaction) taxableLine.TaxTransaction);
			}

			//now delete the line
			((BusinessLayer.API.Managers.IBusinessObjectLineManagerBase) ManagerFactory.GetManager(ds, (IBusinessObject) line)).Delete(line);
		}
	}
}
