using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleOrderSubTotalLineTemplate : SaleOrderLineTemplateBase, ISAPISaleOrderSubTotalLineTemplate, ISaleOrderSubTotalLineTemplate, ISubTotalLine<ISaleOrderLineTemplateBase>, ISubTotalLine, IDescriptionLine
	{
		#region static members

		/// <summary>
		/// The <see cref="SaleOrderSubTotalLineTemplate_TypeId" />.
		/// </summary>
		[NonSerialized]
		public static int SaleOrderSubTotalLineTemplate_TypeId = 3;

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SaleOrderSubTotalLineTemplate"/> class.
		/// </summary>
		public SaleOrderSubTotalLineTemplate()
		{
			_Type = 3;
			OnCreated();
		}

		public SaleOrderSubTotalLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		protected IList<ISaleOrderLineTemplateBase> _lines { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SaleOrderSubTotalLineTemplate"/> class
		/// using existing instance of this class.
		/// </summary>
		/// <param name="source">The existing instance.</param>
		protected SaleOrderSubTotalLineTemplate(SaleOrderSubTotalLineTemplate source) : this()
		{
			// The source's line list is not copied, so the clone sums nothing until SetLines is
			// called.
			CopyEntity(source);
		}

		#endregion

		#region properties
		/// <summary>
		/// The _subTotalAmount private IAmount property.
		/// </summary>
		[NonSerialized]
		private IAmount _subTotalAmount;

		#endregion

		#region methods

		/// <summary>
		/// Raises the on created event.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
			// An amount exists from creation, so the field is set even before any getter runs.
			// With no lines it reads zero.
			InitializeSubTotalAmount();
		}

		/// <summary>
		/// Initializes the subtotal amount.
		/// </summary>
		private void InitializeSubTotalAmount()
		{
			if (_lines == null)
			{
				_subTotalAmount = new Amount(() => { return decimal.Zero; });
				return;
			}

			// Set the subtotal by summing all previous lines up to the subtotal line.
			_subTotalAmount = new Amount(() => { return GetLinesToSubTotal().Sum(l => l.Amount.Value); });
		}

		/// <summary>
		/// Only the amount field is NonSerialized, so this is the only thing that needs rebuilding
		/// here.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			InitializeSubTotalAmount();
		}
		#endregion

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>A copy of the line template.</returns>
		public override ISAPISaleOrderLineTemplateBase Clone()
		{
			return new SaleOrderSubTotalLineTemplate(this);
		}

		#region ISaleOrderSubTotalLine Members

		/// <summary>
		/// The subTotal IAmount getter.
		/// </summary>
		IAmount ISaleOrderSubTotalLineTemplate.SubTotal { get { InitializeSubTotalAmount(); return _subTotalAmount; } }

		#endregion

		#region ISubTotalLine Members

		IAmount ISubTotalLine.SubTotal { get { return ((ISaleOrderSubTotalLineTemplate)this).SubTotal; } }

		/// <summary>
		/// Unlike the amount, the foreign sum is not cached, and a missing foreign value counts as
		/// zero.
		/// </summary>
		decimal ISubTotalLine.SubTotalForeign { get { return _lines != null ? GetLinesToSubTotal().Sum(l => l.AmountForeign.GetValueOrDefault(decimal.Zero)) : decimal.Zero; } }

		#endregion

		private IEnumerable<ISaleOrderFinancialLineTemplate> GetLinesToSubTotal()
		{
			// This works the same way as on order lines, but a previous subtotal is found by the
			// template subtotal interface, not the voucher one.
			return _lines
				.TakeWhile(l => l != this)//from the subtotal to the top
				.Reverse()//to the subtotal
				.TakeWhile(l => !typeof(ISaleOrderSubTotalLineTemplate).IsAssignableFrom(l.GetType()))//up until the previous subtotal...
				.OfType<ISaleOrderFinancialLineTemplate>();//now into only our financial lines...
		}

		/// <summary>
		/// Sets the lines collection. Relocated from DataLayer to BusinessLayer.
		/// Overloaded method changes the type of the 'AllLines' parameter.
		/// </summary>
		/// <param name="collection">.</param>
		public void SetLines(IList<ISaleOrderLineTemplateBase> collection)
		{
			// The list is held by reference, so the lines are read again on every access.
			_lines = collection;
		}
	}
}
