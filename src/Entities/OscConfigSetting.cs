#pragma warning disable 1591
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity class which represents the entity 'OscConfigSetting'.<br/><br/>
	/// </summary>
	[global::System.Serializable]
	[global::System.ComponentModel.DataAnnotations.Schema.Table("OscConfigSetting")]
	public class OscConfigSetting : VALNEVIK.Huxley.Utilities.Context.IBusinessEntity
	{
		/// <summary>
		/// Holds the key the database assigns. RealId and ResetEntityId read and write this field
		/// directly, so neither of them raises change events.
		/// </summary>
		private int _RecordID;
		private byte[] _ChangeCtr;
		private string _Name;
		private string _Version;
		private string _ConfigData;
		/// <summary>
		/// The three service references are NonSerialized, so a deserialized copy has none of them
		/// until SetServices runs again. Until then ForceDetectChanges does nothing.
		/// </summary>
		[global::System.NonSerialized]
		protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[global::System.NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
		[global::System.NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		#region Class Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OscConfigSetting"/> class.
		/// </summary>
		public OscConfigSetting()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="OscConfigSetting"/> class.
		/// </summary>
		/// <param name="lazyLoader"></param>
		/// <param name="loadInvoker"></param>
		public OscConfigSetting(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			// Only the lazy loader and load invoker come in through this constructor.
			// _ForceDetectChanges stays null until SetServices supplies it.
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
			// The handler is null when nobody has subscribed. In that case the event is skipped
			// rather than invoked.
			if (this.PropertyChanging != null)
			{
				// One shared, static args instance with an empty property name is used for every
				// property. Listeners therefore learn that something is changing, but not which
				// property.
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
		/// Maps to the database column OscConfigSetting.RecordID of type System.Int32, 10 length, not nullable, signed.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Key]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID
		{
			get	{ return this._RecordID; }
			set
			{
				// Events and change detection only run when the value actually differs, so
				// assigning the same value does nothing.
				if (this._RecordID != value)
				{
					// The order matters. Changing is raised before the field is written so
					// listeners can still read the old value, and Changed is raised after the
					// write so they see the new one.
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscConfigSetting.ChangeCtr of type System.Byte[], nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Timestamp]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get	{ return this._ChangeCtr; }
			set
			{
				// Arrays are compared by reference. A different array with the same bytes counts
				// as a change and raises the events, while changing bytes inside the current array
				// raises nothing.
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
		/// Maps to the database column OscConfigSetting.Name of type System.String, 255 length, not nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Name")]
		public string Name
		{
			get	{ return this._Name; }
			set
			{
				if (this._Name != value)
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscConfigSetting.Version of type System.String, 255 length, not nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Version")]
		public string Version
		{
			get	{ return this._Version; }
			set
			{
				if (this._Version != value)
				{
					this.SendPropertyChanging();
					this._Version = value;
					this.SendPropertyChanged("Version");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscConfigSetting.ConfigData of type System.String, not nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ConfigData")]
		public string ConfigData
		{
			// No length limit is declared for this column, unlike Name and Version, which are
			// limited to 255.
			get	{ return this._ConfigData; }
			set
			{
				if (this._ConfigData != value)
				{
					this.SendPropertyChanging();
					this._ConfigData = value;
					this.SendPropertyChanged("ConfigData");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// The id of the entity as per the database, i.e. RecordID
		/// </summary>
		int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
		{
			// This returns the raw key. It is 0 until a key has been assigned, and it is 0 again
			// after ResetEntityId.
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
			// Each service is filled only when it is still null, so a service that is already set
			// is never replaced. When the field is null, the matching Func must be non-null or the
			// call throws NullReferenceException.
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
			// After this call, property setters still update the field and raise the events, but
			// change detection is no longer triggered.
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		/// <summary>
		/// Invoke the detect changes
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
		{
			// With no service attached, for example on a new or deserialized instance, this
			// silently does nothing.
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
			// This writes the field directly, so PropertyChanging and PropertyChanged are not
			// raised and change detection is not triggered for the reset.
			this._RecordID = default(int);
		}

		#endregion
	}

}
#pragma warning restore 1591
