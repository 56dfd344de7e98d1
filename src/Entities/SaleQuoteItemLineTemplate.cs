using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Query;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Utilities;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	// __LLBLGENPRO_USER_CODE_REGION_START AdditionalNamespaces
	// __LLBLGENPRO_USER_CODE_REGION_END
	/// <summary>Entity class which represents the entity 'SaleQuoteItemLineTemplate'. </summary>
	// __LLBLGENPRO_USER_CODE_REGION_START AdditionalClassAttributes
	// __LLBLGENPRO_USER_CODE_REGION_END
	[Serializable]
    public class SaleQuoteItemLineTemplate : SaleQuoteFinancialLineTemplate, VALNEVIK.Huxley.Services.API.Templates.ISAPISaleQuoteItemLineTemplate, VALNEVIK.Huxley.API.Entities.Lines.ISaleQuoteFinancialLineTemplate, VALNEVIK.Huxley.API.Entities.Lines.ISaleQuoteItemLineTemplate, VALNEVIK.Huxley.API.Entities.Lines.IItemLine
	{
		#region Class Member Declarations
        private decimal _UnitCount;
        private string _UnitOfMeasure;
        private decimal _UnitAmount;
        private decimal _UnitAmountForeign;
        private decimal _PercentDiscount;
        private Nullable<int> _ItemId;
        /// <summary>
        /// The Item reference is not serialized, so after deserialization only ItemId remains and
        /// Item starts out null until it is loaded again.
        /// </summary>
        [NonSerialized]
        private Item _Item;
        /// <summary>
        /// Not serialized; OnDeserialized rebuilds this wrapper, and the Amount accessor also
        /// creates it on first use.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _amount;
        [NonSerialized]
        private IMutableAmount _unitAmount;
		#endregion

		
		#region Instance constructor
		
	    private void OnCreated()
		{
		  // The handler is subscribed before Amount is set, so it also sees that initial
		  // assignment.
		  PropertyChanged += OnPropertyChangedEvent;
		  // This assignment goes through the Amount property setter.
		  Amount = 0m;
		}

        /// <summary>Initializes a new instance of the <see cref="SaleQuoteItemLineTemplate"/> class.</summary>
		public SaleQuoteItemLineTemplate()
		{
			_Item = null;
			// This matches SaleQuoteItemLineTemplate_TypeId and marks the line kind in the shared
			// template hierarchy.
			_Type = 8;
			OnCreated();
		}
		#endregion
		
		#region Lazyloading constructor
		/// <summary>
        /// Initializes a new instance of the <see cref="SaleQuoteItemLineTemplate" /> class using
        /// a LazyLoader callback and a LoadInvoker callback.
        /// </summary>
        /// <param name="lazyLoader">The LazyLoader callback.</param>
        /// <param name="loadInvoker">The LoadInvoker callback.</param>
		public SaleQuoteItemLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// this() has already run OnCreated, so the handler subscription and the initial Amount
			// exist before the loaders are stored.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion
		
	    #region Class Property Declarations

        /// <summary>Gets or sets the UnitCount.</summary>
	    [Mapped]
		[Column("UnitCount")]
        public decimal UnitCount
		{
			get { return _UnitCount; }
			set
			{
				// Assigning an equal value does nothing: no precision check, no notifications and
				// no change detection.
				if(_UnitCount != value)
				{

					// Value does not go through the database's numeric precision check so manually check
					try {
                        // Precision 19 and scale 6 leave room for 13 digits before the decimal
                        // point, so a value such as 10,000,000,000,000 (14 integer digits) throws
                        // here. The converted result is discarded and the field keeps the value
                        // exactly as given.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch(Exception e)
					{
                        // The exception is thrown before SendPropertyChanging, so a rejected value
                        // leaves the field unchanged and raises no notifications.
                        throw new HuxleyDataException(ExceptionCodes.PDBC10012_DataPrecisionError, e);
					}
                    SendPropertyChanging();
                    _UnitCount = value;
                    SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        /// <summary>Gets or sets the UnitOfMeasure.</summary>
	    [Mapped]
		[StringLength(5)]
		[Column("UnitOfMeasure")]
        public string UnitOfMeasure
		{
			get { return _UnitOfMeasure; }
			set
			{
				if(_UnitOfMeasure != value)
				{
                    SendPropertyChanging();
                    _UnitOfMeasure = value;
                    SendPropertyChanged("UnitOfMeasure");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

        /// <summary>Gets or sets the UnitAmount.</summary>
	    [Mapped]
		[Column("UnitAmount")]
        public decimal UnitAmount
		{
			get { return _UnitAmount; }
			set
			{
				if(_UnitAmount != value)
				{

					// Value does not go through the database's numeric precision check so manually check
					try {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch(Exception e)
					{
                        throw new HuxleyDataException(ExceptionCodes.PDBC10012_DataPrecisionError, e);
					}
                    SendPropertyChanging();
                    _UnitAmount = value;
                    SendPropertyChanged("UnitAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

        /// <summary>Gets or sets the UnitAmountForeign.</summary>
	    [Mapped]
		[Column("UnitAmountForeign")]
        public decimal UnitAmountForeign
		{
			get { return _UnitAmountForeign; }
			set
			{
				if(_UnitAmountForeign != value)
				{

					// Value does not go through the database's numeric precision check so manually check
					try {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch(Exception e)
					{
                        throw new HuxleyDataException(ExceptionCodes.PDBC10012_DataPrecisionError, e);
					}
                    SendPropertyChanging();
                    _UnitAmountForeign = value;
                    SendPropertyChanged("UnitAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

        /// <summary>Gets or sets the PercentDiscount.</summary>
	    [Mapped]
		[Column("PercentDiscount")]
        public decimal PercentDiscount
		{
			get { return _PercentDiscount; }
			set
			{
				if(_PercentDiscount != value)
				{

					// Value does not go through the database's numeric precision check so manually check
					try {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch(Exception e)
					{
                        throw new HuxleyDataException(ExceptionCodes.PDBC10012_DataPrecisionError, e);
					}
                    SendPropertyChanging();
                    _PercentDiscount = value;
                    SendPropertyChanged("PercentDiscount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

        /// <summary>Gets or sets the ItemId.</summary>
	    [Mapped]
		[Column("ItemId")]
        public Nullable<int> ItemId
		{
			get { return _ItemId; }
			set
			{
				if(_ItemId != value)
				{
                    SendPropertyChanging();
                    _ItemId = value;
                    SendPropertyChanged("ItemId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

        /// <summary>Navigation property to the related entity of type 'Item'. </summary>
	    [Mapped]
        private Item Item
		{
			get
			{
				// The lazy loader is given a chance to fill _Item before the field is read. With
				// no loader, the current field value is returned as is.
				_LazyLoader?.Load(this, "Item");
                _LoadInvoker?.Invoke(_Item);
                return _Item;
			}
			set
			{
				Item oldValue = _Item;
				// The casts to object make this a reference comparison, so any overloaded equality
				// on Item is not used.
				if((object)oldValue != (object)value)
				{
                    SendPropertyChanging();
                    if(oldValue != null)
					{
						// The field is cleared before the line is removed from the old item's
						// collection, so anything that reads _Item during that removal already
						// sees null.
						_Item = null;
						oldValue.SaleQuoteItemLineTemplate.Remove(this);
					}
					_Item = value;
					if(value != null)
					{
					    value.SaleQuoteItemLineTemplate.Add(this);
					    // ItemId is written through its field and not through the ItemId property,
					    // so no "ItemId" change notification is raised. Only "Item" is reported.
					    _ItemId = ((IEntityServices)value).RealId;
					}
					else
					{
					    // Setting Item to null also clears the foreign key, which keeps ItemId
					    // consistent with the navigation property.
					    _ItemId = null;
					}
                    SendPropertyChanged("Item");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
	    }

		#endregion
		
		#region Custom Class Code
		//__LLBLGENPRO_USER_CODE_REGION_START CustomClassCode
        /// <summary>
        /// Initializes a new instance of the <see cref="SaleQuoteItemLineTemplate" /> class by
        /// copying the values from the specified old entity.
        /// </summary>
        /// <param name="source">The old entity to clone values from.</param>
        protected SaleQuoteItemLineTemplate(SaleQuoteItemLineTemplate source) : this()
        {
            // this() runs first, so the copy gets its own event subscription and type value before
            // the source values are copied over.
            CopyEntity(source);
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>The cloned instance.</returns>
        public override VALNEVIK.Huxley.Services.API.Templates.ISAPISaleQuoteLineTemplateBase Clone()
        {
            // The clone is built through the protected copy constructor, so it has the same
            // concrete type as this line.
            return new SaleQuoteItemLineTemplate(this);
        }
        #region IMutableAmounts
        #region [Interface] ISaleQuoteFinancialLineTemplate

        IMutableAmount VALNEVIK.Huxley.API.Entities.Lines.ISaleQuoteFinancialLineTemplate.Amount
        {
            get
            {
                // The wrapper is created lazily because the field is not serialized and may be
                // null.
                if (_amount == null) InitializeAmount();
                return _amount;
            }
        }

        private void InitializeAmount()
        {
            // The wrapper reads and writes through the Amount property, so its writes raise the
            // same notifications as direct assignment.
            _amount = new MutableAmount(() => Amount, _v => Amount = _v);
        }

        #endregion

        #region [Interface] ISaleQuoteItemLineTemplate

        IMutableAmount VALNEVIK.Huxley.API.Entities.Lines.ISaleQuoteItemLineTemplate.UnitAmount
        {
            get
            {
                if (_unitAmount == null) InitializeUnitAmount();
                return _unitAmount;
            }
        }

        private void InitializeUnitAmount()
        {
            // Writes through this wrapper go through the UnitAmount setter and therefore get the
            // same 19,6 precision check and notifications.
            _unitAmount = new MutableAmount(() => UnitAmount, _v => UnitAmount = _v);
        }

        #endregion
        #endregion

        /// <summary>
        /// Called when the entity is deserialized, after is has been deserialized.
        /// </summary>
        /// <param name="streamingContext"></param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // Both wrappers are rebuilt eagerly because their fields are skipped by serialization
            // and would otherwise be null.
            InitializeAmount();
            InitializeUnitAmount();
        }
        //__LLBLGENPRO_USER_CODE_REGION_END
        #endregion

        /// <summary>
        /// Convenience accessor to the TypeId value for all SaleQuoteItemLineTemplate instances
        /// </summary>
        [NonSerialized]
        public static int SaleQuoteItemLineTemplate_TypeId = 8;
  }
}
