/*
 * Maps one row of the UserData table for Entity Framework Core, holding a user's password type,
 * hash and salt in the columns D1, D2 and D3 and exposing them as PasswordType, PasswordHash and
 * PasswordSalt. Setters compare, notify, store, notify again and request a rescan through injected
 * services, which stay null until supplied. The User setter keeps both sides of the relationship
 * in step: it moves this entity from the old user's UserData collection to the new one's and
 * copies the new user's id into UserId.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Core.API;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.Utilities.Context;
using System.ComponentModel;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity type for the UserData model
	/// </summary>
	[Serializable]
	[Table(@"UserData")]
	public class UserData : BusinessObject, ISAPIUserData, IBusinessEntity
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		/// <summary>
		/// Non-nullable, so an entity with no parent carries 0 rather than null.
		/// </summary>
		private int _UserId;
		private int _D1;
		private byte[] _D2;
		private byte[] _D3;
		#region Generic Event Handlers
		private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		[field: NonSerialized] public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void SendPropertyChanging()
		{ if ((PropertyChanging != null)) { PropertyChanging(this, emptyChangingEventArgs); } }
		protected virtual void SendPropertyChanged(String propertyName)
		{ if ((PropertyChanged != null)) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); } }
		#endregion
		//Parent
		private User _User;
		#region EF Constructors
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;
		public UserData()
		{
			this._User = null;
		}
		public UserData(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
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
		[Column(@"UserId")]
		public int UserId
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
		[Column(@"D1")]
		public int D1
		{
			get
			{
				return _D1;
			}
			set
			{
				if (_D1 != value)
				{
					this.SendPropertyChanging();
					this._D1 = value;
					this.SendPropertyChanged("D1");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column(@"D2")]
		public byte[] D2
		{
			get
			{
				return _D2;
			}
			set
			{
				// Reference comparison of arrays: a new array with the same bytes still raises
				// both events.
				if (_D2 != value)
				{
					this.SendPropertyChanging();
					this._D2 = value;
					this.SendPropertyChanged("D2");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column(@"D3")]
		public byte[] D3
		{
			get
			{
				return _D3;
			}
			set
			{
				if (_D3 != value)
				{
					this.SendPropertyChanging();
					this._D3 = value;
					this.SendPropertyChanged("D3");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#region Navigation Properties
		[Mapped]
		public User User
		{
			get
			{
				// Each read triggers the lazy loader for User and hands the current reference to
				// the load invoker.
				if (_LazyLoader != null) { _LazyLoader.Load(this, "User"); }
				if (_LoadInvoker != null) { _LoadInvoker.Invoke(_User); }
				return this._User;
			}
			set
			{
				User currentValue = this._User;
				if (currentValue != value)
				{
					this.SendPropertyChanging();
					if (currentValue != null)
					{
						// _User is cleared before the old parent's collection is touched, so code
						// reached through Remove already sees this entity without a parent.
						this._User = null;
						currentValue.UserData.Remove(this);
					}
					this._User = value;
					if (value != null)
					{
						// Adds this entity to the new parent's collection, then takes the parent's
						// RealId as the foreign key; a null parent sets UserId to 0.
						value.UserData.Add(this);
						this._UserId = ((IEntityServices)value).RealId;
					}
					else { this._UserId = 0; }
					// PropertyChanged is raised only after both collections and UserId have been
					// updated.
					this.SendPropertyChanged("User");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#region IEntityServices implementation
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Fills only empty slots, keeping services supplied by the constructor.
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
		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null) { _ForceDetectChanges.ForceDetectChanges(); }
		}
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}
		#endregion
		#region UserData Members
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
		public PasswordType PasswordType
		{
			// Unchecked cast: any int in D1 becomes a PasswordType value, named or not.
			get { return (PasswordType)D1; }
			set { D1 = (int)value; }
		}
		public byte[] PasswordHash
		{
			// Both getters return copies through LINQ ToArray, so editing a returned hash or salt
			// leaves the entity unchanged; the setters store the caller's array by reference.
			get { return D2.ToArray(); }
			set { D2 = value; }
		}
		public byte[] PasswordSalt
		{
			get { return D3.ToArray(); }
			set { D3 = value; }
		}
		#endregion
		#region Methods
		#endregion
		#endregion
	}
}
