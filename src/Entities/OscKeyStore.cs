#pragma warning disable 1591
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity class which represents the entity 'OscKeyStore'.<br/><br/>
	/// </summary>
	[global::System.Serializable]
	[global::System.ComponentModel.DataAnnotations.Schema.Table("OscKeyStore")]
	public class OscKeyStore : VALNEVIK.Huxley.Utilities.Context.IBusinessEntity
	{
		/// <summary>
		/// Holds the key the database assigns. It is reset through ResetEntityId without raising
		/// events.
		/// </summary>
		private int _RecordID;
		private byte[] _ChangeCtr;
		/// <summary>
		/// Stored as a nullable byte array. Only replacing the whole array is seen as a change.
		/// </summary>
		private byte[] _Buffer;
		/// <summary>
		/// These services are not serialized and must be supplied again with SetServices after
		/// deserialization.
		/// </summary>
		[global::System.NonSerialized]
		protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[global::System.NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
		[global::System.NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		#region Class Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OscKeyStore"/> class.
		/// </summary>
		public OscKeyStore()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="OscKeyStore"/> class.
		/// </summary>
		/// <param name="lazyLoader"></param>
		/// <param name="loadInvoker"></param>
		public OscKeyStore(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			// Change detection is not wired up by this constructor. Only SetServices provides it.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#region Events

		[field:global::System.NonSerialized]
		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		[field:global::System.NonSerialized]
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Sends the 'property changing' event.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if (this.PropertyChanging != null)
			{
				// A single static args instance with an empty property name is shared by all
				// properties.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Sends the 'property changed' event.
		/// </summary>
		protected virtual void SendPropertyChanged( String propertyName )
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		[field: global::System.NonSerialized]
		private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

		#endregion

		#region Class Property Declarations

		/// <summary>
		/// 
		/// Maps to the database column OscKeyStore.RecordID of type System.Int32, 10 length, not nullable, signed.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Key]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID
		{
			get	{ return this._RecordID; }
			set
			{
				// Events fire only when the value differs from the current one.
				if (this._RecordID != value)
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscKeyStore.ChangeCtr of type System.Byte[], nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Timestamp]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get	{ return this._ChangeCtr; }
			set
			{
				// Arrays are compared by reference, so an equal-content new array still counts as
				// a change.
				if (this._ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscKeyStore.Buffer of type System.Byte[], nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Buffer")]
		public byte[] Buffer
		{
			get	{ return this._Buffer; }
			set
			{
				// The comparison is by reference. Writing into the current array in place raises
				// no events and does not trigger change detection.
				if (this._Buffer != value)
				{
					this.SendPropertyChanging();
					this._Buffer = value;
					this.SendPropertyChanged("Buffer");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// The id of the entity as per the database, i.e. RecordID
		/// </summary>
		int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
		{
			// This is 0 until a key is assigned and 0 again after ResetEntityId.
			get	{ return this._RecordID; }
		}
		
		#endregion

		#region Class Methods

		/// <summary>
		/// Set the services required for the entity, by passing in Funcs which return them
		/// </summary>
		/// <param name="lazyLoader"></param>
		/// <param name="loadInvoker"></param>
		/// <param name="forceDetectChanges"></param>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(
			Func<global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader = null,
			Func<global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker = null,
			Func<global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges = null)
		{	
			// A service that is already set is never overwritten. The Func for any missing service
			// must be non-null.
			if (this._LazyLoader == null)
				this._LazyLoader = lazyLoader();
			if (this._LoadInvoker == null)
				this._LoadInvoker = loadInvoker();
			if (this._ForceDetectChanges == null)
				this._ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// Clear the services
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
		{
			// Setters keep notifying listeners after this, but they no longer trigger change
			// detection.
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		/// <summary>
		/// Invoke the detect changes
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
		{
			// This is a silent no-op when no service is attached.
			if (this._ForceDetectChanges != null)
			{
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Resets the entity's id
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
		{
			// The key is reset without raising property events.
			this._RecordID = default(int);
		}

		#endregion
	}

}
#pragma warning restore 1591
