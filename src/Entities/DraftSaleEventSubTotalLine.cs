/*
 * A subtotal line in a sale event that sums the financial lines placed after the previous subtotal
 * and before itself. SetLines supplies the ordered list of the event's lines, and until it is
 * called both totals are zero. SubTotal wraps the home-currency sum in an Amount, while
 * SubTotalForeign works out the foreign sum directly.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  [Serializable]
  public class DraftSaleEventSubTotalLine : DraftSaleEventLineBase, ISAPIDraftSaleEventSubTotalLine, ISubTotalLine<IDraftSaleEventLineBase>
  {
    [NonSerialized]
    public static int DraftSaleEventSubTotalLine_TypeId = 21;

    [NonSerialized]
    private IAmount _subTotalAmount;

    protected IList<IDraftSaleEventLineBase> _eventLines { get; set; }

    public void SetLines(IList<IDraftSaleEventLineBase> collection)
    {
      this._eventLines = collection;
    }

    #region Constructors

    protected DraftSaleEventSubTotalLine(DraftSaleEventSubTotalLine other)
            : this()
    {
      this.Copy(other);
    }

    #endregion

    public override global::VALNEVIK.Huxley.Services.API.Entities.ISAPIDraftSaleEventLineBase Clone()
    {
      return new DraftSaleEventSubTotalLine(this);
    }

    public IAmount SubTotal
    {
      get
      {
        // A new Amount is built on every read, wrapping a delegate over the current line list.
        InitializeSubTotalAmount();
        return this._subTotalAmount;
      }
    }

    public decimal SubTotalForeign
    {
      get { return GetSubTotalAmountForeign(); }
    }

    private void InitializeSubTotalAmount()
    {
      if (this._eventLines == null)
        this._subTotalAmount = new Amount(() => decimal.Zero);
      else
        this._subTotalAmount = new Amount(() => GetLinesToSubTotal().Sum(l => ((IDraftEntityLine)l).Amount.Value));
    }

    private decimal GetSubTotalAmountForeign()
    {
      if (this._eventLines != null)
        return GetLinesToSubTotal().Sum(l => ((IDraftEntityLine)l).AmountForeign.GetValueOrDefault(decimal.Zero));

      return decimal.Zero;
    }

    [OnDeserialized]
    private void OnDeserialized(StreamingContext streamingContext)
    {
      InitializeSubTotalAmount();
    }

    private IEnumerable<IDraftSaleEventFinancialLine> GetLinesToSubTotal()
    {
      // Lines are matched to this one by reference. Example: for F1, S1, F2, H, F3, this, F4, the
      // lines before this, reversed, are F3, H, F2, S1, F1. Stopping at subtotal S1 leaves F3, H,
      // F2, and the financial filter keeps F3 and F2. If this line is not in the list, every line
      // is scanned back to the last subtotal.
      return this._eventLines
                 .TakeWhile(l => l != this)
                 .Reverse()
                 .TakeWhile(l => !typeof(IDraftSaleEventSubTotalLine).IsAssignableFrom(l.GetType()))
                .OfType<IDraftSaleEventFinancialLine>();
    }

    internal static DraftSaleEventSubTotalLine CreateFromDynamic(dynamic draftEntityLine)
    {
      DraftSaleEventSubTotalLine newSaleEventSubTotalLine = new DraftSaleEventSubTotalLine();
      DraftSaleEventLineBase.CreateFromDynamic(newSaleEventSubTotalLine, draftEntityLine);
      return newSaleEventSubTotalLine;
    }

    private void OnCreated()
    {
    }

    public DraftSaleEventSubTotalLine()
    {
      _Type = 21;
      OnCreated();
    }

		
    public DraftSaleEventSubTotalLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
      : this()
    {
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
    }

  }
}
