/*
 * Rounding line subtype of the financial sale-event line that adds only its type code, 29,
 * matching its static TypeId field; it declares no Clone override or CreateFromDynamic factory of
 * its own.
 */
using System;

using Microsoft.EntityFrameworkCore.Infrastructure;

using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleEventRoundingLine :
		SaleEventFinancialLine
	{

		#region Constructors

		public SaleEventRoundingLine()
			: base()
		{
			this._Type = 29;
		}

		public SaleEventRoundingLine(ILazyLoader lazyLoader,ILoadInvoker loadInvoker) : this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		#endregion // Constructors

		#region Type ID Constants

		[NonSerialized]
		public static int SaleEventRoundingLine_TypeId = 29;

		#endregion
	}
}
