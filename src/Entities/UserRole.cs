/*
 * Entity for the UserRole table that links one user to one role through their ids, with change
 * notification on every mapped property. Each setter acts only when the value differs: it raises
 * PropertyChanging, stores the value, raises PropertyChanged with the property name, then asks the
 * injected change detector to run. The Role and User getters call the lazy loader and load
 * invoker, when present, before returning the field. Services come from the constructor or
 * SetServices and are dropped by ClearServices; they are NonSerialized, so a deserialized instance
 * has none until they are set again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("UserRole")]
	public class UserRole : DatabaseEntityBase, IBusinessEntity
	{
		#region Private Fields
		private int _RecordID;
		private Byte[] _ChangeCtr;
		private int _UserId;
		private int _RoleId;
		/// <summary>
		/// One shared args object with an empty property name is reused for every PropertyChanging
		/// event, so listeners are not told which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
		private Role _Role;
		private User _User;
		#endregion
	
		#region Lazy Load Fields Declaration

        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        #endregion

		#region Public Constructors
		public UserRole()
		{
			_Role = null;
			_User = null;
		}


		/// <summary>
		/// The chained this() runs first; _ForceDetectChanges stays null here, so change detection
		/// does nothing until SetServices supplies it.
		/// </summary>
		public UserRole(ILazyLoader lazyLoader, ILoadInvoker loadInvoker):this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion
		#region Public Properties
		[Mapped]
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
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get
			{
				return this._ChangeCtr;
			}
			set
			{	
				// Arrays are compared by reference, so assigning a new array with identical bytes
				// still counts as a change and raises both events.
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
		[Column("UserId")]
		public int UserId
		{
			get
			{
				return this._UserId;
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
		[Column("RoleId")]
		public int RoleId
		{
			get
			{
				return this._RoleId;
			}
			set
			{	
				if (_RoleId != value)
				{
					this.SendPropertyChanging();
					this._RoleId = value;
					this.SendPropertyChanged("RoleId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		
		[Mapped]		
	    public Role Role
	    {
			get 
			{
				// The loader is asked for the "Role" navigation before the field is read; the
				// invoker then receives the current field value, which may still be null.
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "Role");
				}

				if(_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_Role);
				}

				return this._Role;
			}
			set
			{
				// The field is cleared before Remove is called on the old role's UserRole member,
				// so anything reached from that call sees this entity with no role; the new role
				// is linked only afterwards.
				Role oldValue = this._Role;
				if(oldValue != value)
				{
					this.SendPropertyChanging();
					if(oldValue != null )
					{
						this._Role = null;
						oldValue.UserRole.Remove(this);
					}
					this._Role = value;
					if(value != null)
					{
						value.UserRole.Add(this);
						// The foreign key is written to the field directly, bypassing the RoleId
						// setter, so no separate RoleId event is raised; a role whose RealId is 7
						// sets RoleId to 7, and null sets it to 0.
						this._RoleId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._RoleId = 0;
					}
					this.SendPropertyChanged("Role");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
	    }
	    
	    [Mapped]		
	    public User User
	    {
			get 
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "User");
				}

				if(_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_User);
				}

				return this._User;
			}
			set
			{
				User oldValue = this._User;
				if(oldValue != value)
				{
					this.SendPropertyChanging();
					if(oldValue != null )
					{
						this._User = null;
						oldValue.UserRole.Remove(this);
					}
					this._User = value;
					if(value != null)
					{
						value.UserRole.Add(this);
						// Same as for Role: UserId follows the assigned user's RealId, or becomes
						// 0 when the user is cleared.
						this._UserId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._UserId = 0;
					}
					this.SendPropertyChanged("User");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
	    }
	    
	    /// <summary>
	    /// RealId returns RecordID; the navigation setters here read it from a related entity to
	    /// get its foreign key value.
	    /// </summary>
	    int IEntityServices.RealId
	    {
	      get
	      {
	        return _RecordID;
	      }
	    }
		#endregion

        #region INotifyPropertyChanging/Changed Events
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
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
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region IEntityServices

        /// <summary>
        /// Only empty slots are filled, so services given to the constructor are kept and the
        /// factories run only for missing ones; a second call replaces nothing.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, 	Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
        	if (this._LazyLoader == null) {
           	this._LazyLoader = lazyLoader.Invoke();
            }

         	if (this._LoadInvoker == null) { 
            	this._LoadInvoker = loadInvoker.Invoke();
         	}

			if (this._ForceDetectChanges == null) {
            	this._ForceDetectChanges= forceDetectChanges.Invoke();
         	}
        }

        /// <summary>
        /// Afterwards the getters return the fields without loading and the setters skip change
        /// detection.
        /// </summary>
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
		/// RecordID is zeroed directly, with no change events and no change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
	    {
	        _RecordID = 0;
	    }

        #endregion
	}
}
