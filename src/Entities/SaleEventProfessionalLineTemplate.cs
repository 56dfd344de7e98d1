/*
 * Template counterpart of the professional line: it stamps type code 28, which matches its static
 * TypeId field, and supports cloning through a protected copy constructor.
 */
using System;

using Microsoft.EntityFrameworkCore.Infrastructure;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleEventProfessionalLineTemplate :
		SaleEventFinancialLineTemplate
		, VALNEVIK.Huxley.Services.API.Templates.ISAPISaleEventProfessionalLineTemplate
	{

		#region Constructors

		public SaleEventProfessionalLineTemplate()
			: base()
		{
			this._Type = 28;
		}

		public SaleEventProfessionalLineTemplate(ILazyLoader lazyLoader,ILoadInvoker loadInvoker) : this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		#endregion // Constructors


		#region Clone
		
		/// <summary>
		/// Chaining to this() sets the type code on a fresh instance before Copy applies the
		/// source's state, so Clone returns an independent object of the same type.
		/// </summary>
		protected SaleEventProfessionalLineTemplate(SaleEventProfessionalLineTemplate other)
			: this()
		{
			Copy(other);
		}

		public override Services.API.Templates.ISAPISaleEventLineTemplateBase Clone()
		{
			return new SaleEventProfessionalLineTemplate(this);
		}

		#endregion // Clone

		#region Type ID Constants

		[NonSerialized]
		public static int SaleEventProfessionalLineTemplate_TypeId = 28;

		#endregion
	}
}
