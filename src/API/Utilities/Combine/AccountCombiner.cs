/*
 * Merges one account into another by bulk updates through the unit of work that rewrite account id
 * columns from the pair's secondary id to its primary id. Each UpdateSet names a base entity and a
 * concrete subtype, filters rows on the secondary id and assigns the primary id via the
 * connection. Templates and activities have separate entry points from events and lines.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine {
	public static class AccountCombiner {
		public static void CombineAccountsForEventLines<TEventLine>( IUnitOfWork unitOfWork, IAccountPair accountPair ) where TEventLine : BusinessEventLine {
			// Event line account ids are nullable, so the assignment is typed int?; rows with no
			// account never match the filter.
			unitOfWork.UpdateSet<BusinessEventLine, TEventLine>( x => x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<TEventLine, int?>( _x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection ) );
			// The tax component updates ignore TEventLine, so each call repeats them for all three
			// component types, whose account ids are non-nullable int.
			unitOfWork.UpdateSet<TaxTransactionComponent, ClaimableComponent>( x => x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<ClaimableComponent, int>( _x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection ) );
			unitOfWork.UpdateSet<TaxTransactionComponent, WithheldComponent>( x => x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<WithheldComponent, int>( _x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection ) );
			unitOfWork.UpdateSet<TaxTransactionComponent, PostEventComponent>( x => x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<PostEventComponent, int>( _x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection ) );
		}

		public static void CombineAccountsForEvents<TEvent, TEventLine>( IUnitOfWork unitOfWork, IAccountPair accountPair ) where TEvent : BaseTransferEvent where TEventLine : BusinessEventLine {
			unitOfWork.UpdateSet<BusinessEvent, TEvent>( x => x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<TEvent, int?>( _x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection ) );

			// Runs after the event update, so both the events and their lines move to the primary
			// account within one unit of work.
			CombineAccountsForEventLines<TEventLine>( unitOfWork, accountPair );
		}


		public static void CombineAccountsForEventTemplateLines<TEventLineTemplate>( IUnitOfWork unitOfWork, IAccountPair accountPair ) where TEventLineTemplate : BusinessEventLineTemplate {
			unitOfWork.UpdateSet<BusinessEventLineTemplate, TEventLineTemplate>( x => x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<TEventLineTemplate, int?>( _x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection ) );
		}

		public static void CombineAccountsForActivity( IUnitOfWork unitOfWork, IAccountPair accountPair ) {
			unitOfWork.UpdateSet<Activity, Activity>( x => x.IncomeAccountId == accountPair.SecondaryAccountId, new ColumnAssignment<Activity, int?>( _x => _x.IncomeAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection ) );
		}
	}
}
