/*
 * Template counterpart of the freight line: a financial line template with its type code set to 6.
 * Constructors chain through the default one, so the base setup runs before the type and handler
 * are set, and the loaders are stored last. Clone goes through the protected copy constructor,
 * which calls CopyEntity.
 */
using System;
using System.ServiceModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class PurchaseQuoteFreightLineTemplate
		: PurchaseQuoteFinancialLineTemplate, ISAPIPurchaseQuoteFreightLineTemplate, IPurchaseQuoteFreightLineTemplate
	{
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		// Default constructor.
		public PurchaseQuoteFreightLineTemplate() :
			base()
		{
			// Replaces the base template's 4; 6 also appears in the financial template's type code
			// list.
			_Type = 6;
			OnCreated();
		}

		public PurchaseQuoteFreightLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		protected PurchaseQuoteFreightLineTemplate(PurchaseQuoteFreightLineTemplate source) : this()
		{
			// CopyEntity runs after the default constructor, so any copied state overrides
			// defaults set there.
			CopyEntity(source);
		}

		public override ISAPIPurchaseQuoteLineTemplateBase Clone()
		{
			return new PurchaseQuoteFreightLineTemplate(this);
		}

		[NonSerialized]
		public static int PurchaseQuoteFreightLineTemplate_TypeId = 6;
	}
}
