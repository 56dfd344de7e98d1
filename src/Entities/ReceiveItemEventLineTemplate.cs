using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  /// <summary>
  /// A line of a receive item template: the item received and the location it goes to. Items and
  /// locations ask for these lines before they may be deleted.
  /// </summary>
  [Serializable()]
  public class ReceiveItemEventLineTemplate : BusinessEventLineTemplate
  {
    #region Private Fields
    private int? _ItemId;
    private int? _LocationId;
    [NonSerialized()] private Item _Item;
    #endregion
    #region Constructors
    public ReceiveItemEventLineTemplate()
    {
      this._Item = null;
      this._Type = ReceiveItemEventLineTemplate_TypeId;
    }

    public ReceiveItemEventLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
    {
      this._LazyLoader = lazyLoader;
      this._LoadInvoker = loadInvoker;
    }
    #endregion
    #region Public Properties
    [Mapped]
    [Column("ItemId")]
    public int? ItemId
    {
      get { return _ItemId; }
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
      get { return _LocationId; }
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
          // Both sides of the relationship are kept in step: the line leaves the old item's
          // collection and joins the new one's, and the key follows the navigation.
          Item _oldItem = _Item;
          SendPropertyChanging();
          if (_oldItem != null)
          {
            _Item = null;
            _oldItem.ReceiveItemEventLineTemplate.Remove(this);
          }
          _Item = value;
          if (value != null)
          {
            value.ReceiveItemEventLineTemplate.Add(this);
            _ItemId = ((IEntityServices)value).RealId;
          }
          else _ItemId = null;
          SendPropertyChanged("Item");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    #endregion
    #region Class Static Fields
    /// <summary>
    /// The discriminator of this line kind; one of BusinessEventLineTemplate_TypeIds that no
    /// other line template takes.
    /// </summary>
    [NonSerialized]
    public static Int32 ReceiveItemEventLineTemplate_TypeId = 23;
    #endregion
  }
}
