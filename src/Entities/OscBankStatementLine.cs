/*
 * Maps one row of the OscBankStatementLine table: an int foreign key to OscBankStatement, an int
 * transaction code, a decimal amount and three strings. Setters skip unchanged values, raise
 * PropertyChanging and PropertyChanged around the store, and then request change detection. Amount
 * is first checked to fit a precision 19, scale 6 column. A private navigation property lazily
 * loads the owning statement and, when assigned, copies its key into OscBankStatementId.
 */
#region Imports

using System;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Utilities.Context;
#endregion
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	#region OscBankStatementLine

///<summary>
/// Table:		OscBankStatementLine
/// PrimaryKey:	RecordID
/// </summary>
[Serializable]
[Table("OscBankStatementLine")]
public class OscBankStatementLine : IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices {
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	private int _RecordID;
	private byte[] _ChangeCtr;
	private int _OscBankStatementId;
	private int _TransactionCode;
	private decimal _Amount;
	private string _ReferenceNumber;
	private string _Description;
	private string _ReferenceText;
	/// <summary>
	/// Excluded from serialization along with the services, so only OscBankStatementId survives a
	/// round trip.
	/// </summary>
	[NonSerialized]
	private OscBankStatement _OscBankStatement;
	[NonSerialized]
   	protected ILazyLoader _LazyLoader;
	[NonSerialized]
	protected ILoadInvoker _LoadInvoker;
	[NonSerialized]
	protected IForceDetectChanges _ForceDetectChanges;
	public OscBankStatementLine() {
		_OscBankStatement = null;
	}
	public OscBankStatementLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
		_LazyLoader = lazyLoader;
		_LoadInvoker = loadInvoker;
	}
    [Mapped]
	[Key]
	[Column("RecordID")]
	public int RecordID {
		get { return _RecordID;	}
		set
		{
			if (_RecordID != value) {
				SendPropertyChanging();
				_RecordID = value;
				SendPropertyChanged("RecordID");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Timestamp]
	[Column("ChangeCtr")]
	public byte[] ChangeCtr {
		get { return _ChangeCtr; }
		set
		{
			if (_ChangeCtr != value) {
				SendPropertyChanging();
				_ChangeCtr = value;
				SendPropertyChanged("ChangeCtr");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("OscBankStatementId")]
	public int OscBankStatementId {
		get { return _OscBankStatementId; }
		set
		{
			if (_OscBankStatementId != value) {
				SendPropertyChanging();
				_OscBankStatementId = value;
				SendPropertyChanged("OscBankStatementId");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("TransactionCode")]
	public int TransactionCode {
		get { return _TransactionCode; }
		set
		{
			if (_TransactionCode != value) {
				SendPropertyChanging();
				_TransactionCode = value;
				SendPropertyChanged("TransactionCode");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("Amount")]
	public decimal Amount {
		get { return _Amount; }
		set
		{
			if (_Amount != value) {
			    // The fit test throws for more than 13 integer digits, for example 99999999999999
			    // with 14. The exception is rethrown as HuxleyDataException, the old amount stays
			    // and no events are raised.
			    try { SqlDecimal.ConvertToPrecScale(new SqlDecimal((decimal) value), /* Precision - */ 19, /* Scale - */ 6); }
			    catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseField, e); }
				SendPropertyChanging();
				_Amount = value;
				SendPropertyChanged("Amount");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[StringLength(255)]
	[Column("ReferenceNumber")]
	public string ReferenceNumber {
		get { return _ReferenceNumber; }
		set
		{
			if (_ReferenceNumber != value) {
				SendPropertyChanging();
				_ReferenceNumber = value;
				SendPropertyChanged("ReferenceNumber");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[StringLength(255)]
	[Column("Description")]
	public string Description {
		get { return _Description; }
		set
		{
			if (_Description != value) {
				SendPropertyChanging();
				_Description = value;
				SendPropertyChanged("Description");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	/// <summary>
	/// Unlike the other strings this one carries no StringLength attribute, so no 255-character
	/// length is declared for it.
	/// </summary>
	[Mapped]
	[Column("ReferenceText")]
	public string ReferenceText {
		get { return _ReferenceText; }
		set
		{
			if (_ReferenceText != value) {
				SendPropertyChanging();
				_ReferenceText = value;
				SendPropertyChanged("ReferenceText");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	private OscBankStatement OscBankStatement {
		get {
			// The lazy loader is asked to load "OscBankStatement" before the load invoker sees the
			// field; without services the getter returns the field as it stands.
			_LazyLoader?.Load(this, "OscBankStatement");
			_LoadInvoker?.Invoke(_OscBankStatement);
                return _OscBankStatement;
        }
		set {
			if (_OscBankStatement != value) {
                SendPropertyChanging();
                _OscBankStatement = value;
                SendPropertyChanged("OscBankStatement");
				// The statement's RealId becomes the foreign key and is written to the field
				// directly, so OscBankStatementId raises no events of its own. Clearing the
				// statement sets the key to zero.
				if (value != null) {
				    _OscBankStatementId = ((IEntityServices) value).RealId;
				}
				else {
				    _OscBankStatementId = default(int);
				}
                ((IEntityServices) this).ForceDetectChanges();
            }
		}
	}
	#region INotifyPropertyChanging + INotifyPropertyChanged
	/// <summary>
	/// Returns the key field for related entities to copy.
	/// </summary>
	int IEntityServices.RealId { get { return _RecordID;	} }
	[field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;
	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;
	protected virtual void SendPropertyChanging() {
		var eh = PropertyChanging;
		if (eh != null) {
			eh.Invoke(this, emptyChangingEventArgs);
		}
	}
	protected virtual void SendPropertyChanged(String propertyName) {
		var eh = PropertyChanged;
		if (eh != null) {
			eh.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
	#endregion
	#region IEntityServices Implementation
	/// <summary>
	/// Only null services are replaced, and a factory for a filled slot is never called.
	/// </summary>
	void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges) {
		if (_LazyLoader == null) { _LazyLoader = lazyLoader();	}
		if (_LoadInvoker == null) { _LoadInvoker = loadInvoker(); }
		if (_ForceDetectChanges == null) { _ForceDetectChanges = forceDetectChanges(); }
	}
	/// <summary>
	/// Drops all three services, after which the entity stops requesting change detection and stops
	/// lazy loading.
	/// </summary>
	void IEntityServices.ClearServices() {
		_LazyLoader = null;
		_LoadInvoker = null;
		_ForceDetectChanges = null;
	}
	void IEntityServices.ForceDetectChanges() {
		if (_ForceDetectChanges != null) { _ForceDetectChanges.ForceDetectChanges(); }
	}
	/// <summary>
	/// Zeroes the key field directly, without events or change detection.
	/// </summary>
	void IEntityServices.ResetEntityId() {
		_RecordID = default(int);
	}
	#endregion
}
#endregion
}
