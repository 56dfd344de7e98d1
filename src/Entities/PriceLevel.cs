/*
 * Maps one row of the PriceLevel table to an entity with a key, a row-version stamp, a level
 * index, a name and a system flag. Every mapped setter does nothing when the value is unchanged.
 * Otherwise it raises PropertyChanging, stores the value, raises PropertyChanged with the property
 * name, and then asks the injected change detector to rescan. The lazy loader, load invoker and
 * change detector come from the constructor or from SetServices, and ClearServices drops them.
 * Clone copies the entity through the protected copy constructor.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
[Serializable()]
[Table("PriceLevel")]
public class PriceLevel : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIPriceLevel
{

	private int _RecordID;
    private byte[] _ChangeCtr;
    private int _LevelIndex;
    private string _Name;
    private bool _IsSystem;


    /// <summary>
    /// The three service fields are excluded from serialization. They stay null until a constructor
    /// or SetServices fills them, and each call that uses them is null-conditional, so they are
    /// optional.
    /// </summary>
    [NonSerialized]
    protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
    [NonSerialized]
    protected ILoadInvoker _LoadInvoker;
    [NonSerialized]
    protected IForceDetectChanges _ForceDetectChanges;

    public PriceLevel()
    {
        
    }

    /// <summary>
    /// Only the lazy loader and load invoker are set here, so _ForceDetectChanges stays null and
    /// setters skip change detection until SetServices supplies it.
    /// </summary>
    public PriceLevel(
        Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
        ILoadInvoker loadInvoker) : this()
    {
        _LazyLoader = lazyLoader;
        _LoadInvoker = loadInvoker;
    }

    [MappedAttribute()]
    [Key, Column("RecordID")]
    public int RecordID
    {
        get { return _RecordID; }
        set
        {
            // Each setter uses the same shape: if the value is unchanged, no events fire and no
            // change detection runs, so assigning the current value is a no-op.
            if (_RecordID != value)
            {
                SendPropertyChanging();
                _RecordID = value;
                SendPropertyChanged("RecordID");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [MappedAttribute()]
    [Column("ChangeCtr"), Timestamp]
    public byte[] ChangeCtr
    {
        get { return _ChangeCtr; }
        set
        {
            // For byte[], != compares references, not contents, so assigning a new array with
            // identical bytes still counts as a change and raises both events.
            if (_ChangeCtr != value)
            {
                SendPropertyChanging();
                _ChangeCtr = value;
                SendPropertyChanged("ChangeCtr");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [MappedAttribute()]
    [Column("LevelIndex")]
    public int LevelIndex
    {
        get { return _LevelIndex; }
        set
        {
            if (_LevelIndex != value)
            {
                SendPropertyChanging();
                _LevelIndex = value;
                SendPropertyChanged("LevelIndex");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [MappedAttribute()]
    [StringLength(256)]
    [Column("Name")]
    public string Name
    {
        get { return _Name; }
        set
        {
            if (_Name != value)
            {
                SendPropertyChanging();
                _Name = value;
                SendPropertyChanged("Name");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [MappedAttribute()]
    [Column("IsSystem")]
    public bool IsSystem
    {
        get { return _IsSystem; }
        set
        {
            if (_IsSystem != value)
            {
                SendPropertyChanging();
                _IsSystem = value;
                SendPropertyChanged("IsSystem");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    int IEntityServices.RealId => _RecordID;

    [field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Always passes the shared empty-name args, so PropertyChanging listeners cannot tell which
    /// property is about to change.
    /// </summary>
    protected virtual void SendPropertyChanging()
    {
        if (PropertyChanging != null)
            PropertyChanging(this, emptyChangingEventArgs);
    }

    protected virtual void SendPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    void IEntityServices.SetServices(
        Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader,
        Func<ILoadInvoker> loadInvoker,
        Func<IForceDetectChanges> forceDetectChanges)
    {
        // Fills only the slots that are still null, so services given to the constructor are kept,
        // and a factory is invoked only for a missing service.
        if (_LazyLoader == null)
            _LazyLoader = lazyLoader();
        if (_LoadInvoker == null)
            _LoadInvoker = loadInvoker();
        if (_ForceDetectChanges == null)
            _ForceDetectChanges = forceDetectChanges();
    }

    void IEntityServices.ClearServices()
    {
        _LazyLoader = null;
        _LoadInvoker = null;
        _ForceDetectChanges = null;
    }

    void IEntityServices.ForceDetectChanges()
    {
        // Does nothing when no detector has been injected, for example after ClearServices or on
        // an entity built with the parameterless constructor.
        _ForceDetectChanges?.ForceDetectChanges();
    }

    void IEntityServices.ResetEntityId()
    {
        // Writes the field directly, so no change events fire and no change detection runs, unlike
        // assigning RecordID.
        _RecordID = 0;
    }
    
    public override int Id => RecordID;

	/// <summary>
	/// Delegates the field copy to CopyEntity. The services stay null on the copy because this()
	/// sets none.
	/// </summary>
	protected PriceLevel(PriceLevel source) : this()
	{
	   CopyEntity(source);
	}
	
	public ISAPIPriceLevel Clone()
	{
        return new PriceLevel(this);
	}
	
    /// <summary>
    /// A read-only alias that returns LevelIndex unchanged.
    /// </summary>
    public int Index
    {        
        get { return LevelIndex; }
    }

    /// <summary>
    /// A single static instance is reused for every changing notification, which avoids allocating
    /// one per setter call.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
}
}
