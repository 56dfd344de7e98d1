/*
 * Defines a financial sale-event line subtype whose only behaviour of its own is to stamp type
 * code 41. It is created, cloned and filled from a dynamic source line through the shared base
 * helpers. Every constructor path runs the parameterless one first, so the code is set before the
 * lazy-loading services or copied state are applied.
 */
using System;

using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;


using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleEventProfessionalLine :
		SaleEventFinancialLine
		, VALNEVIK.Huxley.Services.API.Entities.ISAPISaleEventProfessionalLine
	{

		#region Constructors

		public SaleEventProfessionalLine()
			: base()
		{
			_Type = 41;
		}

		/// <summary>
		/// Chains to the parameterless constructor so the type code is set before the loader and
		/// invoker are stored; EF Core can supply the ILazyLoader through this constructor.
		/// </summary>
		public SaleEventProfessionalLine(ILazyLoader lazyLoader,ILoadInvoker loadInvoker) : this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		#endregion // Constructors


		#region Clone
		
		protected SaleEventProfessionalLine(SaleEventProfessionalLine other) : this()
		{
			Copy(other);
		}

		public override Services.API.Entities.ISAPISaleEventLineBase Clone()
		{
			return new SaleEventProfessionalLine(this);
		}

		#endregion // Clone

		#region SetFromBusinessLine
		internal static SaleEventProfessionalLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
		{
			var saleEventProfessionalLine = new SaleEventProfessionalLine();
			// Creating the instance with the parameterless constructor fixes the type code before
			// the base routine fills it from the dynamic line and its tax transaction.
			SaleEventLineBase.CreateFromDynamic(saleEventProfessionalLine, businessEventLine, taxTransaction);
			return saleEventProfessionalLine;
		}
		#endregion // SetFromBusinessLine
		
		#region Type ID Constants

		[NonSerialized]
		public static int SaleEventProfessionalLine_TypeId = 41;

		#endregion
	}
}
