/*
 * Common base for draft sale-event lines, which hold two links to the owning event. Parent is the
 * object used through ILine, and the mapped DraftEntity navigation comes with its
 * ParentDraftEntityId key. The DraftEntity setter keeps the key in step with the entity's RealId
 * and raises change notifications. UpdateParent sets the entity field directly and does neither.
 * Subclass constructors replace the type id 9 set here, and subclasses can react to a new Parent
 * through ResetParent.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  [System.Serializable]
  public class DraftSaleEventLineBase  : DraftEntityLine, ILine<DraftSaleEvent>, ICloneable<ILine>, ICloneable<DraftSaleEventLineBase>, ISAPIDraftSaleEventLineBase, IDescriptionLine, IOrderedLine
  {

    private DraftSaleEvent _parent;
    /// <summary>
    /// Every sale-event line type id, including the base value 9 and the ids assigned by the
    /// header, subtotal and financial line classes.
    /// </summary>
    [System.NonSerialized]
    public static IEnumerable<int> DraftSaleEventLineBase_TypeIds =
               new List<int>() 
                              {
                                  9,
                                  17,
                                  19,
                                  20,
                                  21,
                                  22,
                                  85,
                              } ;

    private System.Nullable<int> _ParentDraftEntityId;
    

    private DraftEntity _DraftEntity;



    #region Constructors

    protected DraftSaleEventLineBase(DraftSaleEventLineBase source) : this()
    {
      this.CopyEntity(source);
    }

    public DraftSaleEventLineBase()
    {
      _DraftEntity = null;
      _Type = 9;
    }

    public DraftSaleEventLineBase(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
      this._LazyLoader = lazyLoader;
      this._LoadInvoker = loadInvoker;
    }

    DraftSaleEventLineBase ICloneable<DraftSaleEventLineBase>.Clone()
    {
      return new DraftSaleEventLineBase(this);
    }

    ILine ICloneable<ILine>.Clone()
    {
       return (ILine)this.Clone();
    }

    public virtual global::VALNEVIK.Huxley.Services.API.Entities.ISAPIDraftSaleEventLineBase Clone()
    {
      throw new NotImplementedException();
    }

    #endregion

    #region ILine<DraftSaleEvent> Members

    ILineCollection ILine.Parent
    {
      get { return Parent; }
      set { Parent = (DraftSaleEvent)value; }
    }

    public DraftSaleEvent Parent
    {
      get { return this._parent; }
      set
      {
        this._parent = value;
        // Every assignment calls the ResetParent hook, even when the same event is assigned again,
        // so subclasses can drop state tied to the old parent.
        ResetParent(this._parent);
      }
    }

    public void UpdateParent(DraftSaleEvent draftSaleEvent)
    {
        // Writes the backing field only: no change notification is raised and ParentDraftEntityId
        // keeps its old value.
        this._DraftEntity = draftSaleEvent;
    }

    protected virtual void ResetParent(DraftSaleEvent newParent)
    {
    }

    #endregion

    protected void Copy(DraftSaleEventLineBase other)
    {
      base.Copy(other);
    }

    

    protected static void CreateFromDynamic(DraftSaleEventLineBase newSaleEventLineBase, dynamic draftSaleEventLine)
    {
      // The key goes straight into the field, skipping the property's change tracking, before
      // DraftEntityLine copies the remaining fields.
      newSaleEventLineBase._ParentDraftEntityId = draftSaleEventLine.ParentDraftEntityId;
      DraftEntityLine.CreateFromDynamic(newSaleEventLineBase, draftSaleEventLine);
    }

    public virtual void Reverse()
    {
        // Negates both amounts and leaves nulls alone: 120 becomes -120 and a null foreign amount
        // stays null.
        this.Amount = this.Amount == null ? this.Amount : -this.Amount;
        this.AmountForeign = this.AmountForeign == null ? this.AmountForeign : -this.AmountForeign;
    }

    [Mapped]
    [System.ComponentModel.DataAnnotations.Schema.Column("ParentDraftEntityId")]
    public System.Nullable<int> ParentDraftEntityId
    {
      get { return this._ParentDraftEntityId; }
      set
      {
        // Notifications and change detection run only when the value actually changes.
        if (this._ParentDraftEntityId != value)
        {
          SendPropertyChanging();
          this._ParentDraftEntityId = value;
          SendPropertyChanged("ParentDraftEntityId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    public DraftEntity DraftEntity
    {
      get
      {
        // Loads the navigation on access when a lazy loader was supplied, then passes the loaded
        // entity to the load invoker.
        this._LazyLoader?.Load(this, "DraftEntity");
        this._LoadInvoker?.Invoke(this._DraftEntity);
        return this._DraftEntity;
      }
      set
      {
        if (!ReferenceEquals(this._DraftEntity, value))
        {
          SendPropertyChanging();
          this._DraftEntity = value;
          SendPropertyChanged("DraftEntity");
          if (value != null)
          {
            // The key follows the entity's RealId, so assigning an entity whose RealId is 7 sets
            // the key to 7, and assigning null clears it. Neither case raises the key's own change
            // notification.
            this._ParentDraftEntityId = ((IEntityServices)value).RealId;
          }
          else
          {
            this._ParentDraftEntityId = null;
          }
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
  }
}
