/*
 * A sale-event line that carries a money amount and hands it out through a mutable wrapper whose
 * delegates read and write the inherited Amount property. Before giving out either amount through
 * IAmountsLine, the line fills a missing Parent from its DraftEntity. The default constructor
 * marks the line as type 85 and starts the amount at zero. Copying, persistence and loading
 * otherwise defer to DraftSaleEventLineBase.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  [Serializable]
  public class DraftSaleEventFinancialLine : DraftSaleEventLineBase, ISAPIDraftSaleEventFinancialLine, IDraftSaleEventFinancialLine, IFinanceLine
  {
    /// <summary>
    /// Type ids treated as financial sale-event lines; 85 is the one this class's constructor
    /// assigns.
    /// </summary>
    [NonSerialized]
    public static IEnumerable<int> DraftSaleEventFinancialLine_TypeIds =
             new List<int>() 
                              {
                                  17,
                                  19,
                                  22,
                                  85,
                              };

    #region Constructors

    /// <summary>
    /// The default constructor runs first, so the type and the zero amount are set before Copy
    /// overwrites fields from the source.
    /// </summary>
    protected DraftSaleEventFinancialLine(DraftSaleEventFinancialLine source)
            : this()
    {
      this.Copy(source);
    }

    #endregion


    private IMutableAmount _amount;

    IMutableAmount IAmountsLine.Amount
    {
      get
      {
        // A line without a Parent takes it from DraftEntity. The cast yields null when DraftEntity
        // is null and throws when DraftEntity is another kind of draft entity.
        if (this.Parent == null)
        {
          this.Parent = (DraftSaleEvent)DraftEntity;
        }

        // A fresh wrapper is built on every read; it holds no value of its own, only delegates
        // over Amount.
        InitializeAmount();

        return _amount;
      }
    }

    decimal? IAmountsLine.AmountForeign
    {
      get
      {
        if (this.Parent == null)
        {
          this.Parent = (DraftSaleEvent)DraftEntity;
        }

        return AmountForeign;
      }

      set { AmountForeign = value; }
    }

    int? IFinanceLine.AccountId
    {
      // Both accessors go through the IDraftVoucherFinancialLine implementation, so the account is
      // read and written in one place.
      get { return ((global::VALNEVIK.Huxley.API.Entities.Lines.IDraftVoucherFinancialLine)(this)).AccountId; }
      set { ((global::VALNEVIK.Huxley.API.Entities.Lines.IDraftVoucherFinancialLine)(this)).AccountId = value; }
    }

    protected void Copy(DraftSaleEventFinancialLine other)
    {
      this.Parent = other.Parent;
      base.CopyEntity(other);
    }

    private void InitializeAmount()
    {
      // Setting the wrapper to 40 stores 40 in Amount, and reading returns Amount.Value, so reads
      // need Amount to be non-null.
      _amount = new MutableAmount(() => { return this.Amount.Value; }, _v => { this.Amount = _v; });
    }

    #region Overrides of DraftEntityLine

    [System.Runtime.Serialization.OnDeserialized]
    private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
    {
      InitializeAmount();
    }


    public override void PrepareForInsert()
    {
     
      base.PrepareForInsert();
    }

    public override void PrepareForUpdate()
    {
      base.PrepareForUpdate();
    }

    public override IChangeList<IPersistable> GetChangeListForUpdate()
    {
      return base.GetChangeListForUpdate();
    }

    public override IChangeList<IPersistable> GetChangeListForDelete()
    {
      return base.GetChangeListForDelete();
    }

    public override IEnumerable<IPersistable> GetListForAttach()
    {
      return base.GetListForAttach();
    }

    protected virtual void ResetParent(DraftEntity newParent)
    {
      _amount = null;
    }

    #endregion

    private void OnCreated()
    {
      this.Amount = default(System.Decimal);
    }

    public DraftSaleEventFinancialLine()
    {
      // Replaces the 9 set by the base constructor, then starts the amount at zero.
      _Type = 85;
      OnCreated();
    }

		
    public DraftSaleEventFinancialLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
    }

  }
}
