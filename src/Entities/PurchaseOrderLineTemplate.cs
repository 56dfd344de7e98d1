#region ReSharper / StyleCop Suppressions
// 'Legacy member' warning is suppressed for this file due to legacy code being used for backwards compatibility.
#pragma warning disable 618
#endregion

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  #region Entity
  [Serializable]
  public class PurchaseOrderLineTemplate : PurchaseOrderFinancialLineTemplate, ISAPIPurchaseOrderLineTemplate
  {
    #region Fields
    private decimal? _UnitCount;
    private string _UnitOfMeasure;
    private int? _ActivityId;
    /// <summary>
    /// The navigation is not serialized, so after deserialization only ActivityId remains.
    /// </summary>
    [NonSerialized]
    private Activity _Activity;
    #endregion
    #region Constructors
    private void OnCreated()
    {
      this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);

    }
    public PurchaseOrderLineTemplate()
    {
      this._Activity = null;
      // Overwrites the discriminator set by the base constructors with 5, the value in
      // PurchaseOrderLineTemplate_TypeId; the Type setter cannot do this later.
      _Type = 5; OnCreated();
    }
    
    /// <summary>
    /// The services given here are assigned after the whole parameterless constructor chain has
    /// run.
    /// </summary>
    public PurchaseOrderLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }
    #endregion
    #region Properties
    [Column("UnitCount")]
    [MappedAttribute()]
    public decimal? UnitCount
    {
      get
      {
        return this._UnitCount;
      }
      set
      {
        if (this._UnitCount != value)
        {
          // A null value skips the range check and is stored as is.
          if (value.HasValue)
          {
            try
            {
              // Checks that the value fits decimal(19,6), which leaves 13 digits before the point.
              // The converted result is discarded, so the stored value keeps its original digits.
              // For example, 12345678901234m has 14 integer digits, so the conversion throws and
              // the error is rethrown as a HuxleyDataException.
              SqlDecimal.ConvertToPrecScale(
                new SqlDecimal(value.Value), 19, 6);
            }
            catch (Exception e)
            {
              throw new HuxleyDataException(ExceptionCodes.DataErr_FieldOutOfRange, e);
            }
          }

          this.SendPropertyChanging();
          this._UnitCount = value;
          SendPropertyChanged("UnitCount");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [StringLength(5)]
    [Column("UnitOfMeasure")]
    [MappedAttribute()]
    public string UnitOfMeasure
    {
      get
      {
        return this._UnitOfMeasure;
      }
      set
      {
        if (this._UnitOfMeasure != value)
        {
          this.SendPropertyChanging();
          this._UnitOfMeasure = value;
          SendPropertyChanged("UnitOfMeasure");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [Column("ActivityId")]
    [MappedAttribute()]
    public int? ActivityId
    {
      get
      {
        return this._ActivityId;
      }
      set
      {
        if (this._ActivityId != value)
        {
          this.SendPropertyChanging();
          this._ActivityId = value;
          SendPropertyChanged("ActivityId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    /// <summary>
    /// Private navigation, reachable only inside this class. As in the base class, the getter lets
    /// the lazy loader and the load invoker run first.
    /// </summary>
    [MappedAttribute()]
    private Activity Activity
    {
      get
      {
        _LazyLoader?.Load(this, "Activity");
        _LoadInvoker?.Invoke(_Activity);
        return this._Activity;
      }
      set
      {
        // The id is set after PropertyChanged for Activity is raised, so handlers of that event
        // still read the old ActivityId. It is written to the field, so ActivityId raises no
        // events of its own. An activity whose RealId is 7 gives ActivityId 7, and null gives
        // null.
        if (this._Activity != value)
        {
          this.SendPropertyChanging();
          this._Activity = value;
          SendPropertyChanged("Activity");
          if (value != null)
          {
            this._ActivityId = ((IEntityServices)value).RealId;
          }
          else
          {
            this._ActivityId = null;
          }
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    #endregion
    #region Overloaded Constructors
    /// <summary>
    /// this() runs first, so the copy has Type 5 and its own event subscription before CopyEntity
    /// copies from source.
    /// </summary>
    protected PurchaseOrderLineTemplate(PurchaseOrderLineTemplate source)
      : this()
    {
      CopyEntity(source);
    }
    public override ISAPIPurchaseOrderLineTemplateBase Clone()
    {
      return new PurchaseOrderLineTemplate(this);
    }
    #endregion

    [NonSerialized]
    public static Int32 PurchaseOrderLineTemplate_TypeId = 5;

  }
  #endregion
}
