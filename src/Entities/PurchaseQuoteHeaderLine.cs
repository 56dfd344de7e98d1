/*
 * Represents a header line on a purchase quote with type code 2. It derives straight from
 * PurchaseQuoteLineBase, so it carries none of the financial fields. Constructors chain through
 * the default one, which sets the type and hooks the property-changed handler. CreateFromDynamic
 * makes an empty instance and lets the base line's static helper fill it.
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
	public class PurchaseQuoteHeaderLine
		: PurchaseQuoteLineBase, ISAPIPurchaseQuoteHeaderLine, IPurchaseQuoteHeaderLine
	{
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		// Default constructor.
		public PurchaseQuoteHeaderLine() :
			base()
		{
			// The base constructor has already run, so this assignment fixes the final type code.
			_Type = 2;
			OnCreated();
		}

        public PurchaseQuoteHeaderLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

		protected PurchaseQuoteHeaderLine(PurchaseQuoteHeaderLine source) : this()
		{
			// Chained default constructor sets type 2 before CopyEntity copies the source.
			CopyEntity(source);
		}

		public override ISAPIPurchaseQuoteLineBase Clone()
		{
			return new PurchaseQuoteHeaderLine(this);
		}

		/// <summary>
		/// Hides the base factory with new so that callers get a header line; the base helper only
		/// fills the instance.
		/// </summary>
		public new static PurchaseQuoteHeaderLine CreateFromDynamic(dynamic dynamicQuoteLine)
		{
			var dynamicLine = new PurchaseQuoteHeaderLine();
			PurchaseQuoteLineBase.CreateFromDynamic(dynamicLine, dynamicQuoteLine);
			return dynamicLine;
		}

		[NonSerialized]
		public static int PurchaseQuoteHeaderLine_TypeId = 2;
	}
}
