/*
 * Maps one row of the OscBankAccount table to an Entity Framework Core entity. It holds an int
 * key, a concurrency timestamp and four strings declared at up to 255 characters. Every mapped
 * setter runs the same steps: it returns early if the value is unchanged, raises PropertyChanging,
 * stores the value, raises PropertyChanged with the property name, then asks the injected
 * change-detection service to run. The lazy loader, load invoker and change-detection service are
 * not serialized. They arrive through the two-argument constructor or SetServices, and until then
 * ForceDetectChanges does nothing.
 */
#region Imports

using System;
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
	#region OscBankAccount

///<summary>
/// Table:		OscBankAccount
/// PrimaryKey:	RecordID
/// </summary>
[Serializable]
[Table("OscBankAccount")]
public class OscBankAccount : IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices {
    /// <summary>
    /// Every PropertyChanging notification reuses this one instance, so subscribers always get an
    /// empty property name and are never told which property is about to change.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	private int _RecordID;
	private byte[] _ChangeCtr;
	private string _Bsb;
	private string _AccountNumber;
	private string _AccountName;
	private string _BankCode;
	/// <summary>
	/// The three service fields are excluded from serialization, so a deserialized copy starts with
	/// all three null and skips change detection until SetServices runs.
	/// </summary>
	[NonSerialized]
   	protected ILazyLoader _LazyLoader;
	[NonSerialized]
	protected ILoadInvoker _LoadInvoker;
	[NonSerialized]
	protected IForceDetectChanges _ForceDetectChanges;
	public OscBankAccount() {
	}
	/// <summary>
	/// This constructor fills two of the three services; the change-detection service stays null
	/// until SetServices supplies it, so setters request no detection before then.
	/// </summary>
	public OscBankAccount(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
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
			// Byte arrays compare by reference here, so assigning a new array with identical bytes
			// still raises both events and requests detection.
			if (_ChangeCtr != value) {
				SendPropertyChanging();
				_ChangeCtr = value;
				SendPropertyChanged("ChangeCtr");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[StringLength(255)]
	[Column("Bsb")]
	public string Bsb {
		get { return _Bsb; }
		set
		{
			if (_Bsb != value) {
				SendPropertyChanging();
				_Bsb = value;
				SendPropertyChanged("Bsb");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[StringLength(255)]
	[Column("AccountNumber")]
	public string AccountNumber {
		get { return _AccountNumber; }
		set
		{
			if (_AccountNumber != value) {
				SendPropertyChanging();
				_AccountNumber = value;
				SendPropertyChanged("AccountNumber");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[StringLength(255)]
	[Column("AccountName")]
	public string AccountName {
		get { return _AccountName; }
		set
		{
			if (_AccountName != value) {
				SendPropertyChanging();
				_AccountName = value;
				SendPropertyChanged("AccountName");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[StringLength(255)]
	[Column("BankCode")]
	public string BankCode {
		get { return _BankCode; }
		set
		{
			if (_BankCode != value) {
				SendPropertyChanging();
				_BankCode = value;
				SendPropertyChanged("BankCode");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	#region INotifyPropertyChanging + INotifyPropertyChanged
	/// <summary>
	/// Exposes the stored key to related entities, which copy it into their own foreign key fields
	/// when linked.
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
	/// Each factory is invoked only when its slot is empty, so services given to the constructor
	/// are kept and a second call replaces nothing already set.
	/// </summary>
	void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges) {
		if (_LazyLoader == null) { _LazyLoader = lazyLoader();	}
		if (_LoadInvoker == null) { _LoadInvoker = loadInvoker(); }
		if (_ForceDetectChanges == null) { _ForceDetectChanges = forceDetectChanges(); }
	}
	void IEntityServices.ClearServices() {
		_LazyLoader = null;
		_LoadInvoker = null;
		_ForceDetectChanges = null;
	}
	void IEntityServices.ForceDetectChanges() {
		if (_ForceDetectChanges != null) { _ForceDetectChanges.ForceDetectChanges(); }
	}
	/// <summary>
	/// Writes the key field straight to zero and bypasses the RecordID setter, so no events fire
	/// and no change detection is requested.
	/// </summary>
	void IEntityServices.ResetEntityId() {
		_RecordID = default(int);
	}
	#endregion
}
#endregion
}
