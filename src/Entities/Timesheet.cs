/*
 * Maps one row of the Timesheet table. Every mapped setter follows the same sequence: skip when
 * the value is unchanged, raise PropertyChanging, store the field, raise PropertyChanged with the
 * property name, then ask the change-detection service to rescan. The two private Card navigations
 * load on read through the injected services and, when assigned, copy the target's RealId into the
 * matching nullable id field. While the services are null, reads return the cached fields and
 * writes trigger no change detection.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// This object is here for mapping-
	/// </summary>
	/// <tags>Hidden</tags>
	[Table("Timesheet")]
	[Serializable]
	public class Timesheet: VALNEVIK.Huxley.Utilities.Context.IBusinessEntity
{
/// <summary>
/// One shared instance with an empty property name serves every PropertyChanging notification, so
/// handlers of that event cannot tell which property is about to change.
/// </summary>
private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
[field: NonSerialized]
public event PropertyChangingEventHandler PropertyChanging;
[field: NonSerialized]
public event PropertyChangedEventHandler PropertyChanged;
private int _RecordID;
private byte[] _ChangeCtr;
private Nullable<int> _EmpCardRecordId;
private Nullable<int> _CustCardRecordId;
[NonSerialized]
private Card _Card;
[NonSerialized]
private Card _EmpCardRecord;

		[NonSerialized]
protected ILazyLoader _LazyLoader;
[NonSerialized]
protected ILoadInvoker _LoadInvoker;
[NonSerialized]
protected IForceDetectChanges _ForceDetectChanges;
public Timesheet()
{
			_Card = default(Card);
			_EmpCardRecord = default(Card);
			}
public Timesheet(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
: this()
{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
			}
[MappedAttribute]
[Key]
[Column("RecordID")]
public int RecordID
{
get
{
	return _RecordID;
			}
set
{
	if (_RecordID != value)
	{
		SendPropertyChanging();
		_RecordID = value;
		SendPropertyChanged("RecordID");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

/// <summary>
/// The Timestamp attribute makes Entity Framework Core treat this column as a row version, used as
/// a concurrency token on update.
/// </summary>
[MappedAttribute]
[Timestamp]
[Column("ChangeCtr")]
public byte[] ChangeCtr
{
get
{
	return _ChangeCtr;
			}
set
{
	// This compares array references, not contents, so assigning a new array that holds the same
	// bytes still raises both events and calls ForceDetectChanges.
	if (_ChangeCtr != value)
	{
		SendPropertyChanging();
		_ChangeCtr = value;
		SendPropertyChanged("ChangeCtr");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
[Column("EmpCardRecordId")]
public Nullable<int> EmpCardRecordId
{
get
{
	return _EmpCardRecordId;
			}
set
{
	// Value and presence are compared separately, so null and 0 count as different: from null to
	// 0, GetValueOrDefault gives 0 on both sides, but HasValue differs and the change is raised.
	if (_EmpCardRecordId.GetValueOrDefault() != value.GetValueOrDefault() ||
		_EmpCardRecordId.HasValue != value.HasValue)
	{
		SendPropertyChanging();
		_EmpCardRecordId = value;
		SendPropertyChanged("EmpCardRecordId");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
[Column("CustCardRecordId")]
public Nullable<int> CustCardRecordId
{
get
{
	return _CustCardRecordId;
			}
set
{
	if (_CustCardRecordId.GetValueOrDefault() != value.GetValueOrDefault() ||
		_CustCardRecordId.HasValue != value.HasValue)
	{
		SendPropertyChanging();
		_CustCardRecordId = value;
		SendPropertyChanged("CustCardRecordId");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
private Card Card
{
get
{
	// The load runs before _Card is read, so the invoker below receives the freshly loaded value
	// rather than the one held before the call.
	if (_LazyLoader != null)
		_LazyLoader.Load(this, "Card");
	
	if (_LoadInvoker != null)
		_LoadInvoker.Invoke(_Card);

	return _Card;
			}
set
{
	if (!ReferenceEquals(_Card, value))
	{
		SendPropertyChanging();
	_Card = value;
	SendPropertyChanged("Card");
		// The id goes straight into the backing field after the Card events have fired. As a
		// result, no notification is raised for CustCardRecordId, and Card listeners still see the
		// old id. Assigning null clears the id to null.
		if (value != null)
		{
			this._CustCardRecordId = ((IEntityServices)(value)).RealId;
		}
		else
		{
			this._CustCardRecordId = default(int?);
		}

	((IEntityServices)(this)).ForceDetectChanges();

}
}
}

[MappedAttribute]
private Card EmpCardRecord
{
get
{
	if (_LazyLoader != null)
		_LazyLoader.Load(this, "EmpCardRecord");
	
	if (_LoadInvoker != null)
		_LoadInvoker.Invoke(_EmpCardRecord);

	return _EmpCardRecord;
			}
set
{
	if (!ReferenceEquals(_EmpCardRecord, value))
	{
		SendPropertyChanging();
	_EmpCardRecord = value;
	SendPropertyChanged("EmpCardRecord");
		if (value != null)
		{
			this._EmpCardRecordId = ((IEntityServices)(value)).RealId;
		}
		else
		{
			this._EmpCardRecordId = default(int?);
		}

	((IEntityServices)(this)).ForceDetectChanges();

}
}
}

		#region Plumbing Code

		/// <summary>
		/// <see cref="IEntity.RealId"/>
		/// </summary>
		int IEntityServices.RealId { get { return _RecordID; } }

		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}

		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}

		}

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each factory is called only when its slot is empty, so services given to the
			// constructor or to an earlier SetServices call are kept. ClearServices must run first
			// to replace them.
			if (_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			if (_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}
			if (_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// After this, navigation getters return the cached fields without loading, and setters no
		/// longer trigger change detection.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		/// <summary>
		/// <see cref="IEntity.ForceDetectChanges"/>
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		
		}
		
		/// <summary>
		/// <see cref="IEntity.ResetEntityId"/>
		/// </summary>
		/// 
		/// Called by the database to reset the database id for a new insert operation.
		/// 
		void IEntityServices.ResetEntityId()
		{
			// Only the key is zeroed; the id fields, navigations and ChangeCtr keep their values.
			this._RecordID = default(int);
		}

		#endregion
		}
}
