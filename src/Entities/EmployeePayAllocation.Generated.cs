/*
 * Defines the persisted EmployeePayAllocation entity, mapped to its table, with change-notifying
 * scalar properties and two navigation properties, BankingDetails and Card. A setter that changes
 * a value raises PropertyChanging, stores it, raises PropertyChanged with the property name, then
 * asks the change-detection service to run. Navigation getters call an optional lazy loader and
 * load invoker before returning the field, and navigation setters keep the other side's collection
 * and the matching foreign key in step. Services arrive through the constructor or SetServices and
 * are removed by ClearServices; while they are null, loading and forced detection are skipped.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.SqlTypes;
using System.ServiceModel;
using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.ValidationFramework;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    [Table("EmployeePayAllocation")]
    public partial class EmployeePayAllocation : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, IEmployeePayAllocation, ISAPIEmployeePayAllocation
    {
        /// <summary>
        /// Backing fields for the mapped columns; the row loader and the navigation setters write
        /// these directly to bypass notifications.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _EmployeeId;
        private int _AllocationType;
        private decimal _AllocationAmount;
        private int _BankingDetailsId;
        private int _AllocationIndex;

        private BankingDetails _BankingDetails;

        private Card _Card;

        /// <summary>
        /// These services are not serialized, so a deserialized instance has none until SetServices
        /// runs.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Subscribes the entity's own OnPropertyChangedEvent handler to PropertyChanged; all three
        /// constructors reach this through the parameterless one.
        /// </summary>
        private void OnCreated()
        {
			this.PropertyChanged += OnPropertyChangedEvent;
        }

		/// <summary>
		/// One shared args instance is reused for every PropertyChanging notification, so listeners
		/// cannot learn from it which property is changing.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        #region Constructors
		public EmployeePayAllocation() : base()
		{
            _BankingDetails=null;
            _Card=null;
            OnCreated();
		}

		/// <summary>
		/// The change-detection service is not set here; SetServices later fills only the services
		/// that are still null, so these two are kept.
		/// </summary>
		public EmployeePayAllocation(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Copy constructor behind Clone: after CopyEntity, the value object and the banking
		/// details entity are each replaced by the result of their own Clone call.
		/// </summary>
		protected EmployeePayAllocation(EmployeePayAllocation other) : this()
		{
            this.CopyEntity(other);
            // The cast requires the source's value object to be a BankingDetailsVO; any other
            // IBankingDetails implementation throws InvalidCastException here.
            if (other._bankingDetailsVO != null)
                _bankingDetailsVO = ((BankingDetailsVO)other._bankingDetailsVO).Clone();
			// Reading other.BankingDetails runs the source's lazy loader if it has one; assigning
			// through the setter adds the copy to the cloned entity's collection and sets its
			// BankingDetailsId.
			if(other.BankingDetails != null)
			{
                this.BankingDetails = other.BankingDetails.Clone();
			}
		}
        #endregion Constructors

        #region Properties

        [Mapped]
        [Key]
		[Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                // Setters act only on a real change: assigning the current value raises no events
                // and forces no change detection.
                if (_RecordID != value)
                {
                  SendPropertyChanging();
                  _RecordID = value;
                  SendPropertyChanged("RecordID");
                  ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Timestamp]
		[Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // For the byte array this compares references, so a new array with identical
                // contents still counts as a change.
                if (_ChangeCtr != value)
                {
                  SendPropertyChanging();
                  _ChangeCtr = value;
                  SendPropertyChanged("ChangeCtr");
                  ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
		[Column("EmployeeId")]
        public int EmployeeId
        {
            get { return _EmployeeId; }
            set
            {
                if (_EmployeeId != value)
                {
                  SendPropertyChanging();
                  _EmployeeId = value;
                  SendPropertyChanged("EmployeeId");
                  ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
		[Column("AllocationType")]
        public int AllocationType
        {
            get { return _AllocationType; }
            set
            {
                if (_AllocationType != value)
                {
                  SendPropertyChanging();
                  _AllocationType = value;
                  SendPropertyChanged("AllocationType");
                  ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
		[Column("AllocationAmount")]
        public decimal AllocationAmount
        {
            get { return _AllocationAmount; }
            set
            {
                if (_AllocationAmount != value)
                {
                  // The amount is checked against a SQL decimal of precision 19 and scale 6; the
                  // converted value is discarded, and only whether conversion throws matters.
                  try
                  {
                    SqlDecimal x = new SqlDecimal(value);
                    // With 6 decimal places reserved, 13 digits remain before the point:
                    // 1234567890123.5m passes, while 12345678901234m needs 14 and throws.
                    x = SqlDecimal.ConvertToPrecScale(x, 19, 6);
                  }
                  catch (Exception ex)
                  {
                    // Any failure is rethrown with the too-large code and the original as inner
                    // exception, and the field keeps its old value because nothing was assigned
                    // yet.
                    throw new HuxleyDataException(ExceptionCodes.Database_CalculatedValueTooLarge, ex);
                  }
                  SendPropertyChanging();
                  _AllocationAmount = value;
                  SendPropertyChanged("AllocationAmount");
                  ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
		[Column("BankingDetailsId")]
        public int BankingDetailsId
        {
            get { return _BankingDetailsId; }
            set
            {
                if (_BankingDetailsId != value)
                {
                  SendPropertyChanging();
                  _BankingDetailsId = value;
                  SendPropertyChanged("BankingDetailsId");
                  ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
		[Column("AllocationIndex")]
        public int AllocationIndex
        {
            get { return _AllocationIndex; }
            set
            {
                if (_AllocationIndex != value)
                {
                  SendPropertyChanging();
                  _AllocationIndex = value;
                  SendPropertyChanged("AllocationIndex");
                  ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public BankingDetails BankingDetails
        {
            get
            {
                // Every read, not only the first, calls the lazy loader when set, then passes the
                // current field to the load invoker; with neither set the field is simply
                // returned.
                if( (object)this._LazyLoader != null )
                {
                    this._LazyLoader.Load( this, "BankingDetails" );
                }
                if( (object)this._LoadInvoker != null )
                {
                    this._LoadInvoker.Invoke( this._BankingDetails );
                }
                return this._BankingDetails;
            }
            set
            {
                BankingDetails previous = this._BankingDetails;
                // Reference comparison: assigning the same instance does nothing, while a
                // different but equal object counts as a change.
                if ( (object)previous != (object)value )
                {
                    this.SendPropertyChanging();
                    if(previous!=null)
                    {
                        // The field is emptied before removal from the old owner's collection, so
                        // the link is already gone on this side during that call.
                        this._BankingDetails = null;
                        previous.EmployeePayAllocation.Remove(this);
                    }
                    this._BankingDetails = value;
                    if( value != null )
                    {
                        value.EmployeePayAllocation.Add(this);
                        // The foreign key is written directly from the new owner's RealId,
                        // bypassing the BankingDetailsId setter and its events: an owner with
                        // RealId 42 gives 42, and null gives 0.
                        this._BankingDetailsId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._BankingDetailsId = 0;
                    }
                    this.SendPropertyChanged( "BankingDetails" );
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public Card Card
        {
            get
            {
                if( (object)this._LazyLoader != null )
                {
                    this._LazyLoader.Load( this, "Card" );
                }
                if( (object)this._LoadInvoker != null )
                {
                    this._LoadInvoker.Invoke( this._Card );
                }
                return this._Card;
            }
            set
            {
                Card previous = this._Card;
                if ( (object)previous != (object)value )
                {
                    this.SendPropertyChanging();
                    if(previous!=null)
                    {
                        this._Card = null;
                        previous.EmployeePayAllocation.Remove(this);
                    }
                    this._Card = value;
                    if( value != null )
                    {
                        value.EmployeePayAllocation.Add(this);
                        // Card drives EmployeeId: attaching a card whose RealId is 7 sets
                        // EmployeeId to 7 without raising EmployeeId change events.
                        this._EmployeeId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._EmployeeId = 0;
                    }
                    this.SendPropertyChanged( "Card" );
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Returns the raw record id without lazy loading or events, the same kind of value the
        /// navigation setters read from BankingDetails and Card.
        /// </summary>
        int IEntityServices.RealId
		{
		    get { return this._RecordID; }
		}

        #endregion Properties
        #region Events

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Handlers are checked for null first, so an entity with no subscribers raises nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
		   if (this.PropertyChanging != null)
		   {
		      this.PropertyChanging(this, emptyChangingEventArgs);
		   }
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
		   if (this.PropertyChanged != null)
		   {
		      this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		   }
		}
	    #endregion Events
        #region Services

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
            // Each factory is called only for a service that is still null, so existing services
            // survive and a second SetServices call replaces nothing.
            if((object)this._LazyLoader==null)
            {
				this._LazyLoader = lazyLoader();
            }
            if((object)this._LoadInvoker==null)
            {
				this._LoadInvoker = loadInvoker();
            }
            if((object)this._ForceDetectChanges==null)
            {
				this._ForceDetectChanges = forceDetectChanges();
            }
		}

		/// <summary>
		/// Afterwards navigation getters stop loading and setters stop forcing change detection
		/// until SetServices runs again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		/// <summary>
		/// Does nothing when no change-detection service is set, as after any of the constructors
		/// alone.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
            if((object)_ForceDetectChanges!=null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
		}

        /// <summary>
        /// Zeroes the key field directly, raising no change events and forcing no change detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
		{
            this._RecordID = 0;
		}
	    #endregion Services

    }
}
