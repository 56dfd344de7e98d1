/*
 * Maps one row of the UserAudit table for Entity Framework Core and raises change notifications
 * whenever a property really changes. Each mapped setter compares the new value with its field,
 * raises PropertyChanging, stores the value, raises PropertyChanged with the property name, then
 * asks the injected change-detection service to rescan. The services arrive through the
 * two-argument constructor or later through IEntityServices.SetServices; until then they are null,
 * and lazy loads and rescans do nothing. RowHash and AuditEventType are typed views over
 * RowIntegrity and EventType.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Core.API;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Data.SqlTypes;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.Utilities.Context;
using System.ComponentModel;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity type for the UserAudit model
	/// </summary>
	[Serializable]
	[Table(@"UserAudit")]
	public class UserAudit : BusinessObject, ISAPIUserAudit, IBusinessEntity
	{
		/// <summary>
		/// Backing fields; the IEntityServices members write _RecordID directly, bypassing
		/// notifications.
		/// </summary>
		private int _RecordID;
		private byte[] _ChangeCtr;
		private System.DateTime _DateOccurred;
		private int? _UserId;
		private string _UserName;
		private int _EventType;
		private System.Guid _SessionId;
		private byte[] _RowIntegrity;
		private System.Guid? _UserAuthenticationId;
		#region Generic Event Handlers
		/// <summary>
		/// One shared instance with an empty name goes to every PropertyChanging call, so handlers
		/// cannot tell which property is about to change.
		/// </summary>
		private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		[field: NonSerialized] public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void SendPropertyChanging()
		{ if ((PropertyChanging != null)) { PropertyChanging(this, emptyChangingEventArgs); } }
		protected virtual void SendPropertyChanged(String propertyName)
		{ if ((PropertyChanged != null)) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); } }
		#endregion
		//Parent
		[NonSerialized] private User _User;
		#region EF Constructors
		/// <summary>
		/// Services supplied by the data context; they are not serialized, so a deserialized or
		/// hand-made instance has none until SetServices runs.
		/// </summary>
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;
		private void OnCreated()
		{
			// Goes through RowHash into the RowIntegrity setter, so a new entity starts with an
			// empty, non-null array that the RowHash getter can copy; no services exist yet, so
			// the rescan does nothing.
			RowHash = new byte[0];
		}
		public UserAudit()
		{
			this._User = null;
			OnCreated();
		}
		public UserAudit(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}
		#endregion
		#region Model Properties
		[Mapped]
		[Key]
		[Column(@"RecordID")]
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
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Timestamp]
		[Column(@"ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// Reference comparison: assigning a different array with equal bytes still counts
				// as a change and raises both events.
				if (_ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column(@"DateOccurred", TypeName = @"datetime")]
		public System.DateTime DateOccurred
		{
			get
			{
				return _DateOccurred;
			}
			set
			{
				// The range check sits inside the inequality test, so re-assigning the current
				// value, including DateTime.MinValue on a new entity, never throws.
				if (_DateOccurred != value)
				{
					// Rejects values outside what the SQL Server datetime type can hold; for
					// example DateTime.MinValue falls below SqlDateTime.MinValue and throws before
					// any event fires or the field changes.
					if (value < ((System.DateTime) SqlDateTime.MinValue) || value > ((System.DateTime) SqlDateTime.MaxValue))
					{
						throw new HuxleyDataException(ExceptionCodes.InternalError8, "Invalid Date", value);
					}
					this.SendPropertyChanging();
					this._DateOccurred = value;
					this.SendPropertyChanged("DateOccurred");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column(@"UserId")]
		public int? UserId
		{
			get
			{
				return _UserId;
			}
			set
			{
				if (_UserId != value)
				{
					this.SendPropertyChanging();
					this._UserId = value;
					this.SendPropertyChanged("UserId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[StringLength(255)]
		[Column(@"UserName")]
		public string UserName
		{
			get
			{
				return _UserName;
			}
			set
			{
				if (_UserName != value)
				{
					this.SendPropertyChanging();
					this._UserName = value;
					this.SendPropertyChanged("UserName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column(@"EventType")]
		public int EventType
		{
			get
			{
				return _EventType;
			}
			set
			{
				if (_EventType != value)
				{
					this.SendPropertyChanging();
					this._EventType = value;
					this.SendPropertyChanged("EventType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column(@"SessionId")]
		public System.Guid SessionId
		{
			get
			{
				return _SessionId;
			}
			set
			{
				if (_SessionId != value)
				{
					this.SendPropertyChanging();
					this._SessionId = value;
					this.SendPropertyChanged("SessionId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column(@"RowIntegrity")]
		public byte[] RowIntegrity
		{
			get
			{
				return _RowIntegrity;
			}
			set
			{
				if (_RowIntegrity != value)
				{
					this.SendPropertyChanging();
					this._RowIntegrity = value;
					this.SendPropertyChanged("RowIntegrity");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column(@"UserAuthenticationId")]
		public System.Guid? UserAuthenticationId
		{
			get
			{
				return _UserAuthenticationId;
			}
			set
			{
				if (_UserAuthenticationId != value)
				{
					this.SendPropertyChanging();
					this._UserAuthenticationId = value;
					this.SendPropertyChanged("UserAuthenticationId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#region Navigation Properties
		/// <summary>
		/// Private parent link for the User relationship; the setter keeps UserId in step with it.
		/// </summary>
		[Mapped]
		private User User
		{
			get
			{
				// Each read asks the lazy loader to load the User navigation, then passes the
				// current reference to the load invoker before returning it.
				if (_LazyLoader != null) { _LazyLoader.Load(this, "User"); }
				if (_LoadInvoker != null) { _LoadInvoker.Invoke(_User); }
				return this._User;
			}
			set
			{
				if (this._User != value)
				{
					this.SendPropertyChanging();
					this._User = value;
					this.SendPropertyChanged("User");
					// Writes the backing field directly, so UserId changes without its own events;
					// clearing the parent sets UserId to null.
					if (value != null) { this._UserId = ((IEntityServices)value).RealId; }
					else { this._UserId = null; }
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#region IEntityServices implementation
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Only empty slots are filled, so services passed to the constructor are kept and each
			// factory runs only when its slot is null.
			if (_LazyLoader == null) { _LazyLoader = lazyLoader(); }
			if (_LoadInvoker == null) { _LoadInvoker = loadInvoker(); }
			if (_ForceDetectChanges == null) { _ForceDetectChanges = forceDetectChanges(); }
		}
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		int IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}
		/// <summary>
		/// Called by every mapped setter; does nothing while no change-detection service is
		/// attached.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null) { _ForceDetectChanges.ForceDetectChanges(); }
		}
		void IEntityServices.ResetEntityId()
		{
			// Sets the key to 0 without notifications or a rescan.
			_RecordID = 0;
		}
		#endregion
		#region Copying & Cloning
		/// <summary>
		/// Protected copy constructor (used by Clone() and ICloneable)
		/// </summary>
		/// <param name="userAudit">The object to clone</param>
		protected UserAudit(UserAudit userAudit) : this()
		{
			// Copying is delegated to the inherited CopyEntity; the this() chain has already set
			// RowHash to an empty array.
			this.Copy(userAudit);
		}
		/// <summary>
		/// Copies the specified user audit.
		/// </summary>
		/// <param name="userAudit">The user audit.</param>
		private void Copy(UserAudit userAudit)
		{
			this.CopyEntity(userAudit);
		}
		#endregion
		#region UserAudit Members
		#region Properties
		/// <summary>
		/// Gets the ID of this object (the PrimaryKey value)
		/// </summary>
		public override int Id
		{
			get
			{
				return this.RecordID;
			}
		}
		public byte[] RowHash
		{
			get
			{
				// Returns a fresh copy through LINQ ToArray, so changing the result leaves
				// RowIntegrity untouched; the setter stores the given array as is.
				return RowIntegrity.ToArray();
			}
			set { RowIntegrity = value; }
		}
		public UserAuditEventType AuditEventType
		{
			// Plain casts with no range check: any int in EventType comes back as a
			// UserAuditEventType value, named or not.
			get { return (UserAuditEventType)EventType; }
			set { EventType = (int)value; }
		}
		#endregion
		#region Methods
		#region Clone
		public ISAPIUserAudit Clone()
		{
			return new UserAudit(this);
		}
		#endregion
		#endregion
		#endregion
	}
}
