/*
 * Adds cloning and line-parent plumbing: Clone copies through a protected copy constructor, and
 * Parent lets a PayRun hold the selection as a line.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	public partial class PayRunTimesheetSelection : IPayRunTimesheetSelection, ISAPIPayRunTimesheetSelection, ILine<PayRun>, ICloneable<PayRunTimesheetSelection>{

		/// <summary>
		/// Chaining to this() runs OnCreated first, so the copy gets its own PropertyChanged hookup
		/// before the source's values are copied in.
		/// </summary>
		protected PayRunTimesheetSelection(PayRunTimesheetSelection source) : this()
		{
			Copy(source);
		}

		protected void Copy(PayRunTimesheetSelection other)
		{
			CopyEntity(other);
		}

		public ISAPIPayRunTimesheetSelection Clone()
		{
			return new PayRunTimesheetSelection(this);
		}

		#region ILine<PayRun> Members

		/// <summary>
		/// Plain auto-property, independent of the PayRun navigation: setting one does not update
		/// the other.
		/// </summary>
		public PayRun Parent { get; set; }

		ILineCollection ILine.Parent
		{
			get => Parent;
			// Casts, so assigning any ILineCollection that is not a PayRun throws
			// InvalidCastException.
			set => Parent = (PayRun)value;
		}
		#endregion

		#region EntityServices For Client
		ILine ICloneable<ILine>.Clone()
		{
			return (ILine)Clone();
		}
		PayRunTimesheetSelection ICloneable<PayRunTimesheetSelection>.Clone()
		{
			return (PayRunTimesheetSelection)Clone();
		}
		#endregion
	} //end: class

} //end: namespace
