/*
 * Represents one row of the SyncInformation table: an integer key, a timestamp concurrency column
 * and an integer status. Each setter acts only when the value differs: it raises PropertyChanging,
 * stores the value, raises PropertyChanged with the property name, then asks the injected change
 * detector to check the entity. The lazy loader, load invoker and change detector live in
 * non-serialized fields. They are filled by the two-argument constructor or by SetServices and
 * dropped by ClearServices. While no detector is set, the change check does nothing.
 */
using System;
using System.ComponentModel;
using VALNEVIK.Huxley.Utilities.Context;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities 
{
	[Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("SyncInformation")]
	public class SyncInformation : IBusinessEntity
	{
		private int _RecordID;
		/// <summary>
		/// The setter compares this field by reference, so assigning a new array with the same
		/// bytes still counts as a change and raises both events.
		/// </summary>
		private byte[] _ChangeCtr;
		private int _SyncStatus;
		public SyncInformation() 
		{
		}
		/// <summary>
		/// Supplies only the loader and invoker. The change detector stays null until SetServices
		/// runs, so setters called before that skip change detection.
		/// </summary>
		public SyncInformation(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
		    : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set 
			{
				if(_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set 
			{
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("SyncStatus")]
		public int SyncStatus
		{
			get { return _SyncStatus; }
			set 
			{
				if(_SyncStatus != value)
				{
					SendPropertyChanging();
					_SyncStatus = value;
					SendPropertyChanged("SyncStatus");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		int IEntityServices.RealId { get { return _RecordID; } }
		/// <summary>
		/// Occurs before a property value changes.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// One shared instance with an empty name is passed for every property, so PropertyChanging
		/// handlers cannot tell which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Raises the PropertyChanging event. 
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if(PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		/// <summary>
		/// Raises the PropertyChanged event. 
		/// </summary>
		/// <param name="propertyName">The name of the changed property.</param>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if(PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		
		/// <summary>
		/// These services are non-serialized, as are the event fields, so after deserialization all
		/// of them are null until SetServices is called again.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		/// <summary>
		/// Sets the entity services.
		/// </summary>
		void IEntityServices.SetServices(
		    Func<ILazyLoader> lazyLoader,
		    Func<ILoadInvoker> loadInvoker,
            Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each service is set only when still null, so services given through the constructor
			// are kept and their factory is never invoked.
			if (_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			if (_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}
            if (_ForceDetectChanges == null)
            {
                _ForceDetectChanges = forceDetectChanges();
            }
		}
		/// <summary>
		/// Clear the services.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		/// <summary>
		/// Force a check for changes.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
		}
		/// <summary>
		/// Resets the entity id.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, so no change events are raised and no change check is
			// made.
			_RecordID = 0;
		}
	}
}
