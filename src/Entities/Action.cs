namespace VALNEVIK.Huxley.BusinessLayer.Entities{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.ComponentModel;
	using System.Data.SqlTypes;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using System.ServiceModel;
	using VALNEVIK.Huxley.Utilities.Collections;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.Utilities.Context;
	using System.ComponentModel.DataAnnotations;
	using Microsoft.EntityFrameworkCore;
	using System.ComponentModel.DataAnnotations.Schema;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.Utilities.General;
	/// <summary>
	/// Class representing the Action entity.
	/// </summary>
	[Serializable]
	[Table("Action")]
    	public class Action : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIAction
	{
		/// <summary>
		/// Raises the event indicating a property value is <see langword="about"/> to be changed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Raises the event indicating a property value has changed.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Executes when created.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		/// <summary>
		/// Initializes a new clean instance of <see cref="Action" /> class.
		/// </summary>
		public Action()
		{
			_User = null;
			// The set notifies each attached or detached ScheduleAction so its Action reference
			// follows membership of this collection.
			_ScheduleAction = new NotifyingHashSet<ScheduleAction>(this, attach_ScheduleAction, detach_ScheduleAction);
			// Type acts as a discriminator for this entity; it is fixed here and the setter
			// rejects any different value, so 21 must stay in Action_TypeIds.
			_Type = 21;
			OnCreated();
		}

		/// <summary>
		/// Initializes a new clean instance of <see cref="Action" /> class, providing the LazyLoader and LoadInvoker services.
		/// </summary>
		public Action(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// List of values which are valid for property Type.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> Action_TypeIds = new List<int>() 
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
   	12,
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
   };
		#region Private Fields
		/// <summary>Private Field for Property <see cref="RecordID" />.</summary>
   		protected int _RecordID = default(int);
		private byte[] _ChangeCtr = default(byte[]);
		/// <summary>Private Field for Property <see cref="Type" />.</summary>
   		protected short _Type = default(short);
		private string _Description = default(string);
		private bool _NotifyUser = false;
		private Nullable<int> _UserId = default(Nullable<int>);
		[NonSerialized]
		private User _User;
		private ICollection<ScheduleAction> _ScheduleAction;
		/// <summary>
		/// An empty <see cref="PropertyChangingEventArgs" />, to be used with <see cref="PropertyChanging" />.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		#endregion
		#region Services Fields
		/// <summary>Service field required for lazy-loading entities, including the entities contained in any relationships</summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		/// <summary>Service field which hooks into the data context, to provide post-processing after entities are loaded.</summary>
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		/// <summary>Service field used to force DetectChanges behaviour dependent on the container.</summary>
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		#endregion

		#region  Define Events for Property Changes 
		/// <summary>Occurs when a property value is <see langword="about"/> to be changed.</summary>
		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>Occurs when a property value has changed.</summary>
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Define Properties 
		/// <summary>The RecordID property.</summary>
		[MappedAttribute()]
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
				if ((_RecordID != value))
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The ChangeCtr property.</summary>
		[MappedAttribute()]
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
				if ((_ChangeCtr != value))
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The Type property.</summary>
		[MappedAttribute()]
		[Column("Type")]
    		public short Type
		{
			get
			{
				return _Type;
			}
			set
			{
				if (_Type != value)
				{
					// Type is read-only in practice: assigning the current value is a no-op, and
					// any other value throws instead of changing the discriminator.
					throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.NotAllowed_InvalidDiscriminatorValue, "Invalid Discriminator Value", value);
				}
			}
		}
		
		/// <summary>The Description property.</summary>
		[MappedAttribute()]
		[StringLength(255)]
		[Column("Description")]
    		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				if ((_Description != value))
				{
					SendPropertyChanging();
					_Description = value;
					SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The NotifyUser property.</summary>
		[MappedAttribute()]
		[Column("NotifyUser")]
    		public bool NotifyUser
		{
			get
			{
				return _NotifyUser;
			}
			set
			{
				if ((_NotifyUser != value))
				{
					SendPropertyChanging();
					_NotifyUser = value;
					SendPropertyChanged("NotifyUser");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The UserId property.</summary>
		[MappedAttribute()]
		[Column("UserId")]
    		public Nullable<int> UserId
		{
			get
			{
				return _UserId;
			}
			set
			{
				Nullable<int> __value = value;
				// Nullable values are equal only when both HasValue and the underlying value
				// match, so null and 0 count as different and a change from null to 0 is raised.
				if (((_UserId.GetValueOrDefault() == __value.GetValueOrDefault()) 
							&& (_UserId.HasValue == __value.HasValue)) == false)
				{
					SendPropertyChanging();
					_UserId = value;
					SendPropertyChanged("UserId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The User property.</summary>
		[MappedAttribute()]
		private User User
		{
			get
			{
				if (this._LazyLoader != null)
				{
					// The lazy loader runs before the load invoker so that post-load processing
					// sees the related record once it has been fetched.
					this._LazyLoader.Load(this, "User");
				}
				if (this._LoadInvoker != null)
				{
					this._LoadInvoker.Invoke(this._User);
				}
				return this._User;
			}
			set
			{
				if ((this._User != value))
				{
					SendPropertyChanging();
					this._User = value;
					SendPropertyChanged("User");
					if ((value != null))
					{
						// Setting the navigation also rewrites the foreign key without raising a
						// UserId change, so listeners see only the "User" notification.
						_UserId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Clearing the navigation clears the foreign key too, keeping UserId and
						// User consistent.
						_UserId = default(Nullable<int>);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The ScheduleAction property.</summary>
		[MappedAttribute()]
		public ICollection<ScheduleAction> ScheduleAction
		{
			get
			{
				if (this._LazyLoader != null)
				{
					this._LazyLoader.Load(this, "ScheduleAction");
				}
				if (this._LoadInvoker != null)
				{
					this._LoadInvoker.Invoke(_ScheduleAction);
				}
				return _ScheduleAction;
			}
			set
			{
				// A replacement collection is kept as given; only a NotifyingHashSet gets the
				// entity services injected, so other collection types will not track attach or
				// detach.
				_ScheduleAction = value;
				if (value is NotifyingHashSet<ScheduleAction>)
				{
					((NotifyingHashSet<ScheduleAction>)value).InjectEntityServices(this);
				}
				((IEntityServices) this).ForceDetectChanges();
			}
		}
		#endregion
		
		#region Methods 
		private void attach_ScheduleAction(ScheduleAction entity)
		{
			SendPropertyChanging();
			// Raising PropertyChanging before the back-reference changes lets change tracking
			// snapshot this entity first.
			entity.Action = this;
		}
		
		private void detach_ScheduleAction(ScheduleAction entity)
		{
			SendPropertyChanging();
			entity.Action = null;
		}
		#endregion
		#region IEntityServices implementation
		int IEntityServices.RealId
		{
			get
			{
				return this._RecordID;
			}
		}
		/// <summary>
		/// Receives references to container services from this object's associations.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Initialize service references, but not if the reference has already been initialized
			if (this._LazyLoader == null)
			{
				// Each service is set only when still null, so services passed to the constructor
				// are never overwritten by those offered through an association.
				this._LazyLoader = lazyLoader();
			}

			if (this._LoadInvoker == null)
			{
				this._LoadInvoker = loadInvoker();
			}

			if (this._ForceDetectChanges == null)
			{
				this._ForceDetectChanges = forceDetectChanges();
			}
		}
		/// <summary>
		/// Clears all references to container services.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			// After clearing, lazy loading and forced change detection become no-ops until
			// SetServices is called again.
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}
		/// <summary>
		/// Lets the internal object reference for container services force a DetectChanges behaviour depending on the implementation of the container.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			if (this._ForceDetectChanges != null)
			{
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}
		void IEntityServices.ResetEntityId()
		{
			// Only the backing field is reset, so no change events are raised and change detection
			// is not forced.
			this._RecordID = default(int);
		}
		#endregion
		
		#region IBusinessEntity Overrides 
		/// <summary>
		/// The Id property
		/// </summary>
		public override int Id
		{
			get
			{
				return this.RecordID;
			}
		}
		#endregion
		#region ICloneable interface implementation

		public ISAPIAction Clone()
		{
			// Cloning is not supported for Action; callers get NotSupportedException.
			throw new NotSupportedException();
		}
		#endregion
	}
		
}
