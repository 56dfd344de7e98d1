/*
 * Template counterpart of the header line, derived from PurchaseQuoteLineTemplateBase with type
 * code 2 and no financial fields. Constructors chain through the default one before storing the
 * loaders, and Clone copies through the protected constructor.
 */
using System;
using System.ServiceModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class PurchaseQuoteHeaderLineTemplate
		: PurchaseQuoteLineTemplateBase, ISAPIPurchaseQuoteHeaderLineTemplate, IPurchaseQuoteHeaderLineTemplate
	{
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		// Default constructor.
		public PurchaseQuoteHeaderLineTemplate() :
			base()
		{
			// Set after base construction, so this value is the final type code.
			_Type = 2;
			OnCreated();
		}

		public PurchaseQuoteHeaderLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		protected PurchaseQuoteHeaderLineTemplate(PurchaseQuoteHeaderLineTemplate source) : this()
		{
			// The default constructor runs first, then CopyEntity copies the source's state.
			CopyEntity(source);
		}

		public override ISAPIPurchaseQuoteLineTemplateBase Clone()
		{
			return new PurchaseQuoteHeaderLineTemplate(this);
		}

		[NonSerialized] public static int PurchaseQuoteHeaderLineTemplate_TypeId = 2;
	}
}
