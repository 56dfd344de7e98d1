namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.BusinessLayer.API;
	using VALNEVIK.Huxley.Utilities;

	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.Utilities.Context;

	/// <summary>
	/// Adds no fields of its own; it differs from its base only by the type code set in the
	/// constructor.
	/// </summary>
	[Serializable]
	public class PurchaseOrderRoundingLine : PurchaseOrderFinancialLine
	{
		/// <summary>
		/// Default constructor. Use this constructor to mark this instance as New (status).
		/// </summary>
		public PurchaseOrderRoundingLine()
		: base()
		{
			// The type code 8 must stay equal to PurchaseOrderRoundingLine_TypeId so rounding
			// lines are told apart from other financial lines.
			this._Type = 8;
		}

		/// <summary>
		/// Default constructor with context. Use this constructor to mark this instance as New (status).
		/// </summary>
		public PurchaseOrderRoundingLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		#region Static methods

		/// <summary>
		/// Instance type code 8 and this static must change together.
		/// </summary>
		[NonSerialized]
		public static int PurchaseOrderRoundingLine_TypeId = 8;

		#endregion

	}
}
