using System;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace VALNEVIK.Huxley.BusinessLayer.API.Utilities.StartNewFinancialYear {
	/// <summary>
	/// Sets the IsEditable, IsDeletable flags to false for any Event where DateOccurred is earlier than the start of the financial year.
	/// </summary>
	public static class StartNewFinancialYear {

		/// <summary>
		/// Sets the IsEditable, IsDeletable flags to false for any Event where DateOccurred is earlier than the start of the financial year.
		/// </summary>
		public static void StartNewFinancialYearForEvents<TEvent>( this IUnitOfWork unitOfWork, DateTime startOfFinancialYear ) where TEvent : BusinessEvent {
			// Events dated exactly on startOfFinancialYear stay editable, because the comparison
			// is strict. The two flags are set by separate bulk updates sharing the same filter.
			unitOfWork.UpdateSet<BusinessEvent, TEvent>(
				x => x.DateOccurred < startOfFinancialYear,
				new ColumnAssignment<TEvent, bool>( x => x.IsEditable, false, unitOfWork.Connection )
			);

			// This second update does not depend on the first, so an event can end up
			// non-deletable only if both statements run; wrap calls in one unit of work to keep
			// them together.
			unitOfWork.UpdateSet<BusinessEvent, TEvent>(
				x => x.DateOccurred < startOfFinancialYear,
				new ColumnAssignment<TEvent, bool>( x => x.IsDeletable, false, unitOfWork.Connection )
			);
		}
	}
}
