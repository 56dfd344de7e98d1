/*
 * Represents one row of the OscProperty table as an entity that pairs an integer PropertyKey with
 * a string PropertyValue. Rows are identified by RecordID and guarded by the ChangeCtr row
 * version. Every setter follows the same order: it does nothing if the value is unchanged;
 * otherwise it raises PropertyChanging, stores the value, raises PropertyChanged and asks the
 * attached change-detection service to look again. Services are attached through IEntityServices
 * after construction or deserialization, and can be cleared again.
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
	[Table("OscProperty")]
	[Serializable]
	public class OscProperty : VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices
	{
		int _RecordID;
		byte[] _ChangeCtr;
		int _PropertyKey;
		string _PropertyValue;
		/// <summary>
		/// The events are not serialized, so handlers subscribed on one copy do not travel with a
		/// serialized entity.
		/// </summary>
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
		/// One shared instance with an empty property name is passed for every changing
		/// notification, so PropertyChanging handlers cannot tell which property is about to
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if(PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// All three services are excluded from serialization, so a deserialized entity has them
		/// null until SetServices runs; until then, setters skip change detection.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		public OscProperty()
		{
		}
		
		public OscProperty(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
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
				// For byte arrays, != compares references, so assigning a new array with the same
				// bytes still raises both events.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged(nameof(ChangeCtr));

					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Column("PropertyKey"), Mapped]
		public int PropertyKey
		{
			get
			{
				return _PropertyKey;
			}
			set
			{
				if(_PropertyKey != value)
				{
					SendPropertyChanging();
					_PropertyKey = value;
					SendPropertyChanged(nameof(PropertyKey));

					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Column("PropertyValue"), Mapped]
		public string PropertyValue
		{
			get
			{
				return _PropertyValue;
			}
			set
			{
				if(_PropertyValue != value)
				{
					SendPropertyChanging();
					_PropertyValue = value;
					SendPropertyChanged(nameof(PropertyValue));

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
			// Only slots that are still null are filled, and a factory is invoked only for such a
			// slot, so services passed to the constructor are kept.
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
			// Writes the field directly, so no change events fire and change detection is not
			// forced.
			_RecordID = default(int);
		}
		
	}
}
