/*
 * Represents one row of the OscSignatory table: a Name and an Identifier of at most 255 characters
 * each, plus integer Status and AttemptsRemaining. Rows are keyed by RecordID, with ChangeCtr as
 * the Timestamp concurrency token. Each setter ignores assignments of an equal value; otherwise it
 * raises PropertyChanging, stores the value, raises PropertyChanged with the property name and
 * forces change detection through the IEntityServices implementation. The lazy loader, load
 * invoker and change-detection service live in non-serialized fields that SetServices fills and
 * ClearServices empties.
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
	[Table("OscSignatory")]
	[Serializable]
	public class OscSignatory : VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices
	{
		int _RecordID;
		byte[] _ChangeCtr;
		string _Name;
		string _Identifier;
		int _Status;
		int _AttemptsRemaining;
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
		public OscSignatory()
		{
		}
		
		/// <summary>
		/// This constructor sets only two services, and _ForceDetectChanges stays null until
		/// SetServices supplies it, so setters called before that raise events but force no
		/// detection.
		/// </summary>
		public OscSignatory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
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
				// For byte arrays, != compares references, so a new array holding identical bytes
				// still counts as a change.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged(nameof(ChangeCtr));

					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Column("Name"), StringLength(255), Mapped]
		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				// String inequality compares content, so assigning an equal string from another
				// source changes nothing and raises no events.
				if(_Name != value)
				{
					SendPropertyChanging();
					_Name = value;
					SendPropertyChanged(nameof(Name));

					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Column("Identifier"), StringLength(255), Mapped]
		public string Identifier
		{
			get
			{
				return _Identifier;
			}
			set
			{
				if(_Identifier != value)
				{
					SendPropertyChanging();
					_Identifier = value;
					SendPropertyChanged(nameof(Identifier));

					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Column("Status"), Mapped]
		public int Status
		{
			get
			{
				return _Status;
			}
			set
			{
				if(_Status != value)
				{
					SendPropertyChanging();
					_Status = value;
					SendPropertyChanged(nameof(Status));

					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Column("AttemptsRemaining"), Mapped]
		public int AttemptsRemaining
		{
			get
			{
				return _AttemptsRemaining;
			}
			set
			{
				// For example, going from 3 to 3 returns at once, while going from 3 to 2 raises
				// both events and then forces detection.
				if(_AttemptsRemaining != value)
				{
					SendPropertyChanging();
					_AttemptsRemaining = value;
					SendPropertyChanged(nameof(AttemptsRemaining));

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
		
		/// <summary>
		/// After clearing, setters still raise events, but ForceDetectChanges finds no service and
		/// does nothing.
		/// </summary>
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
			// Sets RecordID back to 0 without events and leaves the other columns unchanged.
			_RecordID = default(int);
		}
		
	}
}
