/*
 * Provides the professional purchase quote line, a PurchaseQuoteFinancialLine variant with
 * discriminator 11. It supplies constructors, cloning and creation from a dynamic object.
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
	public class PurchaseQuoteProfessionalLine : PurchaseQuoteFinancialLine, ISAPIPurchaseQuoteProfessionalLine
	, IPurchaseQuoteProfessionalLine

	{

		#region Constructor
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}
		public PurchaseQuoteProfessionalLine() : base()
		{
			// The discriminator field is written directly after the base constructor has set its
			// own value.
			this._Type = 11;
			OnCreated();
		}
		public PurchaseQuoteProfessionalLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Copy / Clone
		protected PurchaseQuoteProfessionalLine(PurchaseQuoteProfessionalLine source) : this()
		{
			// The copy runs after this(), so the copy starts with type 11 before the source's
			// values are copied in.
			Copy(source);
		}
		public override ISAPIPurchaseQuoteLineBase Clone()
		{
			return new PurchaseQuoteProfessionalLine(this);
		}
		#endregion

		#region CreateFromDynamic
		/// <summary>
		/// Creates a line with type 11, then the shared financial-line routine fills it from the
		/// dynamic object. Member access on that object is bound at run time, so a missing member
		/// fails only then.
		/// </summary>
		public static PurchaseQuoteProfessionalLine CreateFromDynamic(dynamic dynamicQuoteLine)
		{
			var local = new PurchaseQuoteProfessionalLine();
			PurchaseQuoteFinancialLine.CreateFromDynamic(local, dynamicQuoteLine);
			return local;
		}
		#endregion
		/// <summary>
		/// The field is public and not readonly, so code can change it independently of the value
		/// the constructor sets.
		/// </summary>
		[NonSerialized]
		public static Int32 PurchaseQuoteProfessionalLine_TypeId = 11;
	}
}
