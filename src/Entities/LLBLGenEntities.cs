namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    /// <summary>
    /// Entity class which represents the entity 'PurchaseQuotePropertyDateTime'.<br/><br/>
    /// </summary>
    [global::System.Serializable()]
    public class PurchaseQuotePropertyDateTime : PurchaseQuoteProperty, VALNEVIK.Huxley.BusinessLayer.API.IDataProperty<global::System.DateTime>, VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase>
    {
        /// <summary>
        /// The field is declared with "new" because it hides a member of the same name in the base.
        /// The Value and ValueDateTime properties here read and write this field, not the base one.
        /// </summary>
        new private global::System.DateTime _ValueDateTime;

        #region Class Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseQuotePropertyDateTime"/> class.
        /// </summary>
        public PurchaseQuotePropertyDateTime()
            : base()
        {
			// The parameterless constructor fixes the type tag, and every other constructor chains
			// to it. A property created by any of these constructors always carries the DateTime
			// tag.
			this._Type = (int)((global::VALNEVIK.Huxley.BusinessLayer.QuoteModel.QuotePropertyType.DateTime));
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="PurchaseQuotePropertyDateTime"/> class.
		/// </summary>
        public PurchaseQuotePropertyDateTime(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
			// Entity Framework Core calls this constructor with a lazy loader. The type tag is
			// already set by the chained parameterless constructor.
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;;
        }
        #endregion

        #region Class Property Declarations

		/// <summary>
		/// The ValueDateTime property of the Entity PurchaseQuotePropertyDateTime<br/><br/>
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ValueDateTime", TypeName="datetime")]
		public new global::System.DateTime ValueDateTime {
			get { return this._ValueDateTime; }
			set { 
						// Assigning the same value raises no notifications and does not call
						// ForceDetectChanges, so repeated assignments do not mark the entity as
						// modified.
						if(this._ValueDateTime != value)
						{
							// SQL Server's datetime type only holds dates from 1753 to 9999, so
							// values outside SqlDateTime.MinValue and MaxValue are rejected here
							// rather than failing when saved. This includes default(DateTime),
							// which is year 1, so a never-assigned date cannot be written through
							// this setter.
							if(value < (global::System.DateTime)global::System.Data.SqlTypes.SqlDateTime.MinValue || value > (global::System.DateTime)global::System.Data.SqlTypes.SqlDateTime.MaxValue)
							{
								throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.NullOrEmptyValue, "Invalid Date", value);
							}
							// Changing must be raised before the field is written and Changed
							// after it, so listeners see the old value first and then the new one.
							SendPropertyChanging();
							this._ValueDateTime = value;
							SendPropertyChanged("ValueDateTime");
							((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
						}
					}
		}

		#endregion

	
		#region Convenience methods to create a meaningful instance

		/// <summary>
		/// Constructor to create a new entity with the minimal amount of data
		/// </summary>
		public PurchaseQuotePropertyDateTime(string name, global::System.DateTime value) : this()
		{
			this.Name = name;
			// This assignment goes through ValueDateTime, so a date outside the SqlDateTime range
			// makes this constructor throw.
			this.Value = value;
		}
        
		/// <summary>
		/// Constructor to create a new entity based on an existing entity. Not a deep copy so for privates only
		/// </summary>
		public PurchaseQuotePropertyDateTime(PurchaseQuotePropertyDateTime other): this()
		{
			// CopyEntity does not make a deep copy, as the summary above notes, so anything
			// referenced by the source may end up shared with the copy.
			CopyEntity(other);
		}
        
		#endregion

        #region HuxIDataProperty/IHuxIDataProperty

        /// <summary>
        /// The Value associated with the entity
        /// </summary>
       new public global::System.DateTime Value
        {
            get
            {
                return ValueDateTime;
            }
            set
            {
                ValueDateTime = value;
            }
        }
        

        /// <summary>
        /// Clone method 
        /// </summary>
        public override PurchaseQuoteProperty Clone()
        {
            // Clone uses the copy constructor, so it is also not a deep copy.
            return new PurchaseQuotePropertyDateTime(this);
        }

        #endregion


		/// <summary>
		/// Factory method to create our entity from an "Anon" entity
		/// </summary>
		public new static global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuoteProperty CreateFromDynamic(dynamic eventProperty)
		{
			var result = new global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuotePropertyDateTime();
			// The base factory fills the shared members from the event record and hands back the
			// same instance. The typed value is set afterwards so the base call cannot overwrite
			// it.
			result = global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuoteProperty.CreateFromDynamic(eventProperty, result);
			// This writes the field directly, which skips the date range check, the change
			// notifications and ForceDetectChanges. An event record with a date outside the
			// SqlDateTime range is therefore accepted here and only fails when it is saved.
			result._ValueDateTime = eventProperty.ValueDateTime;
			return result;
		}

		/// <summary>
		/// NonSerialized applies only to fields. This type id is static, so it is never part of a
		/// serialized instance.
		/// </summary>
		[global::System.NonSerialized()]
		public static int PurchaseQuotePropertyDateTime_TypeId = 5;
	}
}
namespace VALNEVIK.Huxley.BusinessLayer.Entities {

    /// <summary>
    /// Entity class which represents the entity 'PurchaseQuotePropertyFloat'.<br/><br/>
    /// </summary>
    [global::System.Serializable()]
    public class PurchaseQuotePropertyFloat : PurchaseQuoteProperty, VALNEVIK.Huxley.BusinessLayer.API.IDataProperty<double>, VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase>
    {
        new private double _ValueFloat;

        #region Class Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseQuotePropertyFloat"/> class.
        /// </summary>
        public PurchaseQuotePropertyFloat()
            : base()
        {
			this._Type = (int)((global::VALNEVIK.Huxley.BusinessLayer.QuoteModel.QuotePropertyType.Float));
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="PurchaseQuotePropertyFloat"/> class.
		/// </summary>
        public PurchaseQuotePropertyFloat(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;;
        }
        #endregion

        #region Class Property Declarations

		/// <summary>
		/// The ValueFloat property of the Entity PurchaseQuotePropertyFloat<br/><br/>
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ValueFloat")]
		public new double ValueFloat {
			get { return this._ValueFloat; }
			set { 
						// An exact equality test is used here. A NaN value never equals itself, so
						// assigning NaN always raises notifications, even when the stored value is
						// already NaN.
						if(this._ValueFloat != value)
						{
							SendPropertyChanging();
							this._ValueFloat = value;
							SendPropertyChanged("ValueFloat");
							((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
						}
					}
		}

		#endregion

	
		#region Convenience methods to create a meaningful instance

		/// <summary>
		/// Constructor to create a new entity with the minimal amount of data
		/// </summary>
		public PurchaseQuotePropertyFloat(string name, double value) : this()
		{
			this.Name = name;
			this.Value = value;
		}
        
		/// <summary>
		/// Constructor to create a new entity based on an existing entity. Not a deep copy so for privates only
		/// </summary>
		public PurchaseQuotePropertyFloat(PurchaseQuotePropertyFloat other): this()
		{
			CopyEntity(other);
		}
        
		#endregion

        #region HuxIDataProperty/IHuxIDataProperty

        /// <summary>
        /// The Value associated with the entity
        /// </summary>
       new public double Value
        {
            get
            {
                return ValueFloat;
            }
            set
            {
                ValueFloat = value;
            }
        }
        

        /// <summary>
        /// Clone method 
        /// </summary>
        public override PurchaseQuoteProperty Clone()
        {
            return new PurchaseQuotePropertyFloat(this);
        }

        #endregion


		/// <summary>
		/// Factory method to create our entity from an "Anon" entity
		/// </summary>
		public new static global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuoteProperty CreateFromDynamic(dynamic eventProperty)
		{
			var result = new global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuotePropertyFloat();
			result = global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuoteProperty.CreateFromDynamic(eventProperty, result);
			// As in the other factories, this direct field write bypasses notifications and change
			// detection.
			result._ValueFloat = eventProperty.ValueFloat;
			return result;
		}

		[global::System.NonSerialized()]
		public static int PurchaseQuotePropertyFloat_TypeId = 3;
	}
}
namespace VALNEVIK.Huxley.BusinessLayer.Entities {

    /// <summary>
    /// Entity class which represents the entity 'PurchaseQuotePropertyInt'.<br/><br/>
    /// </summary>
    [global::System.Serializable()]
    public class PurchaseQuotePropertyInt : PurchaseQuoteProperty, VALNEVIK.Huxley.BusinessLayer.API.IDataProperty<int>, VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase>
    {
        new private int _ValueInt;

        #region Class Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseQuotePropertyInt"/> class.
        /// </summary>
        public PurchaseQuotePropertyInt()
            : base()
        {
			this._Type = (int)((global::VALNEVIK.Huxley.BusinessLayer.QuoteModel.QuotePropertyType.Int));
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="PurchaseQuotePropertyInt"/> class.
		/// </summary>
        public PurchaseQuotePropertyInt(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;;
        }
        #endregion

        #region Class Property Declarations

		/// <summary>
		/// The ValueInt property of the Entity PurchaseQuotePropertyInt<br/><br/>
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ValueInt")]
		public new int ValueInt {
			get { return this._ValueInt; }
			set { 
						if(this._ValueInt != value)
						{
							SendPropertyChanging();
							this._ValueInt = value;
							SendPropertyChanged("ValueInt");
							((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
						}
					}
		}

		#endregion

	
		#region Convenience methods to create a meaningful instance

		/// <summary>
		/// Constructor to create a new entity with the minimal amount of data
		/// </summary>
		public PurchaseQuotePropertyInt(string name, int value) : this()
		{
			this.Name = name;
			this.Value = value;
		}
        
		/// <summary>
		/// Constructor to create a new entity based on an existing entity. Not a deep copy so for privates only
		/// </summary>
		public PurchaseQuotePropertyInt(PurchaseQuotePropertyInt other): this()
		{
			CopyEntity(other);
		}
        
		#endregion

        #region HuxIDataProperty/IHuxIDataProperty

        /// <summary>
        /// The Value associated with the entity
        /// </summary>
       new public int Value
        {
            get
            {
                return ValueInt;
            }
            set
            {
                ValueInt = value;
            }
        }
        

        /// <summary>
        /// Clone method 
        /// </summary>
        public override PurchaseQuoteProperty Clone()
        {
            return new PurchaseQuotePropertyInt(this);
        }

        #endregion


		/// <summary>
		/// Factory method to create our entity from an "Anon" entity
		/// </summary>
		public new static global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuoteProperty CreateFromDynamic(dynamic eventProperty)
		{
			var result = new global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuotePropertyInt();
			result = global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuoteProperty.CreateFromDynamic(eventProperty, result);
			// The dynamic value is converted to int at runtime. A record whose ValueInt cannot be
			// converted throws a RuntimeBinderException.
			result._ValueInt = eventProperty.ValueInt;
			return result;
		}

		[global::System.NonSerialized()]
		public static int PurchaseQuotePropertyInt_TypeId = 1;
	}
}
namespace VALNEVIK.Huxley.BusinessLayer.Entities {

    /// <summary>
    /// Entity class which represents the entity 'PurchaseQuotePropertyString'.<br/><br/>
    /// </summary>
    [global::System.Serializable()]
    public class PurchaseQuotePropertyString : PurchaseQuoteProperty, VALNEVIK.Huxley.BusinessLayer.API.IDataProperty<string>, VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase>
    {
        new private string _ValueString;

        #region Class Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseQuotePropertyString"/> class.
        /// </summary>
        public PurchaseQuotePropertyString()
            : base()
        {
			this._Type = (int)((global::VALNEVIK.Huxley.BusinessLayer.QuoteModel.QuotePropertyType.String));
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="PurchaseQuotePropertyString"/> class.
		/// </summary>
        public PurchaseQuotePropertyString(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;;
        }
        #endregion

        #region Class Property Declarations

		/// <summary>
		/// The ValueString property of the Entity PurchaseQuotePropertyString<br/><br/>
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ValueString")]
		public new string ValueString {
			get { return this._ValueString; }
			set { 
						// This is an ordinal string comparison. Changing a null value to an empty
						// string counts as a change and raises notifications.
						if(this._ValueString != value)
						{
							SendPropertyChanging();
							this._ValueString = value;
							SendPropertyChanged("ValueString");
							((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
						}
					}
		}

		#endregion

	
		#region Convenience methods to create a meaningful instance

		/// <summary>
		/// Constructor to create a new entity with the minimal amount of data
		/// </summary>
		public PurchaseQuotePropertyString(string name, string value) : this()
		{
			this.Name = name;
			this.Value = value;
		}
        
		/// <summary>
		/// Constructor to create a new entity based on an existing entity. Not a deep copy so for privates only
		/// </summary>
		public PurchaseQuotePropertyString(PurchaseQuotePropertyString other): this()
		{
			CopyEntity(other);
		}
        
		#endregion

        #region HuxIDataProperty/IHuxIDataProperty

        /// <summary>
        /// The Value associated with the entity
        /// </summary>
       new public string Value
        {
            get
            {
                return ValueString;
            }
            set
            {
                ValueString = value;
            }
        }
        

        /// <summary>
        /// Clone method 
        /// </summary>
        public override PurchaseQuoteProperty Clone()
        {
            return new PurchaseQuotePropertyString(this);
        }

        #endregion


		/// <summary>
		/// Factory method to create our entity from an "Anon" entity
		/// </summary>
		public new static global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuoteProperty CreateFromDynamic(dynamic eventProperty)
		{
			var result = new global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuotePropertyString();
			result = global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuoteProperty.CreateFromDynamic(eventProperty, result);
			// A null ValueString on the event record is stored as null.
			result._ValueString = eventProperty.ValueString;
			return result;
		}

		[global::System.NonSerialized()]
		public static int PurchaseQuotePropertyString_TypeId = 2;
	}
}
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;

    /// <summary>
	/// Entity class which represents the entity 'PurchaseQuoteRoundingLine'.<br/><br/>
	/// </summary>
    [global::System.Serializable()]
    public class PurchaseQuoteRoundingLine : PurchaseQuoteFinancialLine
    {
		#region Class Constructors
            
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseQuoteRoundingLine"/> class.
        /// </summary>
        public PurchaseQuoteRoundingLine()
            : base()
        {
			// This rounding line sets its type tag from the QuotePropertyType enum, even though it
			// derives from PurchaseQuoteFinancialLine.
			this._Type = (int)((global::VALNEVIK.Huxley.BusinessLayer.QuoteModel.QuotePropertyType.Rounding));
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="PurchaseQuoteRoundingLine"/> class.
		/// </summary>
        public PurchaseQuoteRoundingLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;;
        }
		#endregion

		/// <summary>
		/// This type id is static and NonSerialized, like the ids on the property classes.
		/// </summary>
		[global::System.NonSerialized()]
		public static int PurchaseQuoteRoundingLine_TypeId = 8;
		}
	}
