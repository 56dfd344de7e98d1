using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EfCore = Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;






namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Represents an ContactLog entity.
	/// </summary>
    [Serializable]
    [Table("ContactLog")]
    public class ContactLog : BusinessObject, INotifyPropertyChanging, INotifyPropertyChanged, IBusinessEntity, IEntityServices, ISAPIContactLog, IContactLog 
	{
		/// <summary>
		/// Notes and ContactName start as empty strings rather than null, so a new log has non-null
		/// text before any value is assigned.
		/// </summary>
		private void OnCreated()
		{
			Notes = string.Empty;
			ContactName = string.Empty;
			// The entity subscribes to its own PropertyChanged event; OnPropertyChangedEvent is
			// therefore called after every mapped setter that changes a value.
			PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
		}

		#region Private Fields
		private int _RecordID;
		/// <summary>
		/// One shared args instance with an empty property name is used for every PropertyChanging
		/// call, so handlers cannot tell which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private byte[] _ChangeCtr;
		private int _CardRecordId;
		private string _Notes;
		private string _ContactName;
		private DateTime _ContactDate;
		private int _ElapseTime;
		private DateTime? _NextContactDate;

		private Card _Card;
		#endregion
        /// <summary>
        /// This event is raised when the entity is about to change.  You can handle this event to perform operations before the entity changes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// This event is raised when the entity has changed.  You can handle this event to perform operations after the entity changes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This member is used by the data context and you should not use it directly in your code.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        /// <summary>
        /// This member is used by the data context and you should not use it directly in your code.
        /// </summary>
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        /// <summary>
        /// This member is used by the data context and you should not use it directly in your code.
        /// </summary>
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// This method is raised before the entity has changed and it raises the PropertyChanging event.
        /// </summary>
        protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging.Invoke(this, emptyChangingEventArgs);
			}
		}

        /// <summary>
        /// This method is raised after the entity has changed and it raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The name of the changing property</param>
        protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

        /// <summary>
        /// Each service is set only while its field is null, so services passed to the constructor
        /// or set earlier are never replaced here.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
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
        /// Setting the key back to zero makes RealId and Id read zero until a new key is assigned.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }



		/// <summary>
		/// Initializes a new instance of the <see cref="ContactLog"/> class.
		/// </summary>
		public ContactLog()
		{
			_Card = null;
			this.OnCreated();
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ContactLog"/> class.
        /// </summary>
        /// <param name="lazyLoader">The <see cref="ILazyLoader"/> instance.</param>
        /// <param name="loadInvoker">The <see cref="ILoadInvoker"/> instance.</param>
        public ContactLog(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }


        /// <summary>
		/// Gets or sets the ContactLogRecordID.
		/// </summary>
		[Mapped]
        [Key]
        [Column("RecordID")]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				if ((_RecordID != value))
				{
					// Every mapped setter raises PropertyChanging, then writes the field, then
					// raises PropertyChanged, then forces change detection, and only when the
					// value really differs.
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets the ContactLogChangeCtr.
		/// </summary>
		[Mapped]
        [Timestamp]
        [Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// Arrays are compared by reference, so a new array with the same bytes still
				// counts as a change.
				if (_ChangeCtr!= value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets the ContactLogCardRecordId.
		/// </summary>
		[Mapped]
        [Column("CardRecordId")]
		public int CardRecordId
		{
			get
			{
				return _CardRecordId;
			}
			set
			{
				if ((_CardRecordId != value))
				{
					SendPropertyChanging();
					_CardRecordId = value;
					SendPropertyChanged("CardRecordId");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets the ContactLogNotes.
		/// </summary>
		[Mapped]
		[StringLength(4000)]
        [Column("Notes")]
		public string Notes
		{
			get
			{
				return _Notes;
			}
			set
			{
				if ((_Notes != value))
				{
					SendPropertyChanging();
					_Notes = value;
					SendPropertyChanged("Notes");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets the ContactLogContactName.
		/// </summary>
		[Mapped]
        [StringLength(255)]
        [Column("ContactName")]
		public string ContactName
		{
			get
			{
				return _ContactName;
			}
			set
			{
				if ((_ContactName != value))
				{
					SendPropertyChanging();
					_ContactName = value;
					SendPropertyChanged("ContactName");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets the ContactLogContactDate.
		/// </summary>
		[Mapped]
        [Column("ContactDate", TypeName = "datetime")]
		public DateTime ContactDate
		{
			get
			{
				return _ContactDate;
			}
			set
			{
				if (_ContactDate != value)
				{
					// Values outside the SQL datetime range (1753-01-01 to 9999-12-31) are
					// rejected before any event is raised, so a default DateTime of 0001-01-01
					// throws here.
					if ((value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue))
					{
						throw new HuxleyDataException(ExceptionCodes.Error_Log_SQL_Data_Range, "Invalid Date", value);
					}
					SendPropertyChanging();
					_ContactDate = value;
					SendPropertyChanged("ContactDate");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets the ContactLogElapseTime.
		/// </summary>
		[Mapped]
        [Column("ElapseTime")]
		public int ElapseTime
		{
			get
			{
				return _ElapseTime;
			}
			set
			{
				if ((_ElapseTime != value))
				{
					SendPropertyChanging();
					_ElapseTime = value;
					SendPropertyChanged("ElapseTime");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets the ContactLogNextContactDate.
		/// </summary>
		[Mapped]
        [Column("NextContactDate", TypeName = "datetime")]
		public DateTime? NextContactDate
		{
			get
			{
				return _NextContactDate;
			}
			set
			{
				if ((_NextContactDate != value))
				{
					// Null is always accepted; only a value outside the SQL datetime range is
					// rejected.
					if (value != null)
					{
						if ((value.Value < (DateTime)SqlDateTime.MinValue || value.Value > (DateTime)SqlDateTime.MaxValue))
						{
							throw new HuxleyDataException(ExceptionCodes.Error_Log_SQL_Data_Range, "Invalid Date", value);
						}
					}
					SendPropertyChanging();
					_NextContactDate = value;
					SendPropertyChanged("NextContactDate");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}



		/// <summary>
		/// Gets or sets the reference to the related <see cref="VALNEVIK.Huxley.BusinessLayer.Entities.Card"/>.
		/// </summary>
		[Mapped]
		public Card Card
		{
			get
			{
                // Each read asks the lazy loader to load Card, so reading this property can run a
                // load whenever a loader is present.
                if (this._LazyLoader != null) { _LazyLoader.Load(this, "Card"); }
                if (_LoadInvoker != null) { _LoadInvoker.Invoke(this._Card); }
                return _Card;
			}
			set
			{
				Card previousValue = this._Card;
				if ((previousValue != value))
				{
					SendPropertyChanging();
					
					// The backing field is cleared before the log is removed from the old card's
					// collection, so code that handles that removal sees this log with no card.
					if ((previousValue != null)) 
					{
						this._Card = null;
						previousValue.ContactLog.Remove(this);
					}

					this._Card = value;

					if ((value != null)) 
					{
						// The foreign key is written to the field directly and raises no
						// CardRecordId events. A card that has not been saved yet gives an id of
						// zero.
						value.ContactLog.Add(this);
                        _CardRecordId = ((IEntityServices)value).RealId;
					}
                    else
                    {
                        // Clearing the card also sets CardRecordId to zero, which does not point
                        // to any saved card.
                        _CardRecordId = 0;
                    }

					SendPropertyChanged("Card");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }


		#region Entity Equals/HashCode
		/// <summary>
		/// Id follows RecordID, so it is zero until the key is set and goes back to zero after
		/// ResetEntityId.
		/// </summary>
		public override int Id
		{
			get
			{
				return RecordID;
			}
		}
		#endregion

        /// <summary>
        /// Copy constructor - meets the requirements of the <see cref="IBusinessObject"/> interface.
        /// </summary>
        /// <param name="source">A source object.</param>
        protected ContactLog(ISAPIContactLog source)
            : this()
		{
            CopyEntity(source);
		}

        ISAPIContactLog ICloneable<ISAPIContactLog>.Clone()
        {
            return new ContactLog(this);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>An ISAPIContactLog cloned from this instance.</returns>
        public virtual ISAPIContactLog Clone()
        {
            return new ContactLog(this);
        }

        /// <summary>
        /// CardId is another name for CardRecordId; setting it goes through the same setter and
        /// raises its events.
        /// </summary>
        public int CardId
        {
            get { return CardRecordId; }
            set { CardRecordId = value; }
        }

        /// <summary>
        /// The object initializer writes the backing fields directly, so no change events,
        /// date-range checks or change detection run. The casts throw if a value on the dynamic
        /// object has another type.
        /// </summary>
        internal static ContactLog CreateFromDynamic(
            dynamic dynObj,
            Card card
        )
        {
            return new ContactLog
            {
                _RecordID = (int)dynObj.ContactLogRecordID,
                _ChangeCtr = (byte[])dynObj.ContactLogChangeCtr,
                _CardRecordId = (int)dynObj.ContactLogCardRecordId,
                _Notes = (string)dynObj.ContactLogNotes,
                _ContactName = (string)dynObj.ContactLogContactName,
                _ContactDate = (DateTime)dynObj.ContactLogContactDate,
                _ElapseTime = (int)dynObj.ContactLogElapseTime,
                _NextContactDate = (DateTime?)dynObj.ContactLogNextContactDate,
                
                _Card = card
            };
        }

	}
}
