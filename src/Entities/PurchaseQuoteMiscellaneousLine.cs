/*
 * Provides the miscellaneous purchase quote line, a PurchaseQuoteFinancialLine variant with
 * discriminator 10. It supplies constructors, cloning and creation from a dynamic object.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Core;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class PurchaseQuoteMiscellaneousLine : PurchaseQuoteFinancialLine, ISAPIPurchaseQuoteMiscellaneousLine
	, IPurchaseQuoteMiscellaneousLine

	{

		#region Constructor
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}
		public PurchaseQuoteMiscellaneousLine() : base()
		{
			// The discriminator field is written directly after the base constructor has set its
			// own value.
			this._Type = 10;
			OnCreated();
		}
		public PurchaseQuoteMiscellaneousLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Copy / Clone
		protected PurchaseQuoteMiscellaneousLine(PurchaseQuoteMiscellaneousLine source) : this()
		{
			// The copy uses Copy, not CopyEntity, which the template classes use.
			Copy(source);
		}
		public override ISAPIPurchaseQuoteLineBase Clone()
		{
			return new PurchaseQuoteMiscellaneousLine(this);
		}
		#endregion

		#region CreateFromDynamic
		/// <summary>
		/// Creates a line with type 10, then the shared financial-line routine fills it from the
		/// dynamic object. Member access on that object is bound at run time, so a missing member
		/// fails only then.
		/// </summary>
		public static PurchaseQuoteMiscellaneousLine CreateFromDynamic(dynamic dynamicOrderLine)
		{
			var local = new PurchaseQuoteMiscellaneousLine();
			PurchaseQuoteFinancialLine.CreateFromDynamic(local, dynamicOrderLine);
			return local;
		}
		#endregion
		/// <summary>
		/// The field is public and not readonly, so code can change it independently of the value
		/// the constructor sets.
		/// </summary>
		[NonSerialized]
		public static Int32 PurchaseQuoteMiscellaneousLine_TypeId = 10;
	}
}
