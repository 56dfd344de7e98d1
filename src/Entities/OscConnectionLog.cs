#pragma warning disable 1591
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity class which represents the entity 'OscConnectionLog'.<br/><br/>
	/// </summary>
	[global::System.Serializable]
	[global::System.ComponentModel.DataAnnotations.Schema.Table("OscConnectionLog")]
	public class OscConnectionLog : VALNEVIK.Huxley.Utilities.Context.IBusinessEntity
	{
		/// <summary>
		/// Holds the key the database assigns. RealId and ResetEntityId use this field directly and
		/// raise no events.
		/// </summary>
		private int _RecordID;
		private byte[] _ChangeCtr;
		private DateTime _LogTimestamp;
		private int _Duration;
		private string _Details;
		private string _Status;
		/// <summary>
		/// These service references are not serialized, so a deserialized instance needs
		/// SetServices before its change detection works.
		/// </summary>
		[global::System.NonSerialized]
		protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[global::System.NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
		[global::System.NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		#region Class Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OscConnectionLog"/> class.
		/// </summary>
		public OscConnectionLog()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="OscConnectionLog"/> class.
		/// </summary>
		/// <param name="lazyLoader"></param>
		/// <param name="loadInvoker"></param>
		public OscConnectionLog(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			// Only two services are taken here. The change-detection service must come later from
			// SetServices.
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
				// Every property shares the same static args, whose property name is empty.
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
		/// Maps to the database column OscConnectionLog.RecordID of type System.Int32, 10 length, not nullable, signed.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Key]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID
		{
			get	{ return this._RecordID; }
			set
			{
				// Setting the same value is a no-op and raises no events.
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
		/// Maps to the database column OscConnectionLog.ChangeCtr of type System.Byte[], nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Timestamp]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get	{ return this._ChangeCtr; }
			set
			{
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
		/// Maps to the database column OscConnectionLog.LogTimestamp of type System.DateTime, not nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("LogTimestamp", TypeName = "datetime")]
		public DateTime LogTimestamp
		{
			get	{ return this._LogTimestamp; }
			set
			{
				// The range check runs only when the value differs from the current one. The
				// default DateTime that a new instance starts with is never checked until some
				// other value is assigned.
				if (this._LogTimestamp != value)
				{
					// check that the value being set is within the bounds of the SqlDateTime type.
					if (value < global::System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > global::System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
					{
						// The exception is thrown before any event or field write, so a rejected
						// date leaves the entity unchanged and no listener is notified. The column
						// is datetime, which cannot store dates before SqlDateTime.MinValue, so
						// DateTime.MinValue is rejected here.
						throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.DateValueOutOfBounds, "Invalid Date", value);
					}
					// Changing is raised before the write and Changed after it, so listeners see
					// the old value and then the new one.
					this.SendPropertyChanging();
					this._LogTimestamp = value;
					this.SendPropertyChanged("LogTimestamp");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscConnectionLog.Duration of type System.Int32, 10 length, not nullable, signed.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Duration")]
		public int Duration
		{
			// This field has no range check. Any int, including negative values, is accepted.
			get	{ return this._Duration; }
			set
			{
				if (this._Duration != value)
				{
					this.SendPropertyChanging();
					this._Duration = value;
					this.SendPropertyChanged("Duration");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscConnectionLog.Details of type System.String, nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Details")]
		public string Details
		{
			get	{ return this._Details; }
			set
			{
				// Null is allowed here because the column is nullable. Going from null to a
				// string, or back, counts as a change.
				if (this._Details != value)
				{
					this.SendPropertyChanging();
					this._Details = value;
					this.SendPropertyChanged("Details");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscConnectionLog.Status of type System.String, 255 length, not nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Status")]
		public string Status
		{
			get	{ return this._Status; }
			set
			{
				// The 255-length limit is only declared by the attribute. This setter does not
				// enforce it.
				if (this._Status != value)
				{
					this.SendPropertyChanging();
					this._Status = value;
					this.SendPropertyChanged("Status");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// The id of the entity as per the database, i.e. RecordID
		/// </summary>
		int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
		{
			// This returns the raw key, which is 0 for an instance that has no key yet or has been
			// reset.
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
			// Only missing services are filled in, and existing ones are kept. The Func for any
			// field that is still null must not be null.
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
			// After clearing, setters keep raising events but no longer trigger change detection.
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		/// <summary>
		/// Invoke the detect changes
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
		{
			// This does nothing when no service is attached.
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
			// The key is written without events or change detection.
			this._RecordID = default(int);
		}

		#endregion
	}

}
#pragma warning restore 1591
