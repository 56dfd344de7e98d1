/*
 * Represents the template counterpart of a purchase quote subtotal line. It stamps its type id,
 * hooks property-change handling, stores a line list through SetLines and can be cloned, but every
 * subtotal property throws NotSupportedException, so a template never computes totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	[Serializable()]
	public class PurchaseQuoteSubTotalLineTemplate : PurchaseQuoteLineTemplateBase, ISAPIPurchaseQuoteSubTotalLineTemplate, IPurchaseQuoteSubTotalLineTemplate, ISubTotalLine<IPurchaseQuoteLineTemplateBase>, ISubTotalLine {

		private void OnCreated() {
			PropertyChanged += OnPropertyChangedEvent;
		}

		public PurchaseQuoteSubTotalLineTemplate() {
			_Type = PurchaseQuoteSubTotalLineTemplate_TypeId;
			OnCreated();
		}

		public PurchaseQuoteSubTotalLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		// Core implementation of reflective SubTotal Line class uses to subtotal lines contained within.
		protected IList<IPurchaseQuoteLineTemplateBase> _lines { get; set; }

		/// <summary>
		/// this() runs first so the clone gets its type id and PropertyChanged handler before
		/// CopyEntity copies the source.
		/// </summary>
		protected PurchaseQuoteSubTotalLineTemplate(PurchaseQuoteSubTotalLineTemplate source) : this() {
			CopyEntity(source);
		}

		// Return a clone of the subtotal line.
		public override ISAPIPurchaseQuoteLineTemplateBase Clone() {
			return new PurchaseQuoteSubTotalLineTemplate(this);
		}

		#region IPurchaseQuoteSubTotalLineTemplate

		/// <summary>
		/// Reading a subtotal from a template through any interface shown here throws, so callers
		/// must not ask a template for totals.
		/// </summary>
		IAmount IPurchaseQuoteSubTotalLineTemplate.SubTotal {
			get { throw new NotSupportedException(); }
		}

		#endregion

		#region ISubTotalLine Members

		IAmount ISubTotalLine.SubTotal {
			get { throw new NotSupportedException(); }
		}

		decimal ISubTotalLine.SubTotalForeign {
			get { throw new NotSupportedException(); }
		}

		#endregion

		/// <summary>
		/// Keeps the caller's list reference rather than a copy, so later changes to that list are
		/// visible here.
		/// </summary>
		public void SetLines(IList<IPurchaseQuoteLineTemplateBase> collection) {
			_lines = collection;
		}

		/// <summary>
		/// The parameterless constructor stamps this value into _Type.
		/// </summary>
		[NonSerialized]
		public static int PurchaseQuoteSubTotalLineTemplate_TypeId = 3;
	}
}
