/*
 * Models a freight quote line template as a financial line template fixed to type 6 and adds no
 * fields. Cloning builds a new template through the copy constructor, which sets defaults first
 * and then copies the source entity's state.
 */
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleQuoteFreightLineTemplate : SaleQuoteFinancialLineTemplate, Services.API.Templates.ISAPISaleQuoteFreightLineTemplate, Huxley.API.Entities.ISaleQuoteFreightLineTemplate
	{
		#region Construction and Lifetime

		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		public SaleQuoteFreightLineTemplate()
		{
			// Overwrites the 4 set by the financial template constructor; 6 is also listed in
			// SaleQuoteFinancialLineTemplate_TypeIds.
			_Type = 6;
			OnCreated();
		}

		public SaleQuoteFreightLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion
		#region Methods
		#region Clone
		protected SaleQuoteFreightLineTemplate(SaleQuoteFreightLineTemplate source)
			: this()
		{
			// CopyEntity runs after this(), so copied state takes precedence over the defaults.
			CopyEntity(source);
		}

		public override Services.API.Templates.ISAPISaleQuoteLineTemplateBase Clone()
		{
			return new SaleQuoteFreightLineTemplate(this);
		}
		#endregion
		#endregion
		#region Static Methods
		[NonSerialized]
		public static int SaleQuoteFreightLineTemplate_TypeId = 6;
		#endregion
	}
}
