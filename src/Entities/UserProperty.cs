/*
 * Maps the UserProperty table as the base of a hierarchy of typed user settings. The Type column
 * tells the kinds apart, and each subclass adds one nullable value column. The constructor sets
 * Type to 6, subclass constructors overwrite it, and the Type setter refuses any different value,
 * so an instance's kind is fixed once built. Setters share the notify-then-detect sequence. The
 * private User navigation loads itself on read through the injected services and keeps UserId in
 * step when assigned.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Microsoft.EntityFrameworkCore.Internal;
	using System.Collections.Generic;
	using System.Data.SqlTypes;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.Services.API.Entities;

	[Serializable]

	[Table("UserProperty")]
	public class UserProperty : BusinessObject, IBusinessEntity, ISAPIUserProperty, VALNEVIK.Huxley.API.Entities.IUserProperty, VALNEVIK.Huxley.API.Core.ICloneable<ISAPIUserProperty>
	{
		protected int _RecordID;
		private byte[] _ChangeCtr;
		/// <summary>
		/// _Type and _RecordID are protected so subclass constructors can set the discriminator
		/// directly, bypassing the throwing Type setter.
		/// </summary>
		protected int _Type;
		private string _Name;
		private int _UserId;
		private long? _ValueLong;

		[NonSerialized]
		private User _User;

		/// <summary>
		/// NonSerialized, like the other services, so they are null after deserialization until
		/// SetServices runs.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Runs before every subclass constructor body. For example, new UserPropertyInt() first
		/// sets _Type to 6 here, then to 1 in its own body.
		/// </summary>
		public UserProperty()
		{
			this._User = null;
			this._Type = 6;
		}

		public UserProperty(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}


		
		[MappedAttribute()]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			
			get
			{
			
				return this._RecordID;
			}
			set
			{
				if (this._RecordID != value)
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		[MappedAttribute()]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			
			get
			{
			
				return this._ChangeCtr;
			}
			set
			{
				if (this._ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		[MappedAttribute()]
		
		[Column("Type")]
		public int Type
		{
			
			get
			{
			
				return this._Type;
			}
			set
			{
				// Assigning the current value passes silently. Any other value throws
				// HuxleyDataException carrying the rejected value. For example, setting Type to 4
				// on a UserPropertyInt, whose Type is 1, throws.
				if (this._Type != value)
				{
					
					throw new HuxleyDataException(ExceptionCodes.ChangetypeInvalidDiscriminatorValue, "Invalid Discriminator Value", new object[] {value});
				}
			}
		}


		/// <summary>
		/// Lists every discriminator in the hierarchy: 6 for this base type, and 1 to 5 for the
		/// Int, String, Float, Bool and DateTime subclasses.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> UserProperty_TypeIds = new List<int> {1,2,3,4,5,6};


		[MappedAttribute()]
		
		[StringLength(255)]
		[Column("Name")]
		public string Name
		{
			
			get
			{
			
				return this._Name;
			}
			set
			{
				if (this._Name != value)
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		[MappedAttribute()]
		
		[Column("UserId")]
		public int UserId
		{
			
			get
			{
			
				return this._UserId;
			}
			set
			{
				if (this._UserId != value)
				{
					this.SendPropertyChanging();
					this._UserId = value;
					this.SendPropertyChanged("UserId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		[MappedAttribute()]
		
		[Column("ValueLong")]
		public long? ValueLong
		{
			
			get
			{
			
				return this._ValueLong;
			}
			set
			{
				if (this._ValueLong != value)
				{
					this.SendPropertyChanging();
					this._ValueLong = value;
					this.SendPropertyChanged("ValueLong");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		[MappedAttribute()]
		private User User
		{
			
			get
			{
				// Each read first asks the lazy loader to load the User navigation, then passes
				// the field to the load invoker. With neither service set, it returns whatever
				// _User holds, which is null for a new instance.
				if (this._LazyLoader != null)
				{
					this._LazyLoader.Load(this, "User");
				}
				if (_LoadInvoker != null)
				{
				    _LoadInvoker.Invoke(_User);
				}
				return this._User;
			}
			set
			{
				if (this._User != value)
				{
					this.SendPropertyChanging();
					this._User = value;
					this.SendPropertyChanged("User");
					// UserId is written through its field, so no separate UserId notification
					// fires. For example, assigning a user whose RealId is 42 sets UserId to 42,
					// and assigning null sets it to 0.
					if (value != null)
					{
						this._UserId = ((IEntityServices)value).RealId;
					}
					
					else
					{
						this._UserId = 0;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		int IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}
		
		#region UI support (Change notification)
		
		[field: NonSerialized()]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		
		/// <summary>
		/// A factory runs only for a slot that is still null, so services passed to the constructor
		/// survive this call.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if (this._LazyLoader == null)
			{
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

		void IEntityServices.ClearServices()
		{
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (this._ForceDetectChanges != null)
			{
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Bypasses the RecordID setter, so no events fire and no change detection runs.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			this._RecordID = 0;
		}

		/// <summary>
		/// Maps the base class Id onto the table key.
		/// </summary>
		public override int Id
		{
			get { return RecordID; }
		}


		/// <summary>
		/// Each subclass here overrides Clone with its copy constructor; this base version always
		/// throws InvalidOperationException.
		/// </summary>
		public virtual ISAPIUserProperty Clone()
		{
			throw new InvalidOperationException("Don't call this base version!");
		}

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	}

	
}
#pragma warning restore 1591
