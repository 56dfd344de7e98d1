/*
 * Represents a freight line on a purchase quote: a PurchaseQuoteFinancialLine whose type code is
 * 6. Each constructor chains to the default one, which runs base setup, sets the type, and hooks
 * the property-changed handler. CreateFromDynamic builds an empty instance and lets the financial
 * line's static helper fill it from the dynamic source.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ServiceModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class PurchaseQuoteFreightLine
		: PurchaseQuoteFinancialLine, ISAPIPurchaseQuoteFreightLine, IPurchaseQuoteFreightLine
	{
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		// Default constructor.
		public PurchaseQuoteFreightLine() :
			base()
		{
			// Overwrites the type set by the base constructor, because base setup runs first.
			_Type = 6;
			OnCreated();
		}

		public PurchaseQuoteFreightLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		protected PurchaseQuoteFreightLine(PurchaseQuoteFreightLine source) : this()
		{
			// Copies the source's state after the default constructor has fixed the type at 6.
			Copy(source);
		}

		public override ISAPIPurchaseQuoteLineBase Clone()
		{
			return new PurchaseQuoteFreightLine(this);
		}

		[NonSerialized]
		public static int PurchaseQuoteFreightLine_TypeId = 6;

		/// <summary>
		/// Hides the base factory with new; population is delegated to the base helper so that the
		/// returned object is a freight line.
		/// </summary>
		public new static PurchaseQuoteFreightLine CreateFromDynamic(dynamic dynamicQuoteLine)
		{
			var dynamicLine = new PurchaseQuoteFreightLine();
			PurchaseQuoteFinancialLine.CreateFromDynamic(dynamicLine, dynamicQuoteLine);
			return dynamicLine;
		}
	}
}
