/*
 * Maps a PayrollHistory table row to an entity holding its key, a row-version counter and the
 * record id of a linked Card, plus a private Card navigation. Every setter follows one path: it
 * skips an unchanged value, raises PropertyChanging, stores the value, raises PropertyChanged and
 * then triggers the attached change-detection service. Loader, invoker and change-detection
 * services arrive through the constructor or SetServices and are dropped by ClearServices. While
 * they are null, Card reads return the cached field and setters skip change detection.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable()]
	[Table("PayrollHistory")]
	public class PayrollHistory : IBusinessEntity
	{
		#region Class Implementation 

		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging raise, so
		/// listeners cannot tell which property is about to change.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		int _RecordID;
		byte[] _ChangeCtr;
		int _EmpCardRecordId;

		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Excluded from serialization, so a serialized copy carries the link only as
		/// EmpCardRecordId.
		/// </summary>
		[NonSerialized]
		Card _Card;
		#region ILazyLoader support
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		#endregion
		#region ILoadInvoker support
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		#endregion
		#region Services support
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		#endregion
		#endregion
		/// <summary>
		/// Default constructor.
		///           /// </summary>

		public PayrollHistory()
		{
			_Card = null;

		}
		/// <summary>
		/// This constructor can be used when dependency injection is in effect.
		/// </summary>
		/// <param name="lazyLoader">The lazy loader to use</param>
		/// <param name="loadInvoker">The load invoker to use</param>
		public PayrollHistory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// Only the loader and invoker are injected here. The change-detection service stays
			// null until SetServices, which keeps these two because it fills only empty slots.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
			
		}
	


		[Mapped]
		[Key]
		[System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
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
	

	

		[Mapped]
		[Timestamp]
		[System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// This compares array references, not contents, so assigning a new array that
				// holds the same bytes still raises both events.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("EmpCardRecordId")]
		public int EmpCardRecordId
		{
			get { return _EmpCardRecordId; }
			set
			{
				if (_EmpCardRecordId != value)
				{
					SendPropertyChanging();
					_EmpCardRecordId = value;
					SendPropertyChanged("EmpCardRecordId");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
		

	#region Relationship properties

		[Mapped]
		Card Card
		{
			get
			{
				// Every read first asks the lazy loader to load Card, then passes the current
				// field to the load invoker. With neither service attached, the getter just
				// returns the cached field, which may be null.
				if (_LazyLoader != null) _LazyLoader.Load(this, "Card");
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_Card);
				return _Card;
			}
			set
			{
				if (_Card != value)
				{
					SendPropertyChanging();
					_Card = value;
					SendPropertyChanged("Card");
					if (value != null)
					{
					// Keeps the foreign key in step by writing the field directly, so no
					// EmpCardRecordId events fire. For example, a Card whose RecordID is 42 sets
					// EmpCardRecordId to 42, and clearing the Card sets it to 0.
					_EmpCardRecordId = ((IEntityServices)value).RealId;
					}
					else
					{
						_EmpCardRecordId = default(int);
					}
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}

	#endregion
		#region INotifyPropertyChanging Members

		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		#endregion

		#region INotifyPropertyChanged Members

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

    	#region ILazyLoad and IForceDetectChanges implementation

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each factory runs only when its slot is empty, so constructor-injected services are
			// kept; a null factory throws only when its slot needs filling.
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
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}
		/// <summary>
		/// Zeroes the key field directly, bypassing the setter, so no events are raised and change
		/// detection is not triggered.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = default(int);
		}
		int IEntityServices.RealId
		{
			get
			{
				return this._RecordID;
			}
		}
		#endregion
	}
}
