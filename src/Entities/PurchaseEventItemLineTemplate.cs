/*
 * Holds one item line of a purchase-event template: unit count, unit of measure, unit amount in
 * base and foreign currency, a percent discount, and optional item and location references, mapped
 * to columns through EF Core attributes. Each setter does nothing when the value is unchanged.
 * Otherwise it checks decimal precision, raises change notifications and forces change detection.
 * The navigation getters run the injected lazy loader before returning the field. Explicit
 * interface members give non-nullable views that throw when unset, plus a MutableAmount wrapper
 * over UnitAmount that is rebuilt after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  [Serializable()]
  public class PurchaseEventItemLineTemplate : PurchaseEventFinancialLineTemplate, ISAPIPurchaseEventItemLineTemplate, IPurchaseEventItemLineTemplate, IItemLine
  {
    #region Private Fields
    private decimal? _UnitCount;
    private string _UnitOfMeasure;
    private decimal? _UnitAmount;
    private decimal? _UnitAmountForeign;
    private decimal _PercentDiscount;
    private int? _ItemId;
    private int? _LocationId;
    /// <summary>
    /// The navigation references and the amount wrapper are left out of binary serialization, so a
    /// deserialized line has no loaded Location or Item until the getters load them.
    /// </summary>
    [NonSerialized()] private Location _Location;
    [NonSerialized()] private Item _Item;
    [NonSerialized()]
    private IMutableAmount _unitAmount;
    #endregion
    #region Constructors
    public PurchaseEventItemLineTemplate()
    {
      this._Location = null; //always break references. - TKT 5958
      this._Item = null; //always break references. - TKT 5958
      // Matches PurchaseEventItemLineTemplate_TypeId, marking the row as an item line.
      this._Type = 13;
      // OnCreated sets UnitAmount to zero through the public setter; because _UnitAmount starts
      // null, the change is seen and notifications fire.
      OnCreated();
    }
    /// <summary>
    /// Chains to the parameterless constructor so the type code and zero UnitAmount are set before
    /// the loaders are stored; the Location and Item getters use these loaders.
    /// </summary>
    public PurchaseEventItemLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
    { 
      this._LazyLoader = lazyLoader;
      this._LoadInvoker = loadInvoker;
    }
    #endregion
    #region Public Properties

    [Mapped]
    [Column("UnitCount")]
    public decimal? UnitCount
    {
      get { return _UnitCount;}
      set
      {
        // Nullable comparison: null to null or an equal value is a no-op, so no notification or
        // change detection happens.
        if (_UnitCount != value)
        {
          if (value.HasValue)
          {
            // The converted result is discarded and the field keeps the exact value; the call only
            // checks it. With precision 19 and scale 6, at most 13 digits fit before the point, so
            // 10,000,000,000,000 (14 digits) fails. Any exception becomes PrecisionTooHigh.
            try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6); }
            catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.PrecisionTooHigh, e); }
          }
          SendPropertyChanging();
          _UnitCount = value;
          SendPropertyChanged("UnitCount");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [Mapped]
    [StringLength(5)]
    [Column("UnitOfMeasure")]
    public string UnitOfMeasure
    {
      get { return _UnitOfMeasure;}
      set
      {
        if (_UnitOfMeasure != value)
        {
          SendPropertyChanging();
          _UnitOfMeasure = value;
          SendPropertyChanged("UnitOfMeasure");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [Mapped]
    [Column("UnitAmount")]
    public decimal? UnitAmount
    {
      get { return _UnitAmount;}
      set
      {
        if (_UnitAmount != value)
        {
          if (value.HasValue)
          {
            try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6); }
            catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.PrecisionTooHigh, e); }
          }
          SendPropertyChanging();
          _UnitAmount = value;
          SendPropertyChanged("UnitAmount");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    [Column("UnitAmountForeign")]
    public decimal? UnitAmountForeign
    {
      get { return _UnitAmountForeign; }
      set
      {
        if (_UnitAmountForeign != value)
        {
          if (value.HasValue)
          {
            try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6); }
            catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.PrecisionTooHigh, e); }
          }
          SendPropertyChanging();
          _UnitAmountForeign = value;
          SendPropertyChanged("UnitAmountForeign");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    [Column("PercentDiscount")]
    public decimal PercentDiscount
    {
      get { return _PercentDiscount;}
      set
      {
        if (_PercentDiscount != value)
        {
          // PercentDiscount is not nullable, so every new value is checked, including zero.
          try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6); }
          catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.PrecisionTooHigh, e); }
          SendPropertyChanging();
          _PercentDiscount = value;
          SendPropertyChanged("PercentDiscount");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [Mapped]
    [Column("ItemId")]
    public int? ItemId
    {
      get { return _ItemId;}
      set
      {
        if (_ItemId != value)
        {
          SendPropertyChanging();
          _ItemId = value;
          SendPropertyChanged("ItemId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [Mapped]
    [Column("LocationId")]
    public int? LocationId
    {
      get { return _LocationId;}
      set
      {
        if (_LocationId != value)
        {
          SendPropertyChanging();
          _LocationId = value;
          SendPropertyChanged("LocationId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    private Location Location
    {
      get
      {
        // Loading comes before the field is read, and the invoker receives the field even when it
        // is still null.
        if (_LazyLoader != null) _LazyLoader.Load(this, "Location");
        if (_LoadInvoker != null) { _LoadInvoker.Invoke(_Location); }
        return _Location;
      }
      set
      {
        if (_Location != value)
        {
          SendPropertyChanging();
          _Location = value;
          SendPropertyChanged("Location");
          // Writes the id field directly, so the LocationId setter's change check and notification
          // do not run; only "Location" is reported.
          if(value != null) _LocationId = ((IEntityServices)value).RealId;
          else _LocationId = null;
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [Mapped]
    private Item Item
    {
      get
      {
        if (_LazyLoader != null) _LazyLoader.Load(this, "Item");
        if (_LoadInvoker != null) { _LoadInvoker.Invoke(_Item); }
        return _Item;
      }
      set
      {
        if (_Item != value)
        {
          Item _oldItem = _Item;
          SendPropertyChanging();
          // The line is removed from the old item's PurchaseEventItemLineTemplate collection
          // before it joins the new one, so it moves between the two collections.
          if (_oldItem != null)
          {
            _Item = null;
            _oldItem.PurchaseEventItemLineTemplate.Remove(this);
          }
          _Item = value;
          if (value != null)
          {
            value.PurchaseEventItemLineTemplate.Add(this);
            // RealId of the new item becomes the foreign key; assigning null clears ItemId as
            // well.
            _ItemId = ((IEntityServices)value).RealId;
          }
          else _ItemId = null;
          SendPropertyChanged("Item");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    #endregion
    #region Copy and Clone Methods
    /// <summary>
    /// this() runs first, setting the type and zero UnitAmount, before Copy(other) fills values
    /// from the source.
    /// </summary>
    protected PurchaseEventItemLineTemplate(PurchaseEventItemLineTemplate other) : this()
    {
      this.Copy(other);
    }
    /// <summary>
    /// Clone builds a new instance from the copy constructor.
    /// </summary>
    public override ISAPIPurchaseEventLineTemplateBase Clone()
    { return new PurchaseEventItemLineTemplate(this); }
    #endregion

    decimal IItemLine.UnitAmount
    {
      get
      {
        // UnitAmount is zero on a new line, so this view returns 0 unless someone set UnitAmount
        // to null.
        if (UnitAmount != null) { return (decimal)UnitAmount; }
        throw new HuxleyDataException(ExceptionCodes.AssertionFailed, "IItemLine UnitAmount should not be null");
      }
      set { UnitAmount = value; }
    }

    decimal IItemLine.UnitCount
    {
      get
      {
        // UnitCount starts null, so reading it through this view throws AssertionFailed until a
        // count is set.
        if (UnitCount != null) { return (decimal)UnitCount; }
        throw new HuxleyDataException(ExceptionCodes.AssertionFailed, "IItemLine UnitCount should not be null");
      }
      set { UnitCount = value; }
    }

    decimal IPurchaseEventItemLineTemplate.UnitCount
    {
      get
      {
        if (UnitCount != null) { return (decimal)UnitCount; }
        throw new HuxleyDataException(ExceptionCodes.AssertionFailed, "IPurchaseEventItemLineTemplate UnitCount should not be null");
      }
      set { UnitCount = value; }
    }

    IMutableAmount IPurchaseEventItemLineTemplate.UnitAmount
    {
      get
      {
        // The wrapper is created on first use because the field is excluded from serialization.
        if (_unitAmount == null)
        {
          InitializeUnitAmount();
        }
        return _unitAmount;
      }
    }

    private void InitializeUnitAmount()
    {
      // Reads use UnitAmount.Value, which throws InvalidOperationException when UnitAmount is
      // null. Writes go through the public setter, so precision checks and notifications apply.
      _unitAmount = new MutableAmount(() => UnitAmount.Value, v => UnitAmount = v);
    }

    [OnDeserialized]
    private void OnDeserialized(StreamingContext streamingContext)
    {
      // Rebuilds the wrapper after deserialization because its delegates are not serialized.
      InitializeUnitAmount();
    }
    #region Class Static Fields

    /// <summary>
    /// The same type code that the constructor writes into _Type.
    /// </summary>
    [NonSerialized]
    public static Int32 PurchaseEventItemLineTemplate_TypeId = 13;

    #endregion
    #region Created and Updated Extensibility Method Calls
    private void OnCreated()
    {
      // Runs from the parameterless constructor and so also runs before Copy in the copy
      // constructor.
      UnitAmount = decimal.Zero;
    }
    #endregion
  }
}
