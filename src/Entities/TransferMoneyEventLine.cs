/*
 * Represents one line of a money-transfer business event and keeps its link to the parent event
 * consistent with the parent id column. The id and navigation setters raise changing and changed
 * notifications and force change detection. The navigation setter also moves the line from the old
 * parent's line collection to the new one. Instances come from the constructors, from Clone
 * through the protected copy constructor, or from CreateFromDynamic, which fills the base fields
 * and the parent id from a dynamic record.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations.Schema;
  using Microsoft.EntityFrameworkCore.Infrastructure;
  using VALNEVIK.Huxley.Utilities.Context;
  

  [Serializable()]
  public class TransferMoneyEventLine : BusinessEventLine
  {
    [NonSerialized()]
    public static int TransferMoneyEventLine_TypeId = (int)BusinessEvents.TransferMoneyLine; //76
    #region Fields
    private Nullable<int> _ParentBusinessEventId;
    private TransferMoneyEvent _BusinessEvent;
    #endregion
    #region Constructors

    #region Partial Methods

    /// <summary>
    /// Called from the standard constructor, so every instance routes its own PropertyChanged
    /// events to OnPropertyChangedEvent, including those built by the loader and copy constructors,
    /// which both chain to it.
    /// </summary>
    private void OnCreated()
    {
      PropertyChanged += OnPropertyChangedEvent;
    }

    #endregion
    ///<summary>
    /// Standard constructor
    ///</summary>
    public TransferMoneyEventLine() : base()
    {
      this._BusinessEvent = null;
      this._Type = (int)BusinessEvents.TransferMoneyLine;
      
      OnCreated();
    }

    public TransferMoneyEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
    {
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }

    #endregion

    #region Public Properties

    [Mapped()]
    [Column("ParentBusinessEventId")]
    public Nullable<int> ParentBusinessEventId
    {
      get
      {
        return this._ParentBusinessEventId;
      }
      set
      {
        if (this._ParentBusinessEventId != value)
        {
          SendPropertyChanging();
        this._ParentBusinessEventId = value;
          SendPropertyChanged("ParentBusinessEventId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped()]
    public TransferMoneyEvent BusinessEvent
    {
      get
      {
        if (_LazyLoader != null)
            _LazyLoader.Load(this, "BusinessEvent");
        if (_LoadInvoker != null)
          _LoadInvoker.Invoke(this._BusinessEvent);
        return this._BusinessEvent;
      }
      set
      {
        var previousValue = this._BusinessEvent;
        if (!ReferenceEquals(previousValue, value))
        {
          SendPropertyChanging();
          if (previousValue != null)
          {
            // The field is cleared before the line leaves the old parent's collection, so if that
            // removal sets this property back to null, the reference check sees no change and the
            // setter returns.
            this._BusinessEvent = null;
            previousValue.BusinessEventLine.Remove(this);
          }
          this._BusinessEvent = value;
          if (value != null)
          {
            value.BusinessEventLine.Add(this);
            // The id follows the new parent's RealId, so the column and the navigation name the
            // same parent.
            this._ParentBusinessEventId = ((IEntityServices)value).RealId;
          }
          else
          {
            this._ParentBusinessEventId = null;
          }
          SendPropertyChanged("BusinessEvent");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
        
        
        #endregion

    #region Public Methods

    #region Copy Constructor
      protected TransferMoneyEventLine(TransferMoneyEventLine source)
        : this()
      {
        this.Copy(source);
      }
    #endregion

    #region Copy Method
      /// <summary>
      /// Copies only base fields; the parent id and parent reference keep the null values the
      /// constructor gave them.
      /// </summary>
      protected void Copy(TransferMoneyEventLine other)
      {
        base.Copy(other);
      }
    #endregion
    #region Clone Method

    public TransferMoneyEventLine Clone()
    {
      return new TransferMoneyEventLine(this);
    }

    #endregion

    /// <summary>
    /// Sets the parent reference alone, with no notifications, no collection update and no change
    /// to the parent id.
    /// </summary>
    public void UpdateParent(TransferMoneyEvent evt)
    {
      TransferMoneyEvent nt = evt;
      _BusinessEvent = nt;
    }

    public static TransferMoneyEventLine CreateFromDynamic(dynamic eventLineDynamic, TaxTransaction taxTransaction)
    {
      var entity = new TransferMoneyEventLine();
      BusinessEventLine.CreateFromDynamic(entity, eventLineDynamic, taxTransaction);
      // Assigned to the field directly, so the new entity raises no change notification for it.
      entity._ParentBusinessEventId = eventLineDynamic.ParentBusinessEventId;

      return entity;
    }

    #endregion

  }
}
