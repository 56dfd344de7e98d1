/*
 * Maps one row of the BusinessEventLineTemplate table as an Entity Framework Core entity that
 * raises change notifications. Every mapped setter follows the same path: it returns early when
 * the value is unchanged, validates values that have range limits, raises PropertyChanging, stores
 * the field, raises PropertyChanged with the property name, and then asks the injected
 * change-detection service to run. The Account, Job and TaxCode navigation properties load lazily
 * through the injected ILazyLoader and ILoadInvoker. When one is assigned, it overwrites the
 * matching foreign-key field with the related entity's RealId. The services arrive through the
 * constructor or SetServices and are removed by ClearServices; while they are null, every lazy
 * load and change-detection call is skipped without error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;

using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Services and navigation fields are marked NonSerialized, so a serialized copy holds only the
	/// column values and the concurrency token.
	/// </summary>
	[Serializable]
	[Table("BusinessEventLineTemplate")]
	public class BusinessEventLineTemplate : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPIBusinessEventLineTemplate, VALNEVIK.Huxley.BusinessLayer.API.Core.IOrderedItem
	{
		#region Attributes

		protected int                            _RecordID;
		/// <summary>
		/// The setter compares this array by reference, so assigning a new array with identical
		/// bytes still counts as a change and raises both events.
		/// </summary>
		private   byte[]                         _ChangeCtr;
		protected int                            _Type;
		private   System.Nullable<int>           _AccountId;
		private   System.Nullable<decimal>       _Amount;
		private   System.Nullable<decimal>       _AmountForeign;
		private   System.Nullable<int>           _JobId;
		private   string                         _Description;
		private   System.Nullable<int>           _TaxCodeId;
		private   System.Nullable<int>           _SessionId;
		private   System.Nullable<int>           _ForeignCurrencyId;
		private   System.Nullable<DateTime>      _Date;
		private   int                            _LineNumber;

		[NonSerialized]
		private Account _Account;
		[NonSerialized]
		private Job _Job;
		[NonSerialized]
		private TaxCode _TaxCode;

		// Change Tracking
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		#endregion Attributes

		#region Constructors
		public BusinessEventLineTemplate() : base()
		{
			_Account = null;
			_Job = null;
			_TaxCode = null;

			// The discriminator is written to the field directly because the Type setter rejects
			// any value different from the current one.
			_Type = 1;
		}

		/// <summary>
		/// Only the lazy loader and load invoker are supplied here, so _ForceDetectChanges stays
		/// null and setters trigger no change detection until SetServices provides one.
		/// </summary>
		public BusinessEventLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader             = lazyLoader;
			_LoadInvoker            = loadInvoker;
		}
		#endregion

		#region Properties

		#region RecordID property
		[Mapped]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set {
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region ChangeCtr property
		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set {
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Discriminator Field

		#region Type property

		[Mapped]
		[Column("Type")]
		public int Type
		{
			get { return _Type; }
			set {
				if (_Type != value)
				{
					// Assigning the current value is a silent no-op; any other value throws. For
					// example, Type = 2 on a new instance throws with 2 as the offending value,
					// and no events are raised.
					throw new HuxleyDataException(ExceptionCodes.ERR_MODEL_Discriminator_Invalid, "Invalid Discriminator Value", value);
				}
			}
		}

		#endregion

		#endregion
		#region Relationships

		#region Account property
		[Mapped]
		[Column("AccountId")]
		public System.Nullable<int> AccountId
		{
			get { return _AccountId; }
			set {
				// Both the value and HasValue are compared, so null to 0 counts as a change:
				// GetValueOrDefault gives 0 on both sides, but HasValue differs.
				if (_AccountId.GetValueOrDefault() != value.GetValueOrDefault() || _AccountId.HasValue != value.HasValue)
				{
					SendPropertyChanging();
					_AccountId = value;
					SendPropertyChanged("AccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Amount property
		[Mapped]
		[Column("Amount")]
		public System.Nullable<decimal> Amount
		{
			get { return _Amount; }
			set {
				if (_Amount.GetValueOrDefault() != value.GetValueOrDefault() || _Amount.HasValue != value.HasValue)
				{
					if (value.HasValue)
					{
						try
						{
							// The converted result is discarded, and the original decimal is what
							// gets stored. The call serves only as a check that the value fits a
							// decimal(19,6) column. Any exception it raises is wrapped as a
							// type-mismatch HuxleyDataException, and it is thrown before any event
							// fires or the field changes.
							SqlDecimal.ConvertToPrecScale((SqlDecimal)value.Value, 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.ERR_MODEL_PropertyTypeMismatch, ex);
						}
					}
					
					SendPropertyChanging();
					_Amount = value;
					SendPropertyChanged("Amount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region AmountForeign property
		[Mapped]
		[Column("AmountForeign")]
		public System.Nullable<decimal> AmountForeign
		{
			get { return _AmountForeign; }
			set {
				if (_AmountForeign.GetValueOrDefault() != value.GetValueOrDefault() || _AmountForeign.HasValue != value.HasValue)
				{
					if (value.HasValue)
					{
						try
						{
							// Same decimal(19,6) check as Amount; a failure leaves the field and
							// listeners untouched.
							SqlDecimal.ConvertToPrecScale((SqlDecimal)value.Value, 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.ERR_MODEL_PropertyTypeMismatch, ex);
						}
					}
					
					SendPropertyChanging();
					_AmountForeign = value;
					SendPropertyChanged("AmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Job property
		[Mapped]
		[Column("JobId")]
		public System.Nullable<int> JobId
		{
			get { return _JobId; }
			set {
				if (_JobId.GetValueOrDefault() != value.GetValueOrDefault() || _JobId.HasValue != value.HasValue)
				{
					SendPropertyChanging();
					_JobId = value;
					SendPropertyChanged("JobId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#endregion

		#region NonRelationships

		#region Description property
		[Mapped]
		[StringLength(1000)]
		[Column("Description")]
		public string Description
		{
			get { return _Description; }
			set {
				// String inequality is by value here, so assigning an equal string with a
				// different reference raises no events.
				if (_Description != value)
				{
					SendPropertyChanging();
					_Description = value;
					SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region TaxCode property
		[Mapped]
		[Column("TaxCodeId")]
		public System.Nullable<int> TaxCodeId
		{
			get { return _TaxCodeId; }
			set {
				if (_TaxCodeId.GetValueOrDefault() != value.GetValueOrDefault() || _TaxCodeId.HasValue != value.HasValue)
				{
					SendPropertyChanging();
					_TaxCodeId = value;
					SendPropertyChanged("TaxCodeId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Session property
		[Mapped]
		[Column("SessionId")]
		public System.Nullable<int> SessionId
		{
			get { return _SessionId; }
			set {
				if (_SessionId.GetValueOrDefault() != value.GetValueOrDefault() || _SessionId.HasValue != value.HasValue)
				{
					SendPropertyChanging();
					_SessionId = value;
					SendPropertyChanged("SessionId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region ForeignCurrency property
		[Mapped]
		[Column("ForeignCurrencyId")]
		public System.Nullable<int> ForeignCurrencyId
		{
			get { return _ForeignCurrencyId; }
			set {
				if (_ForeignCurrencyId.GetValueOrDefault() != value.GetValueOrDefault() || _ForeignCurrencyId.HasValue != value.HasValue)
				{
					SendPropertyChanging();
					_ForeignCurrencyId = value;
					SendPropertyChanged("ForeignCurrencyId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Date property
		[Mapped]
		[Column("Date", TypeName = "datetime")]
		public System.Nullable<DateTime> Date
		{
			get { return _Date; }
			set {
				if (_Date.GetValueOrDefault() != value.GetValueOrDefault() || _Date.HasValue != value.HasValue)
				{
					if (value.HasValue)
					{
						// Values outside the SQL Server datetime range are rejected before any
						// event fires, so DateTime.MinValue, for example, throws and the stored
						// date is unchanged.
						if (value.Value < (DateTime)SqlDateTime.MinValue || value.Value > (DateTime)SqlDateTime.MaxValue)
						{
							throw new HuxleyDataException(ExceptionCodes.ERR_MODEL_PropertyTypeMismatch, "Invalid Date", value.Value);
						}
					}
					
					SendPropertyChanging();
					_Date = value;
					SendPropertyChanged("Date");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region LineNumber property
		[Mapped]
		[Column("LineNumber")]
		public int LineNumber
		{
			get { return _LineNumber; }
			set {
				if (_LineNumber != value)
				{
					SendPropertyChanging();
					_LineNumber = value;
					SendPropertyChanged("LineNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#endregion
		#region Relationships

		#region Account property
		/// <summary>
		/// Each read asks the lazy loader to load "Account" and then passes the current field to
		/// the load invoker before returning it; with no services attached, it returns whatever the
		/// field holds.
		/// </summary>
		[Mapped]
		private Account Account
		{
			get
			{
				_LazyLoader?.Load(this, "Account");
				_LoadInvoker?.Invoke(_Account);
				return _Account;
			}
			set {
				if (_Account != value)
				{
					SendPropertyChanging();
					_Account = value;
					SendPropertyChanged("Account");
					// The id is written to the field, bypassing the AccountId setter, so no
					// AccountId events fire. This happens after the Account PropertyChanged event,
					// so a handler reading AccountId during that event still sees the old id.
					// Assigning null clears the id.
					_AccountId = value != null ? ((IEntityServices)value).RealId : null;
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Job property
		[Mapped]
		private Job Job
		{
			get
			{
				_LazyLoader?.Load(this, "Job");
				_LoadInvoker?.Invoke(_Job);
				return _Job;
			}
			set {
				if (_Job != value)
				{
					SendPropertyChanging();
					_Job = value;
					SendPropertyChanged("Job");
					// As with Account, JobId is updated after the Job change event and without its
					// own notification.
					_JobId = value != null ? ((IEntityServices)value).RealId : null;
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#endregion

		#region NonRelationships

		#region TaxCode property
		[Mapped]
		private TaxCode TaxCode
		{
			get
			{
				_LazyLoader?.Load(this, "TaxCode");
				_LoadInvoker?.Invoke(_TaxCode);
				return _TaxCode;
			}
			set {
				if (_TaxCode != value)
				{
					SendPropertyChanging();
					_TaxCode = value;
					SendPropertyChanged("TaxCode");
					// The TaxCodeId field follows the assigned TaxCode's RealId, or becomes null,
					// after the TaxCode change event has been raised.
					_TaxCodeId = value != null ? ((IEntityServices)value).RealId : null;
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#endregion

		#region IEntityServices Properties
		int IEntityServices.RealId
		{
			// Reads the backing field directly, so it matches RecordID without going through the
			// property.
			get { return _RecordID; }
		}
		#endregion
		#endregion

		#region Events

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				// One shared, empty-named args instance serves every changing event, so listeners
				// are not told which property is about to change.
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				// A new args object is created per call so that it carries the specific property
				// name.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region IEntityServicesMethods
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Only missing services are filled in: services passed to the constructor are kept,
			// and each factory is invoked only when its service is still null.
			if (_LazyLoader == null)
			{
				_LazyLoader = lazyLoader.Invoke();
			}

			if (_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker.Invoke();
			}

			if (_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges.Invoke();
			}
		}

		void IEntityServices.ClearServices()
		{
			// After this call, navigation getters return the loaded fields without loading, and
			// setters no longer trigger change detection, until SetServices runs again.
			_LazyLoader                 = null;
			_LoadInvoker                = null;
			_ForceDetectChanges         = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		void IEntityServices.ResetEntityId()
		{
			// The key is cleared through the field, so no change events or change detection
			// follow.
			_RecordID = 0;
		}
		#endregion

		#region IEntity Methods

		public override int Id
		{
			// Reads through the RecordID property, so Id and RealId always agree.
			get { return RecordID; }
		}
		#endregion

		#region Copy
		/// <summary>
		/// Delegates to the base class CopyEntity; this method adds nothing for the fields declared
		/// here.
		/// </summary>
		protected virtual void Copy(BusinessEventLineTemplate other)
		{
			// Copy Base Class
			CopyEntity(other);
		}

		/// <summary>
		/// Accepts the business-event-line interface rather than the template interface and passes
		/// it to the base CopyInterface&lt;T&gt;.
		/// </summary>
		public void Copy<T>(VALNEVIK.Huxley.Services.API.Entities.ISAPIBusinessEventLine other) where T : VALNEVIK.Huxley.API.Core.IDomainObject
		{
			CopyInterface<T>(other);
		}

		/// <summary>
		/// Chaining to this() first sets the discriminator to 1 and clears the navigation fields
		/// before copying.
		/// </summary>
		protected BusinessEventLineTemplate(BusinessEventLineTemplate other) : this()
		{
			Copy(other);
		}
		#endregion

		#region Constants
		/// <summary>
		/// The discriminator values listed for this entity family run from 1 to 32, with 12 absent
		/// from the list.
		/// </summary>
		[NonSerialized]
		public static System.Collections.Generic.IEnumerable<Int32> BusinessEventLineTemplate_TypeIds = new System.Collections.Generic.List<int>
		{
			1,
			2,
			3,
			4,
			5,
			6,
			7,
			8,
			9,
			10,
			11,
			13,
			14,
			15,
			16,
			17,
			18,
			19,
			20,
			21,
			22,
			23,
			24,
			25,
			26,
			27,
			28,
			29,
			30,
			31,
			32
		};

		/// <summary>
		/// Static, so a single instance is shared by every entity of this type.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		#endregion
	} // BusinessEventLineTemplate
} // BusinessLayer.Entities
