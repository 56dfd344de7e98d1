/*
 * Maps one row of the OscBankStatement table: a statement date, a currency code, eight decimal
 * amounts, two transaction counts and an int foreign key to OscBankAccount. Setters follow the
 * same sequence as the account entity. The date and decimal setters first test the value against
 * what the SQL column can hold and throw HuxleyDataException before any event fires, which leaves
 * the old value in place. A private navigation property reaches the related OscBankAccount through
 * the lazy loader and load invoker, and assigning it keeps OscBankAccountId in step.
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
	#region OscBankStatement

///<summary>
/// Table:		OscBankStatement
/// PrimaryKey:	RecordID
/// </summary>
[Serializable]
[Table("OscBankStatement")]
public class OscBankStatement : IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices {
    /// <summary>
    /// One instance is reused for every PropertyChanging raise, and it carries an empty property
    /// name.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	private int _RecordID;
	private byte[] _ChangeCtr;
	private DateTime _StatementDate;
	private int _OscBankAccountId;
	private string _CurrencyCode;
	private decimal _OpeningBalance;
	private decimal _ClosingBalance;
	private decimal _TotalCredits;
	private int _NumberCreditTransactions;
	private decimal _TotalDebits;
	private int _NumberDebitTransactions;
	private decimal _AccruedCreditInterest;
	private decimal _AccruedDebitInterest;
	private decimal _AccruedStateGovernmentDuty;
	private decimal _AccruedGovernmentCreditTax;
	private decimal _AccruedGovernmentDebitTax;
	/// <summary>
	/// Not serialized, so a deserialized statement keeps its OscBankAccountId but loses the loaded
	/// account object.
	/// </summary>
	[NonSerialized]
	private OscBankAccount _OscBankAccount;
	[NonSerialized]
   	protected ILazyLoader _LazyLoader;
	[NonSerialized]
	protected ILoadInvoker _LoadInvoker;
	[NonSerialized]
	protected IForceDetectChanges _ForceDetectChanges;
	/// <summary>
	/// A new statement starts with no linked account and an OscBankAccountId of zero.
	/// </summary>
	public OscBankStatement() {
		_OscBankAccount = null;
	}
	/// <summary>
	/// SetServices keeps the loader and invoker passed here, because it only fills empty slots;
	/// change detection stays off until SetServices runs.
	/// </summary>
	public OscBankStatement(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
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
	[Column("StatementDate", TypeName = "datetime")]
	public DateTime StatementDate {
		get { return _StatementDate; }
		set
		{
			if (_StatementDate != value) {
			    // Rejects dates outside the SqlDateTime range, so assigning default(DateTime) to a
			    // statement holding another date throws. The check sits inside the inequality
			    // test, so an equal value never reaches it; on a fresh entity, assigning
			    // DateTime.MinValue is a silent no-op because the field already holds it.
			    if (value < (DateTime) SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue) { throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseField, "Invalid Date", value);}
				SendPropertyChanging();
				_StatementDate = value;
				SendPropertyChanged("StatementDate");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("OscBankAccountId")]
	public int OscBankAccountId {
		get { return _OscBankAccountId; }
		set
		{
			// Changing the id directly leaves the _OscBankAccount reference as it is; only the
			// navigation setter writes both.
			if (_OscBankAccountId != value) {
				SendPropertyChanging();
				_OscBankAccountId = value;
				SendPropertyChanged("OscBankAccountId");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[StringLength(255)]
	[Column("CurrencyCode")]
	public string CurrencyCode {
		get { return _CurrencyCode; }
		set
		{
			if (_CurrencyCode != value) {
				SendPropertyChanging();
				_CurrencyCode = value;
				SendPropertyChanged("CurrencyCode");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("OpeningBalance")]
	public decimal OpeningBalance {
		get { return _OpeningBalance; }
		set
		{
			if (_OpeningBalance != value) {
			    // The converted result is discarded, so the call only tests whether the value fits
			    // a precision 19, scale 6 column, which leaves 13 digits before the point. For
			    // example, 1234567890123.5 passes, while 12345678901234.5 has 14 integer digits
			    // and throws. The exception is wrapped as HuxleyDataException with
			    // InvalidDatabaseField, the field stays unchanged and no events are raised.
			    try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), /* Precision - */ 19, /* Scale - */ 6); }
			    catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseField, e); }
				SendPropertyChanging();
				_OpeningBalance = value;
				SendPropertyChanged("OpeningBalance");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("ClosingBalance")]
	public decimal ClosingBalance {
		get { return _ClosingBalance; }
		set
		{
			if (_ClosingBalance != value) {
			    // Runs the same fit test as OpeningBalance, before any notification, so a rejected
			    // closing balance leaves the entity untouched.
			    try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), /* Precision - */ 19, /* Scale - */ 6); }
			    catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseField, e); }
				SendPropertyChanging();
				_ClosingBalance = value;
				SendPropertyChanged("ClosingBalance");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("TotalCredits")]
	public decimal TotalCredits {
		get { return _TotalCredits; }
		set
		{
			if (_TotalCredits != value) {
			    try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), /* Precision - */ 19, /* Scale - */ 6); }
			    catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseField, e); }
				SendPropertyChanging();
				_TotalCredits = value;
				SendPropertyChanged("TotalCredits");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("NumberCreditTransactions")]
	public int NumberCreditTransactions {
		get { return _NumberCreditTransactions; }
		set
		{
			// There is no range check, so any int, including a negative one, is stored as given.
			if (_NumberCreditTransactions != value) {
				SendPropertyChanging();
				_NumberCreditTransactions = value;
				SendPropertyChanged("NumberCreditTransactions");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("TotalDebits")]
	public decimal TotalDebits {
		get { return _TotalDebits; }
		set
		{
			if (_TotalDebits != value) {
			    try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), /* Precision - */ 19, /* Scale - */ 6); }
			    catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseField, e); }
				SendPropertyChanging();
				_TotalDebits = value;
				SendPropertyChanged("TotalDebits");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("NumberDebitTransactions")]
	public int NumberDebitTransactions {
		get { return _NumberDebitTransactions; }
		set
		{
			if (_NumberDebitTransactions != value) {
				SendPropertyChanging();
				_NumberDebitTransactions = value;
				SendPropertyChanged("NumberDebitTransactions");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("AccruedCreditInterest")]
	public decimal AccruedCreditInterest {
		get { return _AccruedCreditInterest; }
		set
		{
			if (_AccruedCreditInterest != value) {
			    // The accrued amounts below all use the identical fit test. A failure throws
			    // before events fire, so setting several fields one after another can leave the
			    // earlier ones changed and the later ones not.
			    try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), /* Precision - */ 19, /* Scale - */ 6); }
			    catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseField, e); }
				SendPropertyChanging();
				_AccruedCreditInterest = value;
				SendPropertyChanged("AccruedCreditInterest");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("AccruedDebitInterest")]
	public decimal AccruedDebitInterest {
		get { return _AccruedDebitInterest; }
		set
		{
			if (_AccruedDebitInterest != value) {
			    try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), /* Precision - */ 19, /* Scale - */ 6); }
			    catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseField, e); }
				SendPropertyChanging();
				_AccruedDebitInterest = value;
				SendPropertyChanged("AccruedDebitInterest");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("AccruedStateGovernmentDuty")]
	public decimal AccruedStateGovernmentDuty {
		get { return _AccruedStateGovernmentDuty; }
		set
		{
			if (_AccruedStateGovernmentDuty != value) {
			    try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), /* Precision - */ 19, /* Scale - */ 6); }
			    catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseField, e); }
				SendPropertyChanging();
				_AccruedStateGovernmentDuty = value;
				SendPropertyChanged("AccruedStateGovernmentDuty");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("AccruedGovernmentCreditTax")]
	public decimal AccruedGovernmentCreditTax {
		get { return _AccruedGovernmentCreditTax; }
		set
		{
			if (_AccruedGovernmentCreditTax != value) {
			    try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), /* Precision - */ 19, /* Scale - */ 6); }
			    catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseField, e); }
				SendPropertyChanging();
				_AccruedGovernmentCreditTax = value;
				SendPropertyChanged("AccruedGovernmentCreditTax");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	[Column("AccruedGovernmentDebitTax")]
	public decimal AccruedGovernmentDebitTax {
		get { return _AccruedGovernmentDebitTax; }
		set
		{
			if (_AccruedGovernmentDebitTax != value) {
			    try { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), /* Precision - */ 19, /* Scale - */ 6); }
			    catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseField, e); }
				SendPropertyChanging();
				_AccruedGovernmentDebitTax = value;
				SendPropertyChanged("AccruedGovernmentDebitTax");
				((IEntityServices) this).ForceDetectChanges();
			}
		}
	}
	[Mapped]
	private OscBankAccount OscBankAccount {
		get {
			// Each read first asks the lazy loader to fill the field for this entity under the
			// name "OscBankAccount", then hands the current value to the load invoker. With
			// neither service set, the getter returns whatever the field holds, which may be null
			// even when OscBankAccountId is non-zero.
			_LazyLoader?.Load(this, "OscBankAccount");
			_LoadInvoker?.Invoke(_OscBankAccount);
                return _OscBankAccount;
        }
		set {
			if (_OscBankAccount != value) {
                SendPropertyChanging();
                _OscBankAccount = value;
                SendPropertyChanged("OscBankAccount");
				// Assigning an account copies its RealId into the foreign key field directly, so
				// no OscBankAccountId events fire. An account whose RecordID is still zero yields
				// zero here, and assigning null also resets the key to zero.
				if (value != null) {
				    _OscBankAccountId = ((IEntityServices) value).RealId;
				}
				else {
				    _OscBankAccountId = default(int);
				}
                ((IEntityServices) this).ForceDetectChanges();
            }
		}
	}
	#region INotifyPropertyChanging + INotifyPropertyChanged
	/// <summary>
	/// OscBankStatementLine reads this when a statement is assigned to it, to fill its foreign key.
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
	/// Factories run only for empty slots, so repeated calls are harmless and services supplied to
	/// the constructor survive.
	/// </summary>
	void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges) {
		if (_LazyLoader == null) { _LazyLoader = lazyLoader();	}
		if (_LoadInvoker == null) { _LoadInvoker = loadInvoker(); }
		if (_ForceDetectChanges == null) { _ForceDetectChanges = forceDetectChanges(); }
	}
	/// <summary>
	/// After this call the setters stop requesting change detection and the navigation getter no
	/// longer loads, until SetServices runs again.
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
	/// Zeroes the key without events or detection; statement lines that already copied this
	/// statement's id keep the old value.
	/// </summary>
	void IEntityServices.ResetEntityId() {
		_RecordID = default(int);
	}
	#endregion
}
#endregion
}
