using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region class SaleOrderRoundingLine

	/////<summary>
	/////SaleOrderRoundingLine entity class.<br/><br/>
	/////</summary>
	[Serializable]
	public class SaleOrderRoundingLine : SaleOrderFinancialLine
	{
		#region Member Variables

		/// <summary>
		/// Line type discriminator for this subclass; it must stay distinct from the ids of the
		/// other financial line subclasses.
		/// </summary>
		[NonSerialized] public static int SaleOrderRoundingLine_TypeId = 9;


		#endregion

		#region Additional Properties

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the SaleOrderRoundingLine class.<br/>
		/// <br/>
		/// This constructor will create a new default entity.
		/// </summary>
		public SaleOrderRoundingLine()
			: base()
		{
			// Every constructor chains to this one, so the line type is always Rounding; this line
			// adds no columns of its own beyond the financial line.
			_Type = (int)SaleOrderLineType.Rounding;
		}

		/// <summary>
		/// Initializes a new instance of the SaleOrderRoundingLine class.<br/>
		/// <br/>
		/// This constructor will create a new default core entity that supports change detection and lazyloading.
		/// </summary>
		/// <param name="lazyLoader"></param>
		/// <param name="loadInvoker"></param>
		public SaleOrderRoundingLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			// The lazy loader and load invoker are kept so that related data can be loaded on
			// demand and changes detected.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

#endregion
	}

	#endregion
}
