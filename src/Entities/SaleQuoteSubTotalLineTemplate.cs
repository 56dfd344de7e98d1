/*
 * Gives a sale quote template subtotal line its amount: the sum of the financial template lines
 * between it and the previous subtotal line, in the list passed to SetLines. The amount wrapper is
 * not serialized, so it is built on creation and rebuilt after deserialization. The foreign
 * subtotal is summed afresh at each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleQuoteSubTotalLineTemplate : SaleQuoteLineTemplateBase, ISAPISaleQuoteSubTotalLineTemplate, ISubTotalLine<ISaleQuoteLineTemplateBase>, ISubTotalLine, IDescriptionLine
	{
		[NonSerialized]
		public static int SaleQuoteSubTotalLineTemplate_TypeId = 3;

		[NonSerialized]
		private IAmount _subTotalAmount;

		protected IList<ISaleQuoteLineTemplateBase> _lines { get; set; }

		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
			// Built once here rather than on each read, so both SubTotal properties return this
			// same object.
			InitializeSubTotalAmount();
		}

		public SaleQuoteSubTotalLineTemplate() 
		{
			_Type = (int)SaleQuoteLineType.SubTotal;
			OnCreated();
		}

		public SaleQuoteSubTotalLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		protected SaleQuoteSubTotalLineTemplate(SaleQuoteSubTotalLineTemplate source) : this()
		{
			// Runs after this(), so the copy already has its type, handler and amount wrapper
			// before CopyEntity fills in the source's data.
			CopyEntity(source);
		}

		private void InitializeSubTotalAmount()
		{
			// The lambda captures this, so it reads _lines as it stands whenever Amount invokes
			// it, not as it was at construction.
			_subTotalAmount = new Amount(() => GetLinesToSubTotal().Sum(l => l.Amount.Value));
		}

		[OnDeserialized]
		void OnDeserialized(StreamingContext streamingContext)
		{
			InitializeSubTotalAmount();
		}

		public override ISAPISaleQuoteLineTemplateBase Clone()
		{
			return new SaleQuoteSubTotalLineTemplate(this);
		}

		#region ISubTotalLine Members

		IAmount ISaleQuoteSubTotalLineTemplate.SubTotal
		{
			get
			{
				return _subTotalAmount;
			}
		}

		IAmount ISubTotalLine.SubTotal
		{
			get
			{
				return _subTotalAmount;
			}
		}

		decimal ISubTotalLine.SubTotalForeign
		{
			get
			{
				// Summed from the lines on each read; a missing foreign amount counts as zero.
				return GetLinesToSubTotal().Sum(l => l.AmountForeign.GetValueOrDefault(decimal.Zero));
			}
		}
		#endregion

		/// <summary>
		/// Uses the same backward walk as the quote's subtotal line. For [A, S1, B, this], only B
		/// counts, and only if it is a financial template line.
		/// </summary>
		private IEnumerable<ISaleQuoteFinancialLineTemplate> GetLinesToSubTotal()
		{
			return _lines
				.TakeWhile(l => l != this)
				.Reverse()
				.TakeWhile(l => !typeof(ISaleQuoteSubTotalLineTemplate).IsAssignableFrom(l.GetType()))
				.OfType<ISaleQuoteFinancialLineTemplate>();
		}

		/// <summary>
		/// Keeps the caller's list itself; if this line is not in it, the walk starts from the end
		/// of the list instead.
		/// </summary>
		public void SetLines(IList<ISaleQuoteLineTemplateBase> collection)
		{
			_lines = collection;
		}
	}
}
