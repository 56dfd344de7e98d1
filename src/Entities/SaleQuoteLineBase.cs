/*
 * Models one sale quote line as a change-tracked entity mapped to the SaleQuoteLine table, with a
 * Type discriminator fixed when the line is built. Each mapped setter ignores unchanged values;
 * otherwise it raises PropertyChanging, stores the value, raises PropertyChanged and asks the
 * IForceDetectChanges service to detect changes. The SaleQuote navigation keeps both sides in step
 * by moving the line between quotes' SaleQuoteLine collections and copying the quote's RealId into
 * ParentSaleQuoteId. Lazy loading and change detection use services supplied by a constructor or
 * by SetServices, and do nothing while those services are null.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    [Table("SaleQuoteLine")]
    public class SaleQuoteLineBase :
        BusinessObject,

		VALNEVIK.Huxley.Utilities.Context.IBusinessEntity,
		VALNEVIK.Huxley.Utilities.Context.IEntityServices,
		INotifyPropertyChanging,
		INotifyPropertyChanged,
	
        VALNEVIK.Huxley.BusinessLayer.API.ILine<SaleQuote>,
        VALNEVIK.Huxley.API.Core.ICloneable<SaleQuoteLineBase>,
        VALNEVIK.Huxley.BusinessLayer.API.IDescriptionLine,	
        ISAPISaleQuoteLineBase,
        ISaleQuoteLineBase,
        VALNEVIK.Huxley.BusinessLayer.API.IOrderedLine

    {
        [NonSerialized]
        public static IEnumerable<int> SaleQuoteLineBase_TypeIds = new List<int>{1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12}; 

		/// <summary>
		/// _Type is protected so derived constructors can set the discriminator directly, because
		/// the Type setter rejects any new value.
		/// </summary>
		protected Int32 _RecordID;
        private Byte[] _ChangeCtr;
        protected Int32 _Type;
        private System.String _Description;
        private Int32 _ParentSaleQuoteId;
        private Int32 _LineNumber;
        private SaleQuote _SaleQuote;
		

		/// <summary>
		/// These services are excluded from serialization and may stay null; every use is a
		/// null-conditional call, so an entity without them skips lazy loading and change
		/// detection.
		/// </summary>
		[NonSerialized]

        protected	Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader                _LazyLoader;
		[NonSerialized]

        protected	VALNEVIK.Huxley.Utilities.Context.ILoadInvoker                              _LoadInvoker;
		[NonSerialized]

		protected   VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges						_ForceDetectChanges;

        /// <summary>
        /// _parent is separate from _SaleQuote: Parent writes only this field, while the SaleQuote
        /// setter also updates collections and the foreign key.
        /// </summary>
        private SaleQuote _parent;

        /// <summary>
        /// Subscribes OnPropertyChangedEvent to this instance's PropertyChanged, so every
        /// SendPropertyChanged call also reaches it.
        /// </summary>
        private void OnCreated()
        {
		    PropertyChanged += OnPropertyChangedEvent;
		}
		
		 static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);


        public SaleQuoteLineBase()
          : base()
        {
            _SaleQuote = null;
            // New lines default to the Sale discriminator; derived constructors overwrite _Type
            // afterwards.
            _Type = (int)VALNEVIK.Huxley.API.SaleQuoteLineType.Sale;
			this.OnCreated();
        }

        /// <summary>
        /// Chaining to this() first sets the default Type and the event subscription before the
        /// services are stored.
        /// </summary>
        public SaleQuoteLineBase(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
		    _LazyLoader = lazyLoader;
		    _LoadInvoker = loadInvoker;
        }


		[Mapped]
        [Key()]
        [Column("RecordID")]
        public Int32 RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
                // Unchanged values return early, so no events fire and no change detection is
                // requested.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

		[Mapped()]
		[System.ComponentModel.DataAnnotations.Timestamp()]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// Byte arrays compare by reference here, so a new array with the same contents
				// still counts as a change.
				if ( _ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		[Mapped()]
        [Column("Type")]
        public Int32 Type
        {
            get
            {
                return _Type;
            }
            set
            {
                // Assigning the current value does nothing and any other value throws, so the
                // discriminator can only come from constructors or CreateFromDynamic writing
                // _Type.
                if (_Type != value)
                {
		            throw new HuxleyDataException(ExceptionCodes.InvalidDiscriminatorValue, "Invalid Discriminator Value", value);
                }
            }
        }

		[Mapped()]
		[StringLength(1000)]
        [Column("Description")]
        public System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    SendPropertyChanging();
                    _Description = value;
                    SendPropertyChanged("Description");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

		[Mapped()]
        [Column("ParentSaleQuoteId")]
        public Int32 ParentSaleQuoteId
        {
            get
            {
                return _ParentSaleQuoteId;
            }
            set
            {
                // Writing the key here does not touch the SaleQuote navigation or any collection.
                if (_ParentSaleQuoteId != value)
                {
                    SendPropertyChanging();
                    _ParentSaleQuoteId = value;
                    SendPropertyChanged("ParentSaleQuoteId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

		[Mapped()]
        [Column("LineNumber")]
        public Int32 LineNumber
        {
            get
            {
                return _LineNumber;
            }
            set
            {
                if (_LineNumber != value)
                {
                    SendPropertyChanging();
                    _LineNumber = value;
                    SendPropertyChanged("LineNumber");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Unlike the other properties this has no [Mapped] or [Column] attribute; it is a plain
        /// auto-property on the object.
        /// </summary>
        DateTime? VALNEVIK.Huxley.API.Entities.Lines.IVoucherLineBase.Date { get; set; }



		[Mapped()]
		        public SaleQuote SaleQuote
        {
            get
            {


		    // Lets the lazy loader fill _SaleQuote if needed and passes the result to the load
		    // invoker before returning it; with neither service set, the field is returned as is.
		    _LazyLoader?.Load(this, "SaleQuote");
            _LoadInvoker?.Invoke(_SaleQuote);

				return _SaleQuote;

            }
            set
            {
                var previous_value = _SaleQuote;

				// Only a different object reference counts as a change; reassigning the same quote
				// does nothing.
				if (!object.ReferenceEquals(previous_value, value))
                {
					SendPropertyChanging();
                    
					if (previous_value != null)
                    {
					    // The field is cleared before the removal, so while the old quote's
					    // collection changes this line no longer points at it.
					    _SaleQuote = null;
						previous_value.SaleQuoteLine.Remove(this);
						
                    }
                    
					_SaleQuote = value;
                    
					if (value != null)
                    {
						value.SaleQuoteLine.Add(this);
						// Written to the backing field, so ParentSaleQuoteId raises no event of
						// its own.
						_ParentSaleQuoteId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
						
                    }
                    else
                    {
			            // Detaching sets the foreign key to 0.
			            _ParentSaleQuoteId = 0;
									
                    }
					SendPropertyChanged("SaleQuote");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        } // SaleQuote
	
		int VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}	
		
		[field: NonSerialized]
		public event PropertyChangingEventHandler   PropertyChanging;
		
		[field: NonSerialized]
		public event PropertyChangedEventHandler    PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
		    if ((PropertyChanging != null))
		    {
		        PropertyChanging(this, emptyChangingEventArgs);
		    }
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
		    if ((PropertyChanged != null)) 
		    {
		        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		    }
		}
		
		
		/// <summary>
		/// Only fills services that are still null, so services given to the constructor or an
		/// earlier call are kept and their factories are not invoked.
		/// </summary>
		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(	Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
		    if (_LazyLoader == null)
		    {
                _LazyLoader = lazyLoader();
		    }
		
		    if (_LoadInvoker == null)
		    {
                _LoadInvoker = loadInvoker();                                       
		    }
			if(_ForceDetectChanges == null)
			{
			      _ForceDetectChanges = forceDetectChanges();				
			}
		}
		
		/// <summary>
		/// After clearing, lazy loading and ForceDetectChanges become no-ops until SetServices runs
		/// again.
		/// </summary>
		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
		{
		    _LazyLoader      = null;
		    _LoadInvoker  = null;
			_ForceDetectChanges = null;			
		}
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }
    void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
		{
		    // Resets the key with no events or change detection, unlike the RecordID setter.
		    _RecordID = 0;
		}
		
		protected SaleQuoteLineBase(SaleQuoteLineBase source) : this()
		{
		    Copy(source);
		}
		
		SaleQuoteLineBase VALNEVIK.Huxley.API.Core.ICloneable<SaleQuoteLineBase>.Clone()
		{
			// This explicit clone always builds a SaleQuoteLineBase, whereas the ILine clone goes
			// through the virtual Clone that subclasses may override.
			return new SaleQuoteLineBase(this);
        }

        public SaleQuote             Parent
        {
            get { return _parent; }
            // Stores only _parent and calls the ResetParent hook; SaleQuote, ParentSaleQuoteId and
            // collections stay as they are, and no events fire.
            set 
            { 
                _parent = value;
                ResetParent(_parent);
            }					
        }

        VALNEVIK.Huxley.BusinessLayer.API.ILineCollection VALNEVIK.Huxley.BusinessLayer.API.ILine.Parent
        {
            get { return Parent; }
            // The cast throws InvalidCastException for a collection that is not a SaleQuote; null
            // passes through.
            set { Parent = (SaleQuote)value; }
        }

        VALNEVIK.Huxley.BusinessLayer.API.ILine VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.ILine>.Clone() => (VALNEVIK.Huxley.BusinessLayer.API.ILine)Clone();

        public virtual ISAPISaleQuoteLineBase Clone()
        {
            return new SaleQuoteLineBase(this);
        }
        public override int Id
        {
            get { return RecordID; }
        }
        /// <summary>
        /// Empty here; subclasses override it to react when Parent is set.
        /// </summary>
        protected virtual void ResetParent(SaleQuote newParent)
        {
        }
       	
		protected void Copy(SaleQuoteLineBase other)
		{
		    CopyEntity(other);
		}

        /// <summary>
        /// Sets both parent fields with no events, collection updates, ResetParent call or change
        /// to ParentSaleQuoteId.
        /// </summary>
        public void UpdateParent(SaleQuote quote)
        {
            _SaleQuote = quote;
            _parent = quote;
        }

        /// <summary>
        /// Copies values from a dynamically typed source straight into the backing fields,
        /// bypassing setters: no events fire, the Type check is skipped and SaleQuote is left
        /// unset; a missing member fails at run time through dynamic binding.
        /// </summary>
        protected static void CreateFromDynamic(SaleQuoteLineBase line, dynamic dynamicQuoteLine)
        {
            line._ChangeCtr = dynamicQuoteLine.ChangeCtr;
            line._Description = dynamicQuoteLine.Description;
            line._LineNumber = dynamicQuoteLine.LineNumber;
            line._ParentSaleQuoteId = dynamicQuoteLine.ParentSaleQuoteId;
            line._RecordID = dynamicQuoteLine.RecordID;
            line._Type = dynamicQuoteLine.Type;
           
        }
    }
}
