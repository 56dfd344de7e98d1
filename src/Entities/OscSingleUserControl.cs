/*
 * Represents a row of the OscSingleUserControl table that carries only its RecordID key and the
 * ChangeCtr Timestamp row version used as a concurrency token. Both setters raise PropertyChanging
 * and PropertyChanged around the assignment, then force change detection when a service is
 * attached. Services reach the entity through IEntityServices, which also exposes RecordID as
 * RealId and can zero it.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Table("OscSingleUserControl")]
	[Serializable]
	public class OscSingleUserControl : VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices
	{
		int _RecordID;
		byte[] _ChangeCtr;
		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void SendPropertyChanging()
		{
			if(PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// The instance is static and shared across all instances, and it is initialised before any
		/// instance exists, so its position after SendPropertyChanging does not matter.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if(PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		public OscSingleUserControl()
		{
		}
		
		public OscSingleUserControl(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		[Column("RecordID"), Key, Mapped]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				if(_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged(nameof(RecordID));

					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Column("ChangeCtr"), Timestamp, Mapped]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// For byte arrays, != compares references, so a new array with equal bytes still
				// triggers both events.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged(nameof(ChangeCtr));

					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		
		int IEntityServices.RealId
		{
			get
			{
				return this._RecordID;
			}
		}
		
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each factory runs only when its slot is empty, so repeated calls keep the first
			// services obtained.
			if(_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			if(_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}
			if(_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges();
			}
		}
		
		void IEntityServices.ClearServices()
		{
			// Only the service references are dropped; the data fields stay untouched.
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		
		void IEntityServices.ForceDetectChanges()
		{
			if(_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}
		
		void IEntityServices.ResetEntityId()
		{
			// Zeroes the key silently: no events fire and no detection is forced.
			_RecordID = default(int);
		}
		
	}
}
