/*
 * Provides the miscellaneous purchase quote line template, a PurchaseQuoteFinancialLineTemplate
 * variant with discriminator 8. It supplies constructors and cloning.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Core;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class PurchaseQuoteMiscellaneousLineTemplate : PurchaseQuoteFinancialLineTemplate, ISAPIPurchaseQuoteMiscellaneousLineTemplate
	, IPurchaseQuoteMiscellaneousLineTemplate

	{

		#region Constructor
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}
		public PurchaseQuoteMiscellaneousLineTemplate() : base()
		{
			// Sets discriminator 8, which is one of the values in
			// PurchaseQuoteLineTemplateBase_TypeIds, after the base constructor has set its own
			// value.
			this._Type = 8;
			OnCreated();
		}
		public PurchaseQuoteMiscellaneousLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Copy / Clone
		protected PurchaseQuoteMiscellaneousLineTemplate(PurchaseQuoteMiscellaneousLineTemplate source) : this()
		{
			// The copy runs after this(), so the copy starts with type 8 and the handler already
			// subscribed.
			CopyEntity(source);
		}
		public override ISAPIPurchaseQuoteLineTemplateBase Clone()
		{
			return new PurchaseQuoteMiscellaneousLineTemplate(this);
		}
		#endregion
		/// <summary>
		/// The field is public and not readonly, so code can change it without affecting the value
		/// the constructor writes.
		/// </summary>
		[NonSerialized]
		public static Int32 PurchaseQuoteMiscellaneousLineTemplate_TypeId = 8;
	}
}
