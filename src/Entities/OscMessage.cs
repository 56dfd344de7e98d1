#pragma warning disable 1591
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity class which represents the entity 'OscMessage'.<br/><br/>
	/// </summary>
	[global::System.Serializable]
	[global::System.ComponentModel.DataAnnotations.Schema.Table("OscMessage")]
	public class OscMessage : VALNEVIK.Huxley.Utilities.Context.IBusinessEntity
	{
		/// <summary>
		/// Holds the key the database assigns. RealId and ResetEntityId access it directly.
		/// </summary>
		private int _RecordID;
		private byte[] _ChangeCtr;
		private bool _IsVisible;
		private bool _IsOutbox;
		private int _Status;
		private int _Type;
		private DateTime _MessageTimestamp;
		private string _MessageGuid;
		private int _ReceivedSeqNumber;
		private int _SentSeqNumber;
		/// <summary>
		/// Amount has to fit SQL decimal precision 19 and scale 6. The setter enforces this.
		/// </summary>
		private decimal _Amount;
		private string _ReferenceNumber;
		private string _ReferenceText;
		private byte[] _Contents;
		private int _UncompressedSize;
		private int _CompressedSize;
		/// <summary>
		/// These services are not serialized, so change detection stays inactive after
		/// deserialization until SetServices runs.
		/// </summary>
		[global::System.NonSerialized]
		protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[global::System.NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
		[global::System.NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		#region Class Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OscMessage"/> class.
		/// </summary>
		public OscMessage()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="OscMessage"/> class.
		/// </summary>
		/// <param name="lazyLoader"></param>
		/// <param name="loadInvoker"></param>
		public OscMessage(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			// Only the lazy loader and load invoker are set here. The change-detection service
			// comes from SetServices.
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
				// The same static, empty-named args instance is used for every property.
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
		/// Maps to the database column OscMessage.RecordID of type System.Int32, 10 length, not nullable, signed.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Key]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID
		{
			get	{ return this._RecordID; }
			set
			{
				// Setting the same value is a no-op.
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
		/// Maps to the database column OscMessage.ChangeCtr of type System.Byte[], nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Timestamp]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get	{ return this._ChangeCtr; }
			set
			{
				// This is a reference comparison, so a new array with identical bytes still raises
				// events.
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
		/// Maps to the database column OscMessage.IsVisible of type System.Boolean, not nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("IsVisible")]
		public bool IsVisible
		{
			get	{ return this._IsVisible; }
			set
			{
				if (this._IsVisible != value)
				{
					this.SendPropertyChanging();
					this._IsVisible = value;
					this.SendPropertyChanged("IsVisible");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscMessage.IsOutbox of type System.Boolean, not nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("IsOutbox")]
		public bool IsOutbox
		{
			get	{ return this._IsOutbox; }
			set
			{
				if (this._IsOutbox != value)
				{
					this.SendPropertyChanging();
					this._IsOutbox = value;
					this.SendPropertyChanged("IsOutbox");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscMessage.Status of type System.Int32, 10 length, not nullable, signed.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Status")]
		public int Status
		{
			get	{ return this._Status; }
			set
			{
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
		/// 
		/// Maps to the database column OscMessage.Type of type System.Int32, 10 length, not nullable, signed.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Type")]
		public int Type
		{
			get	{ return this._Type; }
			set
			{
				if (this._Type != value)
				{
					this.SendPropertyChanging();
					this._Type = value;
					this.SendPropertyChanged("Type");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscMessage.MessageTimestamp of type System.DateTime, not nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("MessageTimestamp", TypeName = "datetime")]
		public DateTime MessageTimestamp
		{
			get	{ return this._MessageTimestamp; }
			set
			{
				// The bounds check runs only for a changed value. The default DateTime of a new
				// instance is not checked until another value is assigned.
				if (this._MessageTimestamp != value)
				{
					// check that the value being set is within the bounds of the SqlDateTime type.
					if (value < global::System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > global::System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
					{
						// Throwing here happens before any event or write, so the entity keeps its
						// old timestamp. Values outside the SQL datetime range, such as
						// DateTime.MinValue, end up here.
						throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.DateValueOutOfBounds, "Invalid Date", value);
					}
					this.SendPropertyChanging();
					this._MessageTimestamp = value;
					this.SendPropertyChanged("MessageTimestamp");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscMessage.MessageGuid of type System.String, 255 length, not nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("MessageGuid")]
		public string MessageGuid
		{
			get	{ return this._MessageGuid; }
			set
			{
				// The 255-length limit comes from the attribute only and is not checked in this
				// setter.
				if (this._MessageGuid != value)
				{
					this.SendPropertyChanging();
					this._MessageGuid = value;
					this.SendPropertyChanged("MessageGuid");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscMessage.ReceivedSeqNumber of type System.Int32, 10 length, not nullable, signed.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ReceivedSeqNumber")]
		public int ReceivedSeqNumber
		{
			get	{ return this._ReceivedSeqNumber; }
			set
			{
				// No ordering or range rule is enforced on sequence numbers here. Any int is
				// accepted.
				if (this._ReceivedSeqNumber != value)
				{
					this.SendPropertyChanging();
					this._ReceivedSeqNumber = value;
					this.SendPropertyChanged("ReceivedSeqNumber");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscMessage.SentSeqNumber of type System.Int32, 10 length, not nullable, signed.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("SentSeqNumber")]
		public int SentSeqNumber
		{
			get	{ return this._SentSeqNumber; }
			set
			{
				if (this._SentSeqNumber != value)
				{
					this.SendPropertyChanging();
					this._SentSeqNumber = value;
					this.SendPropertyChanged("SentSeqNumber");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscMessage.Amount of type System.Decimal, not nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Amount")]
		public decimal Amount
		{
			get	{ return this._Amount; }
			set
			{
				// Validation is skipped when the value is unchanged. A new instance starts at 0,
				// which always fits.
				if (this._Amount != value)
				{
					// ConvertToPrecScale is used only as a check and its result is discarded, so
					// the stored value keeps its original scale. For example, 12.5 fits precision
					// 19 and scale 6 and is accepted unchanged. A value with more than 13 integer
					// digits fails, because 19 - 6 = 13.
					try
					{
						// check that the value being set is within the allowable scale and precision
						global::System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch (Exception ex)
					{
						// The value being set is too large or small to match the required scale and precision so throw a standard HuxleyDataException
						throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.DateValueOutOfBounds, ex);
					}

					// This point is reached only after the precision check has passed. A failing
					// value throws before any event, so the old amount is kept.
					this.SendPropertyChanging();
					this._Amount = value;
					this.SendPropertyChanged("Amount");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscMessage.ReferenceNumber of type System.String, 255 length, not nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ReferenceNumber")]
		public string ReferenceNumber
		{
			get	{ return this._ReferenceNumber; }
			set
			{
				if (this._ReferenceNumber != value)
				{
					this.SendPropertyChanging();
					this._ReferenceNumber = value;
					this.SendPropertyChanged("ReferenceNumber");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscMessage.ReferenceText of type System.String, 255 length, not nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ReferenceText")]
		public string ReferenceText
		{
			get	{ return this._ReferenceText; }
			set
			{
				if (this._ReferenceText != value)
				{
					this.SendPropertyChanging();
					this._ReferenceText = value;
					this.SendPropertyChanged("ReferenceText");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscMessage.Contents of type System.Byte[], nullable.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Contents")]
		public byte[] Contents
		{
			get	{ return this._Contents; }
			set
			{
				// Arrays are compared by reference. In-place edits to the current array are not
				// detected.
				if (this._Contents != value)
				{
					this.SendPropertyChanging();
					this._Contents = value;
					this.SendPropertyChanged("Contents");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscMessage.UncompressedSize of type System.Int32, 10 length, not nullable, signed.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("UncompressedSize")]
		public int UncompressedSize
		{
			get	{ return this._UncompressedSize; }
			set
			{
				// The two size fields are independent ints, and nothing here ties them to the
				// length of Contents.
				if (this._UncompressedSize != value)
				{
					this.SendPropertyChanging();
					this._UncompressedSize = value;
					this.SendPropertyChanged("UncompressedSize");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// 
		/// Maps to the database column OscMessage.CompressedSize of type System.Int32, 10 length, not nullable, signed.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("CompressedSize")]
		public int CompressedSize
		{
			get	{ return this._CompressedSize; }
			set
			{
				if (this._CompressedSize != value)
				{
					this.SendPropertyChanging();
					this._CompressedSize = value;
					this.SendPropertyChanged("CompressedSize");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// The id of the entity as per the database, i.e. RecordID
		/// </summary>
		int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
		{
			// This returns the raw key, which is 0 when the instance has no key yet or has been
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
			// Only services that are still null get filled. The corresponding Func must be
			// non-null in that case.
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
			// After this call, property changes still raise events but no longer trigger change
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
			// The key is reset directly, without raising events or triggering change detection.
			this._RecordID = default(int);
		}

		#endregion
	}

}
#pragma warning restore 1591
