/*
 * Holds one purchase quote record mapped to the PurchaseQuote table, with its quote lines, its
 * custom property rows and a linked Term, and prepares them for persistence. Each mapped setter
 * ignores an unchanged value and checks dates and decimals against SQL Server ranges. It then
 * raises PropertyChanging and PropertyChanged and asks any injected IForceDetectChanges service to
 * rescan the entity; navigation getters first go through the injected lazy loader and load
 * invoker. Lines are reached through a LineCollectionFacet that reads the line collection by
 * delegate, and totals are derived from those lines on demand. Before insert or update, the base
 * class runs first, then lines, terms and property rows are prepared, and last the derived totals
 * are written into the cached amount columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// A purchase quote. This is a supplier quote for a specific quantity and set of terms.
	/// </summary>
	[Serializable]
	[Table("PurchaseQuote")]
	public class PurchaseQuote : BusinessObject, IBusinessEntity, ISAPIPurchaseQuote, IMultiCurrencyEnabled,
		ILineCollection<IPurchaseQuoteLineBase, ISAPIPurchaseQuoteLineBase, PurchaseQuoteLineBase>, IEntityUidSupport, IEntityTimeStampSupport
	{
		/// <summary>
		/// One shared args instance with an empty property name is passed to PropertyChanging
		/// handlers, so listeners learn that something is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs =
			new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Backing fields for the mapped columns. The setters below validate and raise events, but
		/// CreateFromDynamic, OnCreated and ResetEntityId write some of these fields directly and
		/// so skip both.
		/// </summary>
		private int _RecordID;
		private Byte[] _ChangeCtr;
		private DateTime _DateOccurred;
		private string _Description;
		private string _Memo;
		private Int32? _CategoryId;
		private decimal _CachedAmount;
		private decimal _CachedAmountForeign;
		private Int32? _CardId;
		private string _Address;
		private Int32? _SessionId;
		private Int32? _ForeignCurrencyId;
		private string _ForeignCurrencyCode;
		private string _ReferenceForCard;
		private string _Comment;
		private Int32? _ShippingMethodId;
		private DateTime? _PromisedDate;
		private Int32? _TermsId;
		private int _DeliveryIntention;
		private int _DeliveryAction;
		private Int32? _Status;
		private Int32? _SourceTemplateId;
		private decimal _CachedTaxAmount;
		private decimal _CachedTaxAmountForeign;
		private decimal? _CurrencyExchangeRate;
		private Guid? _UID;
		private DateTime _LastModified;
		/// <summary>
		/// These navigation targets are excluded from binary serialization and are null after
		/// deserialization until loaded again; _Term, by contrast, is serialized with the quote.
		/// </summary>
		[NonSerialized] private Card _Card;
		[NonSerialized] private Category _Category;
		[NonSerialized] private Currency _Currency;
		[NonSerialized] private PurchaseQuoteTemplate _PurchaseQuoteTemplate;
		[NonSerialized] private ShippingMethod _ShippingMethod;
		private Term _Term;

		/// <summary>
		/// Replaced by the PurchaseQuoteLine setter and by CreateFromDynamic; the line facet reads
		/// it through a delegate, so it sees whichever collection is current.
		/// </summary>
		private ICollection<PurchaseQuoteLineBase> _PurchaseQuoteLine;

		/// <summary>
		/// Rows that back the Properties dictionary; once that dictionary exists they are
		/// regenerated from it on insert and update.
		/// </summary>
		private ICollection<PurchaseQuoteProperty> _PurchaseQuoteProperty;

		/// <summary>
		/// Provides the typed view of the lines and their insert, update and delete preparation;
		/// built in OnCreated and replaced in Copy.
		/// </summary>
		private LineCollectionFacet<IPurchaseQuoteLineBase, ISAPIPurchaseQuoteLineBase, PurchaseQuoteLineBase> _lineCollectionFacet;

		#region Extensibility Method Definitions

		/// <summary>
		/// Sets the defaults for a new quote; the constructor calls it after nulling the navigation
		/// fields, so the Term setter below starts from a null old value.
		/// </summary>
		private void OnCreated()
		{
			// Written to the fields directly, so these two defaults raise no change events and
			// skip the LastModified date-range check.
			_UID = Guid.NewGuid();
			_LastModified = DateUtility.NowForServices();
			
			// The facet gets delegates rather than the collection itself, so it follows later
			// replacement of the line collection and reads the current dirty-property names at the
			// time of use.
			_lineCollectionFacet = new LineCollectionFacet<IPurchaseQuoteLineBase, ISAPIPurchaseQuoteLineBase, PurchaseQuoteLineBase, PurchaseQuoteSubTotalLine>(this,
				() => LineReference,
				() => DirtyPropertyNames);

			// Subscribed before the defaults below are assigned, so those assignments reach
			// OnPropertyChangedEvent like any later edit.
			PropertyChanged += OnPropertyChangedEvent;

			Description = string.Empty;
			// Stored as the integer value of DocumentAction.Action; DocumentActionIntended reads
			// it back with a cast.
			DeliveryIntention = Convert.ToInt16(DocumentAction.Action);
			// Goes through the Term setter, which adds this quote to the new Term's PurchaseQuote
			// collection and copies that Term's RealId into _TermsId.
			Term = new Term();
			Status = 0;
		}

		/// <summary>
		/// Collects property rows queued for insertion or deletion; it is merged into both the
		/// update and the delete change lists.
		/// </summary>
		private readonly ChangeList<IPersistable> _updateChangeList = new ChangeList<IPersistable>();

		/// 
		/// Initializes a new instance of the  class.
		/// 
		public PurchaseQuote() : base()
		{
			// Nulled before OnCreated so that the Term setter's old-value branch is skipped for
			// the default Term.
			this._Card = null;
			this._Category = null;
			this._Currency = null;
			this._PurchaseQuoteTemplate = null;
			this._ShippingMethod = null;
			this._Term = null;
			// The attach and detach handlers keep each child's PurchaseQuote back-reference in
			// step with its membership of these sets.
			this._PurchaseQuoteLine = new NotifyingHashSet<PurchaseQuoteLineBase>(this, this.attach_PurchaseQuoteLine, this.detach_PurchaseQuoteLine);
			this._PurchaseQuoteProperty = new NotifyingHashSet<PurchaseQuoteProperty>(this, this.attach_PurchaseQuoteProperty, this.detach_PurchaseQuoteProperty);
			
			this.OnCreated();
		}
						
		/// <summary>
		/// Used when the entity is materialized with loading services. The parameterless
		/// constructor runs first, so OnCreated's defaults are in place before the services are
		/// stored. No IForceDetectChanges is supplied here, so setters trigger no change detection
		/// until SetServices provides one.
		/// </summary>
		public PurchaseQuote(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		// A DbSet of Entity objects will have this access to the ILazyLoader interface to perform lazy loading
		[NonSerialized]
		protected ILazyLoader _LazyLoader = null;

		// A DbSet of Entity objects will have this access to the ILoadInvoker interface to invoke Load
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker = null;

		/// <summary>
		/// Null until SetServices supplies it; while null, the ForceDetectChanges call at the end
		/// of each setter does nothing.
		/// </summary>
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges = null;

		/// 
		/// Id of the Purchase Quote Related record. [Table: PurchaseQuote, Column: RecordID]
		/// 
[MappedAttribute()]
		[Key()]
		[Column("RecordID")]
		public int RecordID
		{
			get
			{
				return this._RecordID;
			}
			set
			{
				// Each mapped setter follows one sequence: skip if unchanged, validate where the
				// column has limits, raise PropertyChanging, assign, raise PropertyChanged with
				// the property name, then request change detection.
				if (this._RecordID != value)
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Row version supporting optimistic concurrency. [Table: PurchaseQuote, Column: ChangeCtr]
		/// 
[MappedAttribute()]
		[Timestamp()]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return this._ChangeCtr;
			}
			set
			{
				// Byte arrays compare by reference here, so assigning a new array with identical
				// bytes still counts as a change and raises both events.
				if (this._ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// The date the transaction
		/// occurred. [Table: PurchaseQuote, Column: DateOccurred]
		/// 
[MappedAttribute()]
		[Column("DateOccurred", TypeName = "datetime")]
		public DateTime DateOccurred
		{
			get
			{
				return this._DateOccurred;
			}
			set
			{
				if (this._DateOccurred != value)
				{
					// SqlDateTime spans 1 January 1753 to 31 December 9999, so for example a
					// year-1 date throws here. The unchanged-value check runs first, so
					// reassigning the initial default(DateTime) does not throw.
					if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
					{
						 throw new HuxleyDataException(ExceptionCodes.TE10012, "Invalid Date", value);
					}
					this.SendPropertyChanging();
					this._DateOccurred = value;
					this.SendPropertyChanged("DateOccurred");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Description of this transaction
		/// for easy identification. [Table: PurchaseQuote, Column: Description]
		/// 
[MappedAttribute()]
		[StringLength(255)]
		[Column("Description")]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if (this._Description != value)
				{
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Additional information entered by the user.
		/// This memo is considered non-essential and could be omitted or truncated when transferring data to third parties.
		/// [Table: PurchaseQuote, Column: Memo]
		/// 
[MappedAttribute()]
		[StringLength(255)]
		[Column("Memo")]
		public string Memo
		{
			get
			{
				return this._Memo;
			}
			set
			{
				if (this._Memo != value)
				{
					this.SendPropertyChanging();
					this._Memo = value;
					this.SendPropertyChanged("Memo");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Identifier for non-job category associated with the transaction. [Table: PurchaseQuote, Column: CategoryId]
		/// 
[MappedAttribute()]
		[Column("CategoryId")]
		public Int32? CategoryId
		{
			get
			{
				return this._CategoryId;
			}
			set
			{
				if (this._CategoryId != value)
				{
					this.SendPropertyChanging();
					this._CategoryId = value;
					this.SendPropertyChanged("CategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// (Cached) Total net amount from all lines, excluding discounts and tax which are aggregated into the invoice more
		/// granular level.
		/// Item amounts on detail transactions ideally should agree with the related items on the master transaction. [Table: PurchaseQuote, Column: CachedAmount]
		/// 
[MappedAttribute()]
		[Column("CachedAmount")]
		public decimal CachedAmount
		{
			get
			{
				return this._CachedAmount;
			}
			set
			{
				if (this._CachedAmount != value)
				{
					try {
						// Used only as a range check for a decimal(19,6) column; the converted
						// result is discarded and the original value is stored. A value needing
						// more than 13 integer digits, such as 10,000,000,000,000, makes the
						// conversion throw, and the error is rethrown as HuxleyDataException.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception exc) {
						throw new HuxleyDataException(ExceptionCodes.TE10012, exc);
					}
					this.SendPropertyChanging();
					this._CachedAmount = value;
					this.SendPropertyChanged("CachedAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// (Cached) Total net amount from all lines, excluding discounts and tax which are aggregated into the invoice more
		/// granular level.
		/// Item amounts on detail transactions ideally should agree with the related items on the master transaction. [Table: PurchaseQuote, Column: CachedAmountForeign]
		/// 
[MappedAttribute()]
		[Column("CachedAmountForeign")]
		public decimal CachedAmountForeign
		{
			get
			{
				return this._CachedAmountForeign;
			}
			set
			{
				if (this._CachedAmountForeign != value)
				{
					try {
						// Same decimal(19,6) range check as CachedAmount, applied to the
						// foreign-currency total.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception exc) {
						throw new HuxleyDataException(ExceptionCodes.TE10012, exc);
					}
					this.SendPropertyChanging();
					this._CachedAmountForeign = value;
					this.SendPropertyChanged("CachedAmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Identifier for customer or supplier associated with the document transfer.[Table: PurchaseQuote, Column: CardId]
		/// 
[MappedAttribute()]
		[Column("CardId")]
		public Int32? CardId
		{
			get
			{
				return this._CardId;
			}
			set
			{
				if (this._CardId != value)
				{
					this.SendPropertyChanging();
					this._CardId = value;
					this.SendPropertyChanged("CardId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Address or other delivery or contact information of the main or co-contact or some other address relevant to the document at the time it was created.
		/// [Although this is a copy of an address from the card's lists, it can be modified independently.] [Table: PurchaseQuote, Column: Address]
		/// 
[MappedAttribute()]
		[StringLength(4000)]
		[Column("Address")]
		public string Address
		{
			get
			{
				return this._Address;
			}
			set
			{
				if (this._Address != value)
				{
					this.SendPropertyChanging();
					this._Address = value;
					this.SendPropertyChanged("Address");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Identifier in the Session table, which indicates what application produced
		/// the transaction record.
[MappedAttribute()]
		[Column("SessionId")]
		public Int32? SessionId
		{
			get
			{
				return this._SessionId;
			}
			set
			{
				if (this._SessionId != value)
				{
					this.SendPropertyChanging();
					this._SessionId = value;
					this.SendPropertyChanged("SessionId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Related record in currency table containing exchange rate information for the currency in which this transaction document was raised. [Table: PurchaseQuote, Column: ForeignCurrencyId]
		/// 
[MappedAttribute()]
		[Column("ForeignCurrencyId")]
		public Int32? ForeignCurrencyId
		{
			get
			{
				return this._ForeignCurrencyId;
			}
			set
			{
				if (this._ForeignCurrencyId != value)
				{
					this.SendPropertyChanging();
					this._ForeignCurrencyId = value;
					this.SendPropertyChanged("ForeignCurrencyId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Currency code entered by the user during the creation
		/// of the voucher. This is displayed in the UI.
		/// This is stored as is and is guaranteed 
		/// never to change even if accounting options are changed later.
		/// [Table: PurchaseQuote, Column: ForeignCurrencyCode]
		/// 
[MappedAttribute()]
		[StringLength(3)]
		[Column("ForeignCurrencyCode")]
		public string ForeignCurrencyCode
		{
			get
			{
				return this._ForeignCurrencyCode;
			}
			set
			{
				if (this._ForeignCurrencyCode != value)
				{
					this.SendPropertyChanging();
					this._ForeignCurrencyCode = value;
					this.SendPropertyChanged("ForeignCurrencyCode");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Your reference for the card (supplier).[Table: PurchaseQuote, Column: ReferenceForCard]
		/// 
[MappedAttribute()]
		[StringLength(255)]
		[Column("ReferenceForCard")]
		public string ReferenceForCard
		{
			get
			{
				return this._ReferenceForCard;
			}
			set
			{
				if (this._ReferenceForCard != value)
				{
					this.SendPropertyChanging();
					this._ReferenceForCard = value;
					this.SendPropertyChanged("ReferenceForCard");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Any additional comment entered by the user related to this transaction. This comment is considered non-essential and could be omitted or truncated when transferring data to third parties. [Table: PurchaseQuote, Column: Comment]
		/// 
[MappedAttribute()]
		[StringLength(2000)]
		[Column("Comment")]
		public string Comment
		{
			get
			{
				return this._Comment;
			}
			set
			{
				if (this._Comment != value)
				{
					this.SendPropertyChanging();
					this._Comment = value;
					this.SendPropertyChanged("Comment");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Identifier in the shipping method table that indicates the shipping methodto be used for delivering this order. [Table: PurchaseQuote, Column: ShippingMethodId]
		/// 
[MappedAttribute()]
		[Column("ShippingMethodId")]
		public Int32? ShippingMethodId
		{
			get
			{
				return this._ShippingMethodId;
			}
			set
			{
				if (this._ShippingMethodId != value)
				{
					this.SendPropertyChanging();
					this._ShippingMethodId = value;
					this.SendPropertyChanged("ShippingMethodId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Date by which this order will be fulfilled.[Table: PurchaseQuote, Column: PromisedDate]
		/// 
[MappedAttribute()]
		[Column("PromisedDate", TypeName = "datetime")]
		public DateTime? PromisedDate
		{
			get
			{
				return this._PromisedDate;
			}
			set
			{
				if (this._PromisedDate != value)
				{
					// Null clears the date and is accepted without a range check.
					if (value != null)
					{
						if (value.Value < (DateTime)SqlDateTime.MinValue || value.Value > (DateTime)SqlDateTime.MaxValue)
						{
							 throw new HuxleyDataException(ExceptionCodes.TE10012, "Invalid Date", value);
						}
					}
					this.SendPropertyChanging();
					this._PromisedDate = value;
					this.SendPropertyChanged("PromisedDate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Id of the term record in the Term table. [Table: PurchaseQuote, Column: TermsId]
		/// 
[MappedAttribute()]
		[Column("TermsId")]
		public Int32? TermsId
		{
			get
			{
				return this._TermsId;
			}
			set
			{
				if (this._TermsId != value)
				{
					this.SendPropertyChanging();
					this._TermsId = value;
					this.SendPropertyChanged("TermsId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Intention for this transaction when committed. [Table: PurchaseQuote, Column: DeliveryIntention]
		/// 
[MappedAttribute()]
		[Column("DeliveryIntention")]
		public int DeliveryIntention
		{
			get
			{
				return this._DeliveryIntention;
			}
			set
			{
				if (this._DeliveryIntention != value)
				{
					this.SendPropertyChanging();
					this._DeliveryIntention = value;
					this.SendPropertyChanged("DeliveryIntention");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// State
		/// of the source document entitled to some further action. [Table: PurchaseQuote, Column: DeliveryAction]
		/// 
[MappedAttribute()]
		[Column("DeliveryAction")]
		public int DeliveryAction
		{
			get
			{
				return this._DeliveryAction;
			}
			set
			{
				if (this._DeliveryAction != value)
				{
					this.SendPropertyChanging();
					this._DeliveryAction = value;
					this.SendPropertyChanged("DeliveryAction");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Record ID in the Current Status table. [Table: PurchaseQuote, Column: Status]
		/// 
[MappedAttribute()]
		[Column("Status")]
		public Int32? Status
		{
			get
			{
				return this._Status;
			}
			set
			{
				if (this._Status != value)
				{
					this.SendPropertyChanging();
					this._Status = value;
					this.SendPropertyChanged("Status");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Identifier of the source template record. [Table: PurchaseQuote, Column: SourceTemplateId]
		/// 
[MappedAttribute()]
		[Column("SourceTemplateId")]
		public Int32? SourceTemplateId
		{
			get
			{
				return this._SourceTemplateId;
			}
			set
			{
				if (this._SourceTemplateId != value)
				{
					this.SendPropertyChanging();
					this._SourceTemplateId = value;
					this.SendPropertyChanged("SourceTemplateId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// (Cached) Total market price tax amount from all lines. [Table: PurchaseQuote, Column: CachedTaxAmount]
		/// 
[MappedAttribute()]
		[Column("CachedTaxAmount")]
		public decimal CachedTaxAmount
		{
			get
			{
				return this._CachedTaxAmount;
			}
			set
			{
				if (this._CachedTaxAmount != value)
				{
					try {
						// Tax totals use the same decimal(19,6) limit as the amount columns.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception exc) {
						throw new HuxleyDataException(ExceptionCodes.TE10012, exc);
					}
					this.SendPropertyChanging();
					this._CachedTaxAmount = value;
					this.SendPropertyChanged("CachedTaxAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// (Cached) Total market price tax amount from all lines. [Table: PurchaseQuote, Column: CachedTaxAmountForeign]
		/// 
[MappedAttribute()]
		[Column("CachedTaxAmountForeign")]
		public decimal CachedTaxAmountForeign
		{
			get
			{
				return this._CachedTaxAmountForeign;
			}
			set
			{
				if (this._CachedTaxAmountForeign != value)
				{
					try {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception exc) {
						throw new HuxleyDataException(ExceptionCodes.TE10012, exc);
					}
					this.SendPropertyChanging();
					this._CachedTaxAmountForeign = value;
					this.SendPropertyChanged("CachedTaxAmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Exchange rate (Overridden by user in CFEA). [Table: PurchaseQuote, Column: CurrencyExchangeRate]
		/// 
[MappedAttribute()]
		[Column("CurrencyExchangeRate")]
		public decimal? CurrencyExchangeRate
		{
			get
			{
				return this._CurrencyExchangeRate;
			}
			set
			{
				if (this._CurrencyExchangeRate != value)
				{
					if (value != null)
					{
						try {
							// The exchange rate allows scale 8, which leaves 11 integer digits; a
							// null rate skips the check.
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 8);
						}
						catch (Exception exc) {
							throw new HuxleyDataException(ExceptionCodes.TE10012, exc);
						}
					}
					this.SendPropertyChanging();
					this._CurrencyExchangeRate = value;
					this.SendPropertyChanged("CurrencyExchangeRate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// Unique identifier of this record. [Table: PurchaseQuote, Column: UID]
		/// 
[MappedAttribute()]
		[Column("UID")]
		public Guid? UID
		{
			get
			{
				return this._UID;
			}
			set
			{
				if (this._UID != value)
				{
					this.SendPropertyChanging();
					this._UID = value;
					this.SendPropertyChanged("UID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// The last modification date occurred. [Table: PurchaseQuote, Column: LastModified]
		/// 
[MappedAttribute()]
		[Column("LastModified", TypeName = "datetime")]
		public DateTime LastModified
		{
			get
			{
				return this._LastModified;
			}
			set
			{
				if (this._LastModified != value)
				{
					// Same SqlDateTime range check as DateOccurred; OnCreated avoids it by writing
					// the field directly.
					if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
					{
						 throw new HuxleyDataException(ExceptionCodes.TE10012, "Invalid Date", value);
					}
					this.SendPropertyChanging();
					this._LastModified = value;
					this.SendPropertyChanged("LastModified");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Private navigation to the card. Reading it first calls the lazy loader and the load
		/// invoker, so the returned field reflects whatever they loaded.
		/// </summary>
		[MappedAttribute()]
		private Card Card
		{
			get
			{
				_LazyLoader?.Load(this, "Card");
				_LoadInvoker?.Invoke(_Card);
				return this._Card;
			}
			set
			{
				if (this._Card != value)
				{		
					this.SendPropertyChanging();
					this._Card = value;
					this.SendPropertyChanged("Card");
					
					// The foreign key is copied from the related entity's RealId and written to
					// the field, so no separate CardId change events are raised; a null card
					// clears the key.
					if(value != null) 
					{
						this._CardId = ((IEntityServices) value).RealId;
					}
					else
					{
						this._CardId = default(Int32?);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Category, Currency, PurchaseQuoteTemplate and ShippingMethod follow the Card pattern,
		/// each keeping its own key field (CategoryId, ForeignCurrencyId, SourceTemplateId,
		/// ShippingMethodId) in step.
		/// </summary>
		[MappedAttribute()]
		private Category Category
		{
			get
			{
				_LazyLoader?.Load(this, "Category");
				_LoadInvoker?.Invoke(_Category);
				return this._Category;
			}
			set
			{
				if (this._Category != value)
				{		
					this.SendPropertyChanging();
					this._Category = value;
					this.SendPropertyChanged("Category");
					
					if(value != null) 
					{
						this._CategoryId = ((IEntityServices) value).RealId;
					}
					else
					{
						this._CategoryId = default(Int32?);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		private Currency Currency
		{
			get
			{
				_LazyLoader?.Load(this, "Currency");
				_LoadInvoker?.Invoke(_Currency);
				return this._Currency;
			}
			set
			{
				if (this._Currency != value)
				{		
					this.SendPropertyChanging();
					this._Currency = value;
					this.SendPropertyChanged("Currency");
					
					if(value != null) 
					{
						this._ForeignCurrencyId = ((IEntityServices) value).RealId;
					}
					else
					{
						this._ForeignCurrencyId = default(Int32?);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		private PurchaseQuoteTemplate PurchaseQuoteTemplate
		{
			get
			{
				_LazyLoader?.Load(this, "PurchaseQuoteTemplate");
				_LoadInvoker?.Invoke(_PurchaseQuoteTemplate);
				return this._PurchaseQuoteTemplate;
			}
			set
			{
				if (this._PurchaseQuoteTemplate != value)
				{		
					this.SendPropertyChanging();
					this._PurchaseQuoteTemplate = value;
					this.SendPropertyChanged("PurchaseQuoteTemplate");
					
					if(value != null) 
					{
						this._SourceTemplateId = ((IEntityServices) value).RealId;
					}
					else
					{
						this._SourceTemplateId = default(Int32?);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		private ShippingMethod ShippingMethod
		{
			get
			{
				_LazyLoader?.Load(this, "ShippingMethod");
				_LoadInvoker?.Invoke(_ShippingMethod);
				return this._ShippingMethod;
			}
			set
			{
				if (this._ShippingMethod != value)
				{		
					this.SendPropertyChanging();
					this._ShippingMethod = value;
					this.SendPropertyChanged("ShippingMethod");
					
					if(value != null) 
					{
						this._ShippingMethodId = ((IEntityServices) value).RealId;
					}
					else
					{
						this._ShippingMethodId = default(Int32?);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// 
		/// There are no comments for Term in the schema. [Table: PurchaseQuote, Column: ]
		/// 
[MappedAttribute()]
		public Term Term
		{
			get
			{
				_LazyLoader?.Load(this, "Term");
				_LoadInvoker?.Invoke(_Term);
				return this._Term;
			}
			set
			{
				// Unlike the other navigations, this setter keeps both sides of the relation. The
				// quote is removed from the old Term's PurchaseQuote collection and added to the
				// new one's, and PropertyChanged is raised only after both sides and _TermsId are
				// updated.
				Term oldValue = this._Term;
				if (oldValue != value)
				{
					this.SendPropertyChanging();
					
					if (oldValue != null)
					{
						// The field is cleared before removing from the old Term's collection, so
						// during that removal this quote no longer points at the old Term.
						this._Term = null;
						oldValue.PurchaseQuote.Remove(this);
					}

					this._Term = value;

					if (value != null)
					{
						value.PurchaseQuote.Add(this);
						// RealId is read after the Add; a null Term clears _TermsId instead.
						this._TermsId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._TermsId = default(Int32?);
					}

					this.SendPropertyChanged("Term");
					((IEntityServices)this).ForceDetectChanges();
				}
            }
		}

		/// 
		/// There are no comments for PurchaseQuoteLine in the schema. [Table: PurchaseQuote, Column: ]
		/// 
[MappedAttribute()]
		public ICollection<PurchaseQuoteLineBase> PurchaseQuoteLine
		{
			get
			{
				_LazyLoader?.Load(this, "PurchaseQuoteLine");
				_LoadInvoker?.Invoke(_PurchaseQuoteLine);
				return this._PurchaseQuoteLine;
			}
			set
			{
				// No equality check and no change events here. The new collection gets entity
				// services injected only when it is a NotifyingHashSet; other ICollection types
				// are stored as they are.
				this._PurchaseQuoteLine = value;
				(value as NotifyingHashSet<PurchaseQuoteLineBase>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// 
		/// There are no comments for PurchaseQuoteProperty in the schema. [Table: PurchaseQuote, Column: ]
		/// 
[MappedAttribute()]
		public ICollection<PurchaseQuoteProperty> PurchaseQuoteProperty
		{
			get
			{
				_LazyLoader?.Load(this, "PurchaseQuoteProperty");
				_LoadInvoker?.Invoke(_PurchaseQuoteProperty);
				return this._PurchaseQuoteProperty;
			}
			set
			{
				// Same replacement rule as PurchaseQuoteLine.
				this._PurchaseQuoteProperty = value;
				(value as NotifyingHashSet<PurchaseQuoteProperty>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		#endregion

		#region INotifyPropertyChanging Members

		[field: NonSerialized]
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raised before every mapped change and before each child attach or detach; this
		/// implementation passes the shared empty-name args.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		#endregion
		#region INotifyPropertyChanged Members

		[field: NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// A new args object is allocated per change and carries the name that the calling setter
		/// passes.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region Attachment handlers
		/// <summary>
		/// Handler given to the line set; it raises PropertyChanging on the quote and points the
		/// line back at this quote.
		/// </summary>
		private void attach_PurchaseQuoteLine(PurchaseQuoteLineBase entity)
		{
			this.SendPropertyChanging();
			entity.PurchaseQuote = this;
		}

		/// <summary>
		/// Clears the line's back-reference; the two property-row handlers below mirror both line
		/// handlers.
		/// </summary>
		private void detach_PurchaseQuoteLine(PurchaseQuoteLineBase entity)
		{
			this.SendPropertyChanging();
			entity.PurchaseQuote = null;
		}

		private void attach_PurchaseQuoteProperty(PurchaseQuoteProperty entity)
		{
			this.SendPropertyChanging();
			entity.PurchaseQuote = this;
		}

		private void detach_PurchaseQuoteProperty(PurchaseQuoteProperty entity)
		{
			this.SendPropertyChanging();
			entity.PurchaseQuote = null;
		}
		#endregion
		#region IEntityServices Contract
		/// <summary>
		/// Exposes the raw record id; the navigation setters in this class read the same member on
		/// their targets to fill foreign keys.
		/// </summary>
		int IEntityServices.RealId => _RecordID;

		/// <summary>
		/// Fills only services that are still null, so services given to the constructor are kept
		/// and each factory is invoked only for an empty slot.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if(_LazyLoader == null) _LazyLoader = lazyLoader();
			if(_LoadInvoker == null) _LoadInvoker = loadInvoker();
			if(_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// Drops all three services; afterwards navigation getters skip loading and setters skip
		/// change detection.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if(_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Writes the field directly, bypassing the RecordID setter, so no change events or change
		/// detection follow.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = default(int);
		}
		#endregion

		/// <summary>
		/// this() runs first, so OnCreated has already built a facet, a default Term and a new UID;
		/// Copy then replaces the facet, the credit terms and the Term with copies taken from the
		/// source.
		/// </summary>
		protected PurchaseQuote(PurchaseQuote source)
			: this()
		{
			Copy(source);
		}

		#region IPurchaseQuote Members

		/// <summary>
		/// Not serialized; OnDeserialized rebuilds it.
		/// </summary>
		[NonSerialized]
		IMutableAmount _inclusiveAmount;



		/// <summary>
		/// Created on first access and filled at once from the stored property rows. From then on,
		/// a non-null _propertiesEtd tells PrepareForInsert and PrepareForUpdate to regenerate the
		/// rows from it, even if it was only read.
		/// </summary>
		public IEntityTrackingDictionary<string, PropertyObject> PropertiesTrackingDictionary
		{
			get
			{
				if (_propertiesEtd == null)
				{
					_propertiesEtd = new EntityTrackingDictionary<string, PropertyObject, PropertyObject>();
					LazyLoadProperties();
				}
				return _propertiesEtd;
			}
		}

		/// 
		/// Is this a foreign purchases.
		/// 
		public bool IsForeignPurchase
		{
			// A quote counts as foreign whenever a currency id is set; this decides whether the
			// foreign cached totals are written.
			get { return (ForeignCurrencyId != null); }
		}

		/// 
		/// Gets the inclusive amount which excludes any discounts and
		/// may include Market Price Taxes.
		/// 
		public IMutableAmount InclusiveAmount
		{
			get
			{
				InitializeInclusiveAmount();
				return _inclusiveAmount;
			}
		}

		/// <summary>
		/// Rebuilt on every InclusiveAmount read. The sum is taken once, at build time, into a
		/// captured local that the MutableAmount reads and writes; for example an exclusive total
		/// of 100 with 10 of effective tax gives 110. The next read of InclusiveAmount recomputes
		/// from the lines rather than reusing that local.
		/// </summary>
		private void InitializeInclusiveAmount()
		{
			IPurchaseQuote entity = this;

			decimal amount = entity.Amount.Value + entity.EffectiveTaxAmount.ValueInLocalCurrency;

			_inclusiveAmount = new MutableAmount(() => amount, _v => amount = _v);
		}

		#endregion

		#region ILineCollection<IPurchaseQuoteLine,SAPIPurchaseQuoteLine,PurchaseQuoteLine> Members

		/// <summary>
		/// Read through the delegate given to the facet in OnCreated, so lazy loading of the lines
		/// happens when the facet first asks for them.
		/// </summary>
		private ICollection<PurchaseQuoteLineBase> LineReference
		{
			get { return PurchaseQuoteLine; }
		}

		/// <summary>
		/// Both interface views, TrackingLines and Lines, return the same facet collection.
		/// </summary>
		EntityTrackingCollection<IPurchaseQuoteLineBase, ISAPIPurchaseQuoteLineBase, PurchaseQuoteLineBase> ILineCollection<IPurchaseQuoteLineBase, ISAPIPurchaseQuoteLineBase, PurchaseQuoteLineBase>.Lines
		{
			get { return _lineCollectionFacet.Lines; }
		}

		IEntityTrackingCollection ILineCollection.Lines
		{
			get { return ((ILineCollection<IPurchaseQuoteLineBase, ISAPIPurchaseQuoteLineBase, PurchaseQuoteLineBase>) this).Lines; }
		}

		#endregion
		#region IShipping Members

		/// <summary>
		/// The explicit interface members in the following regions forward to the public or
		/// base-interface implementations, so each value has a single source.
		/// </summary>
		DocumentAction IShipping.DocumentActionIntended
		{
			get { return DocumentActionIntended; }
			set { DocumentActionIntended = value; }
		}

		#endregion
		#region ITransferEvent Members

		IAmount ITransferEvent.Amount
		{
			get { return ((IBaseTransferEventBase)this).Amount; }
		}

		decimal? ITransferEvent.AmountForeign
		{
			get { return ((IBaseTransferEventBase)this).AmountForeign; }
		}

		#endregion
		#region IPropertyDictionaryEntity Members
		public IDictionary<String, PropertyObject> Properties
		{
			get { return PropertiesTrackingDictionary; }
		}

		#endregion
		#region IUserDataSource Members
		public Guid? LifecycleUID { get; set; }
		#endregion
		#region ISAPIPurchaseQuote Members

		/// <summary>
		/// Returns a new quote built by the copy constructor, with copied lines, property rows and
		/// terms.
		/// </summary>
		public ISAPIPurchaseQuote Clone()
		{
			return new PurchaseQuote(this);
		}

		/// <summary>
		/// An alias of Description that reads and writes through its setter, so the same change
		/// events apply.
		/// </summary>
		[MapPropertyFrom("Description")]
		public string EventId
		{
			get { return Description; }
			set { Description = value; }
		}

    #endregion
    #region IBusinessObject Members

    /// <summary>
    /// The business-object id is the mapped record id, which is 0 until one is assigned.
    /// </summary>
    public override int Id => RecordID;
		#endregion

		#region IVoucher Members

		/// 
		/// Gets the date discount will next elapse for a voucher.
		/// 
		public DateTime DiscountDate
		{
			// The date comes from applying the cached term value object in CreditTermsInternal to
			// DateOccurred.
			get { return CreditTermsInternal.GetDiscountDate(DateOccurred); }
		}

		[NonSerialized]
		IAmount _discountAmount;
		/// 
		/// Gets the discount amount for the voucher.
		/// 
		IAmount IVoucher.DiscountAmount
		{
			get
			{
				InitializeDiscountAmount();
				return _discountAmount;
			}
		}

		/// <summary>
		/// The discount is computed from the local-currency inclusive amount, so it includes
		/// effective tax; the amount is supplied as a delegate over the current inclusive amount.
		/// </summary>
		private void InitializeDiscountAmount()
		{
			_discountAmount = new Amount(() => CreditTermsInternal.GetDiscountAmount(InclusiveAmount.ValueInLocalCurrency));
		}

		/// 
		/// Gets the date payment is due for the voucher.
		/// 
		public DateTime DueDate
		{
			get { return CreditTermsInternal.GetDueDate(DateOccurred); }
		}

		TermVO _termVO;
		/// <summary>
		/// Built from Term on first use and then kept, even if Term is later replaced; Copy assigns
		/// a cloned value object directly. PrepareForInsert and PrepareForUpdate write this value
		/// object back into the Term entity.
		/// </summary>
		private TermVO CreditTermsInternal
		{
			get { return _termVO ?? (_termVO = Term.CreateValueObject()); }
			set { _termVO = value; }
		}

		/// 
		/// Gets the terms applicable to the voucher.
		/// 
		public ITerm CreditTerms
		{
			get { return CreditTermsInternal; }
		}

		[NonSerialized]
		IAmount _amount;
	    /// <summary>
	    /// Recomputed from the financial lines on each read; lines with no foreign amount count as
	    /// zero.
	    /// </summary>
	    decimal? IBaseTransferEventBase.AmountForeign => GetExclusiveAmountForeignTotal(Lines.OfType<IPurchaseQuoteFinancialLine>());

	    IAmount IBaseTransferEventBase.Amount
		{
			get
			{
				// Created once and reused, unlike the discount and inclusive amounts, which are
				// rebuilt on each read.
				if (_amount == null)
				{
					InitializeAmount();
				}
				return _amount;
			}
		}

		private void InitializeAmount()
		{
			_amount = new Amount(() => GetExclusiveAmountTotal(Lines.OfType<IPurchaseQuoteFinancialLine>()));
		}

		/// 
		/// Gets or sets the document action intended for this transaction.
		/// 
		public DocumentAction DocumentActionIntended
		{
			// Casts the stored integer back to the enum; the setter narrows through
			// Convert.ToInt16, which throws OverflowException for an enum value outside the Int16
			// range.
			get { return (DocumentAction)DeliveryIntention; }
			set { DeliveryIntention = Convert.ToInt16(value); }
		}

		DocumentAction IVoucher.DocumentActionPerformed
		{
			get { return (DocumentAction)DeliveryAction; }
		}

		/// <summary>
		/// DocumentActionHelper returns a pair: Item1 becomes the intended action and Item2 the
		/// performed action. Both are written through their setters, so each raises change events
		/// only if it differs.
		/// </summary>
		public void UpdateActionPerformed(DocumentAction documentActionPerformed)
		{
			var actions = DocumentActionHelper.GetNextActionIntended(documentActionPerformed, (DocumentAction)DeliveryIntention, (DocumentAction)DeliveryAction);
			DeliveryIntention = (int)actions.Item1;
			DeliveryAction = (int)actions.Item2;
		}

		[NonSerialized]
		IAmount _effectiveTaxAmount;
		IAmount IVoucher.EffectiveTaxAmount
		{
			get
			{
				if (_effectiveTaxAmount == null)
				{
					InitializeEffectiveTaxAmount();
				}
				return _effectiveTaxAmount;
			}
		}

		/// <summary>
		/// Summed afresh on each read over the taxable lines, skipping lines that have no tax
		/// transaction.
		/// </summary>
		public decimal EffectiveTaxAmountForeign
		{
			get
			{
				return GetEffectiveTaxAmountForeignTotal(Lines.OfType<ITaxableLine>());
			}
		}
		private void InitializeEffectiveTaxAmount()
		{
			_effectiveTaxAmount = new Amount(() => GetEffectiveTaxAmountTotal(Lines.OfType<ITaxableLine>()));
		}

	    #endregion

        #region Overrides
        /// <summary>
        /// Tax transaction dates and the line facet are prepared before the cached totals are
        /// computed, so the totals are taken from the prepared lines.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();

            // Each line's tax transaction is dated to the quote's DateOccurred, so tax dates
            // follow the header date.
            Lines.OfType<IPurchaseQuoteFinancialLine>()
                .Where(l => l.TaxTransaction != null)
                .Select(l => l.TaxTransaction).Cast<ISAPITaxTransaction>().ForEach(t => t.Date = DateOccurred);

            _lineCollectionFacet.PrepareForInsert();

            // Copies the cached term value object back into the Term entity before saving.
            Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);

            // Rows are generated only if the dictionary was created; otherwise any rows already in
            // the collection are inserted as they stand.
            if (_propertiesEtd != null)
            {
                PurchaseQuoteProperty.AddRange(_propertiesEtd.Select(p => VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuoteProperty.CreatePurchaseQuoteProperty(p.Key, p.Value)));
            }

            // Cached columns are set through their setters, so out-of-range totals throw here; for
            // financial lines of 40 and 60 the cached amount becomes 100.
            CachedAmount = GetAmount();
            CachedTaxAmount = ((IVoucher)this).EffectiveTaxAmount.Value;

            // For a quote without a currency id, the foreign cached columns keep whatever value
            // they already had.
            if (IsForeignPurchase)
            {
                CachedAmountForeign = GetAmountForeign();
                CachedTaxAmountForeign = ((IVoucher)this).EffectiveTaxAmountForeign;
            }
        }

        /// <summary>
        /// The attach list is the base entities, then the facet's entities (given the Term), then
        /// every property row.
        /// </summary>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            IEnumerable<IPersistable> properties = PurchaseQuoteProperty.Cast<IPersistable>();
            return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach(Term)).Concat(properties);
        }

        /// <summary>
        /// Unlike insert, the Term conversion runs before the line facet, and property rows are
        /// replaced rather than appended.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();

            Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);
            _lineCollectionFacet.PrepareForUpdate();
            PreparePropertiesForUpdate();

            CachedAmount = GetAmount();
            CachedTaxAmount = ((IVoucher)this).EffectiveTaxAmount.Value;

            if (IsForeignPurchase)
            {
                CachedAmountForeign = GetAmountForeign();
                CachedTaxAmountForeign = ((IVoucher)this).EffectiveTaxAmountForeign;
            }
        }

        /// <summary>
        /// Facet changes come first, then this quote's queued property inserts and deletes, then
        /// the base class's changes.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(_updateChangeList).MergeWith(base.GetChangeListForUpdate());
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // All current property rows are queued for deletion before the lists are merged.
            PreparePropertiesForDelete();
            return _lineCollectionFacet.GetChangeListForDelete().MergeWith(_updateChangeList).MergeWith(base.GetChangeListForDelete());
        }

        #endregion

        #region Properties

        private EntityTrackingDictionary<string, PropertyObject, PropertyObject> _propertiesEtd;

        /// <summary>
        /// Keyed by each row's Name; reading PurchaseQuoteProperty here may first trigger a lazy
        /// load of the rows.
        /// </summary>
        private void LazyLoadProperties()
        {
            foreach (PurchaseQuoteProperty property in PurchaseQuoteProperty)
            {
                _propertiesEtd[property.Name] = property;
            } 
        }

        /// <summary>
        /// Does nothing until the dictionary exists. Otherwise each existing row is queued for
        /// deletion, the set is cleared, new rows are generated from the dictionary and queued for
        /// insertion, so an edit to one property rewrites all of them.
        /// </summary>
        private void PreparePropertiesForUpdate()
        {
            if (_propertiesEtd != null)
            {
                PreparePropertiesForDelete();
                PurchaseQuoteProperty.Clear();
                PurchaseQuoteProperty.AddRange(_propertiesEtd.Select(p => VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuoteProperty.CreatePurchaseQuoteProperty(p.Key, p.Value)));
                _updateChangeList.InsertList.AddRange(PurchaseQuoteProperty.Cast<IPersistable>());
            }
        }

        /// <summary>
        /// Reads the row collection through its getter, which may trigger a lazy load first.
        /// </summary>
        private void PreparePropertiesForDelete()
        {
            _updateChangeList.DeleteList.AddRange(PurchaseQuoteProperty.Cast<IPersistable>());
        }

        #endregion

        #region Line Collections To Copy To SO / Bill

        /// <summary>
        /// Same facet collection as Lines, typed as the tracking collection.
        /// </summary>
        public EntityTrackingCollection<IPurchaseQuoteLineBase, ISAPIPurchaseQuoteLineBase, PurchaseQuoteLineBase> TrackingLines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        public IList<IPurchaseQuoteLineBase> Lines
        {
            get { return _lineCollectionFacet.Lines; }
        }
        #endregion

        #region Deserialization Fixup
        /// <summary>
        /// Binary deserialization does not run constructors, so OnCreated is not called for this
        /// instance. The facet gets fresh delegates here, and all four amount objects, which are
        /// not serialized, are recreated.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            _lineCollectionFacet.InjectFuncDelegates(() => PurchaseQuoteLine, () => DirtyPropertyNames);
            InitializeAmount();
            InitializeInclusiveAmount();
            InitializeDiscountAmount();
            InitializeEffectiveTaxAmount();
        }
        #endregion

        #region Copy Constructor

        /// <summary>
        /// Steps run in order: base fields first, then property data, then Address ahead of the
        /// lines, then a facet copied from the source facet, and the terms last.
        /// </summary>
        protected void Copy(PurchaseQuote other)
        {
            CopyEntity(other);

            //Property tracking dictionary does not store transactional data
            if (other._propertiesEtd != null)
            {
                // The dictionary is cloned only if the source had created one; otherwise this copy
                // builds its own on first access.
                _propertiesEtd = other._propertiesEtd.Clone();
            }

            //Child properties of property tracking dictionary
            this.PurchaseQuoteProperty.AddRange(other.PurchaseQuoteProperty.Select(p => p.Clone()));

            //Set properties that need to be set before copying lines
            Address = other.Address;

            // Replaces the facet from OnCreated with one built from the source facet but bound to
            // this quote's line collection and dirty names.
            _lineCollectionFacet = new LineCollectionFacet<IPurchaseQuoteLineBase, ISAPIPurchaseQuoteLineBase, PurchaseQuoteLineBase>(other._lineCollectionFacet, this, () => PurchaseQuoteLine, () => DirtyPropertyNames);

            CreditTermsInternal = other.CreditTermsInternal.Clone();
            // Assigned through the Term setter, which detaches this quote from the default Term
            // created in OnCreated and attaches it to the clone.
            Term = other.Term.Clone();
       }
        #endregion  

        #region Cached Amounts
        /// <summary>
        /// Sum over an empty sequence is 0, so a quote without financial lines totals 0.
        /// </summary>
        private static decimal GetExclusiveAmountTotal(IEnumerable<IPurchaseQuoteFinancialLine> financeLines)
        {
            return financeLines.Sum(l => l.Amount.ValueInLocalCurrency);
        }

        private static decimal GetExclusiveAmountForeignTotal(IEnumerable<IPurchaseQuoteFinancialLine> financeLines)
        {
            // Null foreign amounts count as 0; for lines of 50, null and 25 the total is 75.
            return financeLines.Sum(l => l.AmountForeign.GetValueOrDefault());
        }

        private static decimal GetEffectiveTaxAmountTotal(IEnumerable<ITaxableLine> financeLines)
        {
            // Lines without a tax transaction add nothing to the tax total.
            return financeLines.Where(l => l.TaxTransaction != null).Sum(l => l.TaxTransaction.EffectiveTaxAmount.ValueInLocalCurrency);
        }

        private static decimal GetEffectiveTaxAmountForeignTotal(IEnumerable<ITaxableLine> financeLines)
        {
            return financeLines.Where(l => l.TaxTransaction != null)
                .Sum(l => l.TaxTransaction.EffectiveTaxAmountForeign);
        }

        /// <summary>
        /// Fills CachedAmount using the same sum as the Amount delegate.
        /// </summary>
        protected decimal GetAmount()
        {
            return GetExclusiveAmountTotal(Lines.OfType<IPurchaseQuoteFinancialLine>());
        }

        protected decimal GetAmountForeign()
        {
            return GetExclusiveAmountForeignTotal(Lines.OfType<IPurchaseQuoteFinancialLine>());
        }

        #endregion

        #region Creation From Dynamics

        /// <summary>
        /// Builds a quote from a dynamic row by writing backing fields in an object initializer.
        /// The initializer runs after the constructor, so it overwrites OnCreated's defaults such
        /// as UID, LastModified, Status and the Term field. No setter runs, so there are no range
        /// checks, no change events and no change detection. Each member is bound at run time, and
        /// a missing member or an unconvertible value throws at that point.
        /// </summary>
        public static PurchaseQuote CreateFromDynamic(dynamic PurchaseQuoteDynamic, ICollection<PurchaseQuoteLineBase> quoteLineBases, Term term)
        {
            // A non-empty line collection is stored as given, and an empty one is swapped for a
            // new NotifyingHashSet; the facet reads the field through delegates, so it sees the
            // stored collection.
            return new PurchaseQuote()
            {
                _CachedAmount = PurchaseQuoteDynamic.CachedAmount,
                _CachedAmountForeign = PurchaseQuoteDynamic.CachedAmountForeign,
                _CachedTaxAmount = PurchaseQuoteDynamic.CachedTaxAmount,
                _CachedTaxAmountForeign = PurchaseQuoteDynamic.CachedTaxAmountForeign,
                _CardId = PurchaseQuoteDynamic.CardId,
                _CategoryId = PurchaseQuoteDynamic.CategoryId,
                _ChangeCtr = PurchaseQuoteDynamic.ChangeCtr,
                _Comment = PurchaseQuoteDynamic.Comment,
                _CurrencyExchangeRate = PurchaseQuoteDynamic.CurrencyExchangeRate,
                _DateOccurred = PurchaseQuoteDynamic.DateOccurred,
                _DeliveryAction = PurchaseQuoteDynamic.DeliveryAction,
                _DeliveryIntention = PurchaseQuoteDynamic.DeliveryIntention,
                _Description = PurchaseQuoteDynamic.Description,
                _ForeignCurrencyId = PurchaseQuoteDynamic.ForeignCurrencyId,
                _ForeignCurrencyCode = PurchaseQuoteDynamic.ForeignCurrencyCode,
                _Memo = PurchaseQuoteDynamic.Memo,
                _PromisedDate = PurchaseQuoteDynamic.PromisedDate,
                _RecordID = PurchaseQuoteDynamic.RecordID,
                _ReferenceForCard = PurchaseQuoteDynamic.ReferenceForCard,
                _ShippingMethodId = PurchaseQuoteDynamic.ShippingMethodId,
                _SourceTemplateId = PurchaseQuoteDynamic.SourceTemplateId,
                _Status = PurchaseQuoteDynamic.Status,
                _TermsId = PurchaseQuoteDynamic.TermsId,
                _Address = PurchaseQuoteDynamic.Address,
                _UID = PurchaseQuoteDynamic.UID,
                _LastModified = PurchaseQuoteDynamic.LastModified,
                _PurchaseQuoteLine = quoteLineBases.Count > 0 ? quoteLineBases : new NotifyingHashSet<PurchaseQuoteLineBase>(),
                _Term = term
            };
        }
        #endregion

        #region IHasIdentity Members
        
        public bool UseSuppliedUid { get; set; }
	    #endregion
    }
}
