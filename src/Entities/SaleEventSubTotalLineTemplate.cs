/*
 * Template version of the subtotal line: given the ordered template list through SetLines, it sums
 * the amounts of the financial line templates between the previous subtotal template and itself.
 * Only the domestic subtotal is computed, and it is reachable only through explicit interface
 * implementations; the foreign subtotal is a fixed zero. The amount is built in the constructor,
 * on each SubTotal read and after deserialization, so it is set even before any lines are
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;

using VALNEVIK.Huxley.Utilities.Context;
using System.Runtime.Serialization;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using Huxley.API.Entities.Lines;
	using BusinessLayer.API;
	using Services.API.Events;


	[Serializable]
	public class SaleEventSubTotalLineTemplate :
		SaleEventLineTemplateBase
		, ISAPISaleEventSubTotalLineTemplate
		, ISubTotalLine<ISaleEventLineTemplateBase>
	{
		[NonSerialized]
		private IAmount _subTotalAmount;

		/// <summary>
		/// Holds the caller's list by reference; while it is null, the subtotal delegate yields
		/// zero.
		/// </summary>
		protected IList<ISaleEventLineTemplateBase> _eventLines { get; set; }

		private void OnCreated()
		{
			InitializeSubTotalAmount();
		}

		#region Constructors

		public SaleEventSubTotalLineTemplate()
			: base()
		{
			this._Type = 21;
			OnCreated();
		}

		public SaleEventSubTotalLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		#endregion // Constructors


		#region Clone

		protected SaleEventSubTotalLineTemplate(SaleEventSubTotalLineTemplate other)
			: this()
		{
			Copy(other);
		}

		public override Services.API.Templates.ISAPISaleEventLineTemplateBase Clone()
		{
			return new SaleEventSubTotalLineTemplate(this);
		}

		#endregion // Clone



		#region BusinessLine

		IAmount ISaleEventSubTotalLineTemplate.SubTotal
		{
			get
			{
				InitializeSubTotalAmount();
				return this._subTotalAmount;
			}
		}

		/// <summary>
		/// Forwards to the template-specific implementation so both interfaces return the same
		/// freshly rebuilt Amount.
		/// </summary>
		IAmount ISubTotalLine.SubTotal
		{
			get { return ((ISaleEventSubTotalLineTemplate) this).SubTotal; }
		}

		decimal ISubTotalLine.SubTotalForeign
		{
			get { return 0m; }
		}

		public void SetLines(IList<ISaleEventLineTemplateBase> collection)
		{
			this._eventLines = collection;
		}

		private void InitializeSubTotalAmount()
		{
			if (this._eventLines == null)
			{
				_subTotalAmount = new Amount(() => Decimal.Zero);
				return;
			}
			_subTotalAmount = new Amount(() => this.GetLinesToSubTotal().Sum(l => l.Amount.Value));
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			InitializeSubTotalAmount();
		}

		/// <summary>
		/// Reads lines backwards from itself,
		/// until another subTotalLine is encountered.
		/// Only those lines are returned.
		///
		/// "to subTotal" //why because it is only used in this class.
		/// </summary>
		/// <returns>The selection of lines.</returns>
		private IEnumerable<ISaleEventFinancialLineTemplate> GetLinesToSubTotal()
		{
			// Same selection as the event line version: for [A, S1, B, this] it takes [A, S1, B],
			// reverses to [B, S1, A] and stops at S1, leaving B if it is a financial line
			// template.
			return
				_eventLines
					.TakeWhile(l => l != this)
					.Reverse()
					.TakeWhile(l => !typeof (ISaleEventSubTotalLineTemplate).IsAssignableFrom(l.GetType()))
					.OfType<ISaleEventFinancialLineTemplate>();
		}

		#endregion // BusinessLine

		#region Type ID Constants

		[NonSerialized]
		public static int SaleEventSubTotalLineTemplate_TypeId = 21;

		#endregion
	}
}
