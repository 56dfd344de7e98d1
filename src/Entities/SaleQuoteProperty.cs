/*
 * Stores one named property of a sale quote as a row in the SaleQuoteProperty table. The integer
 * Type column picks the concrete class: each constructor fixes it, and the setter refuses any
 * other value. Every setter raises PropertyChanging and PropertyChanged and then asks the injected
 * change-detection service to run. Services arrive through the constructor or SetServices and are
 * dropped by ClearServices. CreateSaleQuoteProperty builds a typed subclass from a PropertyObject,
 * and CreateFromDynamic copies the shared columns from a dynamic source before a subclass copies
 * its own value.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using System;
    using System.Collections.Generic;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore.Infrastructure;

	/// <summary>
	/// The base default Type is 6, one of the six values in SaleQuoteProperty_TypeIds.
	/// </summary>
	[Serializable]
    [Table("SaleQuoteProperty")]
    public class SaleQuoteProperty : VALNEVIK.Huxley.BusinessLayer.Core.DatabaseEntityBase, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ICloneable<SaleQuoteProperty>, VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase, ICloneable<IDataPropertyBase> {

        protected int _RecordID;
        private Byte[] _ChangeCtr;
        protected int _Type;
        private int _SaleQuoteId;
        private string _Name;
        private long? _ValueLong;
		// Entity associations

		// Element: SaleQuote_SaleQuoteProperty of Entitiy SaleQuotePropertys
		// Many to one (SaleQuoteProperty:SaleQuote)
		private SaleQuote _SaleQuote;
        // FK navigator for association: SaleQuote_SaleQuoteProperty
		[MappedAttribute]
        public SaleQuote SaleQuote
		{
			get
            {
                // The lazy loader fills the navigation before the load invoker receives it; with
                // no services set, both calls are skipped and the field is returned as it is.
                _LazyLoader?.Load(this, "SaleQuote");
                _LoadInvoker?.Invoke(_SaleQuote);
                return _SaleQuote;
			}
			set
			{
                // Both ends of the association stay in step: this entity leaves the old quote's
                // SaleQuoteProperty collection, joins the new one, and takes the new quote's
                // RealId as its foreign key.
                var oldValue = _SaleQuote;
				if(oldValue != value)
				{
					SendPropertyChanging();

					if(oldValue != null)
					{
						_SaleQuote = null;
						oldValue.SaleQuoteProperty.Remove(this);
					}

					_SaleQuote = value;
			        if (value != null)
			        {
				        value.SaleQuoteProperty.Add(this);
				        _SaleQuoteId = ((IEntityServices)value).RealId;
			        }
			        else
			        {
				        // Assigning null sets the foreign key back to 0.
				        _SaleQuoteId = default(int);
			        }
					SendPropertyChanged("SaleQuote");
					((IEntityServices)this).ForceDetectChanges();
				}
            }
        }

 		public SaleQuoteProperty() 
			 
		{
			 
			_SaleQuote = null; 
			// Datasource Default Init
			_Type = 6;
		}

		/// <summary>
		/// Entity Framework Core can inject its lazy loader here, and SetServices later fills only
		/// the services that are still null.
		/// </summary>
		public SaleQuoteProperty(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() 
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		// __GenCodeStart

		[MappedAttribute]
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
				// Only a real change raises Changing before the write and Changed after it, then
				// asks for change detection; assigning an equal value does nothing.
				if(_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
		}		
		[MappedAttribute]
		[Timestamp]
        [Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// This Timestamp concurrency token is compared by array reference, so a new array
				// holding the same bytes still counts as a change.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
		}		
		[MappedAttribute]
        [Column("Type")]
		public int Type
		{
			get
			{
				return _Type;
			}
			set
			{
				if(_Type != value)
				{
					// Type acts as a discriminator: assigning the current value does nothing, and
					// any other value throws, so this setter can never move an entity to another
					// subclass.
					throw new HuxleyDataException(ExceptionCodes.INVALID_DISCRIMINATOR_VALUE, "Invalid Discriminator Value", value);
				}
			}
		}		
		[MappedAttribute]
        [Column("SaleQuoteId")]
		public int SaleQuoteId
		{
			get
			{
				return _SaleQuoteId;
			}
			set
			{
				// Setting the key directly does not change the SaleQuote navigation or its
				// collection.
				if(_SaleQuoteId != value)
				{
					SendPropertyChanging();
					_SaleQuoteId = value;
					SendPropertyChanged("SaleQuoteId");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
		}		
		[MappedAttribute]
		[StringLength(255)]
        [Column("Name")]
		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				if(_Name != value)
				{
					SendPropertyChanging();
					_Name = value;
					SendPropertyChanged("Name");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
		}		
		[MappedAttribute]
        [Column("ValueLong")]
		public long? ValueLong
		{
			get
			{
				return _ValueLong;
			}
			set
			{
				// Nullable comparison counts null to 5, or 5 to null, as a change.
				if(_ValueLong != value)
				{
					SendPropertyChanging();
					_ValueLong = value;
					SendPropertyChanged("ValueLong");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
		}		

#region PropertyChanged infrastructure

        [field: NonSerialized]

		public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event, so
		/// listeners are not told which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        [NonSerialized]
		protected ILazyLoader _LazyLoader = null;

        [NonSerialized]
		protected ILoadInvoker _LoadInvoker = null;

        [NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges = null;

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null) {
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

        /// <summary>
        /// Each factory runs only when its service is still null, so services set by the
        /// constructor are kept; ClearServices must run first to replace them.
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
            // Without a change-detection service this call does nothing.
            _ForceDetectChanges?.ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // The field is written directly, so resetting the key raises no events and no change
            // detection.
            _RecordID = default(int);
        }

#endregion

		int IEntityServices.RealId => _RecordID ;

	    // __GenCodeEnd

	    IDataPropertyBase ICloneable<IDataPropertyBase>.Clone()
	    {
		    return Clone();
	    }

	    /// <summary>
	    /// The base version throws, so only a subclass that overrides it can be cloned, and that
	    /// includes the ICloneable&lt;IDataPropertyBase&gt; route.
	    /// </summary>
	    public virtual SaleQuoteProperty Clone()
	    {
		    throw new InvalidOperationException("Don't call this base version!");
		}

		/// <summary>
		/// Returns null for an empty name, a null prop or value, or a value whose exact runtime
		/// type is not int, bool, string, double or DateTime; a long or float value therefore gives
		/// null and is not converted, while 3.5 as a double gives a SaleQuotePropertyFloat.
		/// </summary>
		public static SaleQuoteProperty CreateSaleQuoteProperty(string name, PropertyObject prop) {
			if (string.IsNullOrEmpty(name)) {

				return null; }

			if (prop == null || prop.Value == null) {

				return null; }

			if (prop.Value.GetType() == typeof (int)) {
				return new SaleQuotePropertyInt(name, prop.ToInt ());
			}

			if (prop.Value.GetType() == typeof (bool)) {
				return new SaleQuotePropertyBool(name, prop.ToBool ());
			}

			if (prop.Value.GetType() == typeof (string)) {
				return new SaleQuotePropertyString(name, prop.ToString ());
			}

			if (prop.Value.GetType () == typeof (double)) {
				return new SaleQuotePropertyFloat(name, prop.ToDouble ());
			}

			if (prop.Value.GetType () == typeof (DateTime)) {
				return new SaleQuotePropertyDateTime(name, prop.ToDateTime ());
			}

			return null;
		}	    

		public static implicit operator PropertyObject(SaleQuoteProperty value)
		{
			return value.ToPropertyObject();
		}

		/// <summary>
		/// Writes the fields directly, so no events or change detection fire and the Type setter's
		/// check is bypassed; subclasses copy their own value column afterwards.
		/// </summary>
		protected static SaleQuoteProperty CreateFromDynamic(dynamic eventProperty, SaleQuoteProperty prop)
        {
			prop._SaleQuoteId = eventProperty.SaleQuoteId; 
			prop._ChangeCtr = eventProperty.ChangeCtr; 
			prop._Name = eventProperty.Name; 
			prop._RecordID = eventProperty.RecordID; 
			prop._Type = eventProperty.Type; 
			return prop;
        }

		/// <summary>
		/// Unlike the SaleQuote setter, this leaves the quote's collection, SaleQuoteId and change
		/// notifications untouched.
		/// </summary>
		public void InjectSaleQuote(SaleQuote quote)
		{
			_SaleQuote = quote;
		}


		/// <summary>
		/// These are the discriminator values this table's rows may hold; 6 is the base class's own
		/// default.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> SaleQuoteProperty_TypeIds = new List<int> {
			1, 
			2, 
			3, 
			4, 
			5, 
			6, 
		};

    }
}
