/*
 * Models a header line template on a sale quote: a template base fixed to type 2 with no extra
 * fields. Cloning goes through the copy constructor, which applies the defaults and then copies
 * the source entity's state.
 */
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleQuoteHeaderLineTemplate : SaleQuoteLineTemplateBase, Services.API.Templates.ISAPISaleQuoteHeaderLineTemplate, Huxley.API.Entities.ISaleQuoteHeaderLineTemplate
	{
		#region Construction and Lifetime

		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		public SaleQuoteHeaderLineTemplate()
		{
			// Set after the base constructor runs, so 2 replaces any type the base sets.
			_Type = 2;
			OnCreated();
		}

		public SaleQuoteHeaderLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion
		#region Methods
		#region Clone
		protected SaleQuoteHeaderLineTemplate(SaleQuoteHeaderLineTemplate source)
			: this()
		{
			// CopyEntity runs after this(), so copied values win over the defaults.
			CopyEntity(source);
		}

		public override Services.API.Templates.ISAPISaleQuoteLineTemplateBase Clone()
		{
			return new SaleQuoteHeaderLineTemplate(this);
		}
		#endregion
		#endregion
		#region Static Methods
		[NonSerialized]
		public static int SaleQuoteHeaderLineTemplate_TypeId = 2;
		#endregion
	}
}
