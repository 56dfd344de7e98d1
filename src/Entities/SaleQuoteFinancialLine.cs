/*
 * Models a quote line booked against an account, with its amount, foreign amount, date, job and
 * tax transaction mapped to database columns. Each column setter ignores unchanged values, raises
 * changing and changed notifications around the write, and then forces change detection. The
 * decimal and date setters first reject values that do not fit SQL Server types. Tax handling goes
 * through a TaxTransactionFacet, which is built on creation, rebuilt when copying and rewired
 * after deserialization. The insert, update, attach and delete hooks combine the base class
 * results with the facet's.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Account = VALNEVIK.Huxley.BusinessLayer.Entities.Account;
using Job = VALNEVIK.Huxley.BusinessLayer.Entities.Job;
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	/// <summary>
	/// An account-based line on a sale quote.
	/// </summary>
	[Serializable]
	public class SaleQuoteFinancialLine : SaleQuoteLineBase, ISAPISaleQuoteFinancialLine, ITaxableLine {
		/// <summary>
		/// An id set for multiple values
		/// </summary>
		[NonSerialized]
		public static IEnumerable<Int32> SaleQuoteFinancialLine_TypeIds = new List<Int32> { 4, 5, 6, 7, 8, 9, 10, 11, 12 };
		private Int32? _AccountId;
		private Decimal? _Amount;
		private Decimal? _AmountForeign;
		private Int32? _JobId;
		private Int32? _TaxTransactionId;
		private DateTime? _Date;
		[NonSerialized]
		private Account _Account;
		[NonSerialized]
		private Job _Job;
		/// <summary>
		/// Unlike the account and job references, this reference is not marked NonSerialized, so it
		/// is serialized with the line.
		/// </summary>
		private TaxTransaction _TaxTransaction;
		[NonSerialized]
		private IMutableAmount _amount;
		private TaxTransactionFacet<SaleQuote> _taxTransactionFacet;
		/// <summary>
		/// The facet reads and writes through the TaxTransaction property rather than the field, so
		/// its access gets lazy loading and keeps TaxTransactionId in step.
		/// </summary>
		private void OnCreated() {
			_taxTransactionFacet = new TaxTransactionFacet<SaleQuote>(
				(ILine<SaleQuote>) this,
				() => TaxTransaction,
				(tt) => TaxTransaction = tt);
			 // The handler is subscribed before the next line, so the initial Amount assignment
			 // already reaches OnPropertyChangedEvent.
			 PropertyChanged += OnPropertyChangedEvent;
			// _Amount starts as null, so setting it to zero counts as a change: it raises
			// notifications and forces change detection for every new line.
			Amount = default(Decimal);
		}

		public SaleQuoteFinancialLine() {
			this._Account = default(Account);
			this._Job = default(Job);
			this._TaxTransaction = default(TaxTransaction);
			// This matches the first entry of SaleQuoteFinancialLine_TypeIds.
			_Type = 4;
			OnCreated();
		}

		/// <summary>
		/// This constructor takes Entity Framework Core's ILazyLoader. The chained default
		/// constructor runs first, so both loaders are still null while OnCreated runs.
		/// </summary>
		public SaleQuoteFinancialLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Base property for the entity mapping to teh AccountId column.
		/// </summary>
		[Mapped]
		[Column("AccountId")]
		public Int32? AccountId {
			get { return _AccountId; }
			set { if (_AccountId != value) {
					SendPropertyChanging();
					_AccountId = value;
					SendPropertyChanged("AccountId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}	

		/// <summary>
		/// Base property for the entity mapping to teh Amount column.
		/// </summary>
		[Mapped]
		[Column("Amount")]
		public Decimal? Amount {
			get { return _Amount; }
			set { if (_Amount != value) {
					if (value != null) {
						try {
							// Only the conversion's ability to throw matters here; its result is
							// discarded, so the stored value is the caller's original.
							System.Data.SqlTypes.SqlDecimal x = new System.Data.SqlTypes.SqlDecimal((Decimal) value);
							// Precision 19 with scale 6 leaves 13 integer digits, so a value such
							// as 12345678901234 (14 digits) fails the conversion.
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(x, 19, 6);
						} catch (System.Exception exception) {
							// Any failure is rethrown as the API data exception with the decimal
							// range code, keeping the original as the inner exception.
							throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.ErrorDecimalRange, exception);
						}
					}
					SendPropertyChanging();
					_Amount = value;
					SendPropertyChanged("Amount");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}	

		/// <summary>
		/// Base property for the entity mapping to teh AmountForeign column.
		/// </summary>
		[Mapped]
		[Column("AmountForeign")]
		public Decimal? AmountForeign {
			get { return _AmountForeign; }
			set { if (_AmountForeign != value) {
					if (value != null) {
						try {
							System.Data.SqlTypes.SqlDecimal x = new System.Data.SqlTypes.SqlDecimal((Decimal) value);
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(x, 19, 6);
						} catch (System.Exception exception) {
							throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.ErrorDecimalRange, exception);
						}
					}
					SendPropertyChanging();
					_AmountForeign = value;
					SendPropertyChanged("AmountForeign");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}	

		/// <summary>
		/// Base property for the entity mapping to teh JobId column.
		/// </summary>
		[Mapped]
		[Column("JobId")]
		public Int32? JobId {
			get { return _JobId; }
			set { if (_JobId != value) {
					SendPropertyChanging();
					_JobId = value;
					SendPropertyChanged("JobId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}	

		/// <summary>
		/// Base property for the entity mapping to teh TaxTransactionId column.
		/// </summary>
		[Mapped]
		[Column("TaxTransactionId")]
		public Int32? TaxTransactionId {
			get { return _TaxTransactionId; }
			set { if (_TaxTransactionId != value) {
					SendPropertyChanging();
					_TaxTransactionId = value;
					SendPropertyChanged("TaxTransactionId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}	

		/// <summary>
		/// Base property for the entity mapping to teh Date column.
		/// </summary>
		[Mapped]
		[Column("Date", TypeName = "datetime")]
		public DateTime? Date {
			get { return _Date; }
			set { if (_Date != value) {
					if (value != null) {
						// Values outside the SQL datetime range, such as DateTime.MinValue, are
						// rejected; this check also uses the decimal range code.
						if (((DateTime) value) < (DateTime) System.Data.SqlTypes.SqlDateTime.MinValue 
								|| ((DateTime) value) > (DateTime) System.Data.SqlTypes.SqlDateTime.MaxValue) throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.ErrorDecimalRange, "Invalid Date", value) ;
}
					SendPropertyChanging();
					_Date = value;
					SendPropertyChanged("Date");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}	




		/// <summary>
		/// Base property for the entity mapping to the Account EntityRef column.
		/// </summary>
		[Mapped]
		private Account Account {
			// The lazy loader may fill _Account before the load invoker is handed the current
			// field value; either one may be absent.
			get { _LazyLoader?.Load(this, "Account"); _LoadInvoker?.Invoke(this._Account); return _Account; }
			set { if (this._Account != value) {
					SendPropertyChanging();
					_Account = value;
					SendPropertyChanged("Account");
					// The id field is written directly, so no separate AccountId notification is
					// raised; a null account clears the id.
					if (value != null) {
						_AccountId = ((IEntityServices) value).RealId;
					} else {
						_AccountId = default(Int32?);
					}
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Base property for the entity mapping to the Job EntityRef column.
		/// </summary>
		[Mapped]
		private Job Job {
			get { _LazyLoader?.Load(this, "Job"); _LoadInvoker?.Invoke(this._Job); return _Job; }
			set { if (this._Job != value) {
					SendPropertyChanging();
					_Job = value;
					SendPropertyChanged("Job");
					if (value != null) {
						// The job's RealId becomes the foreign key, and a null job clears it.
						_JobId = ((IEntityServices) value).RealId;
					} else {
						_JobId = default(Int32?);
					}
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Base property for the entity mapping to the TaxTransaction EntityRef column.
		/// </summary>
		[Mapped]
		public TaxTransaction TaxTransaction {
			get { _LazyLoader?.Load(this, "TaxTransaction"); _LoadInvoker?.Invoke(this._TaxTransaction); return _TaxTransaction; }
			set { if (this._TaxTransaction != value) {
					SendPropertyChanging();
					_TaxTransaction = value;
					SendPropertyChanged("TaxTransaction");
					if (value != null) {
						// This keeps TaxTransactionId matched to the reference, which is the path
						// the facet's setter delegate takes.
						_TaxTransactionId = ((IEntityServices) value).RealId;
					} else {
						_TaxTransactionId = default(Int32?);
					}
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// this() runs OnCreated and builds a fresh facet, which Copy then replaces with one
		/// derived from the source.
		/// </summary>
		protected SaleQuoteFinancialLine(SaleQuoteFinancialLine source) : this() {
			Copy(source);
		}

		public override ISAPISaleQuoteLineBase Clone() {
			return new SaleQuoteFinancialLine(this);
		}

		/// <summary>
		/// Each access builds a new MutableAmount and caches it in _amount. Its getter reads
		/// Amount.Value, so reading it while Amount is null throws InvalidOperationException.
		/// </summary>
		IMutableAmount IAmountsLine.Amount => InitializeAmount();

		Int32? IVoucherFinancialLine.AccountId {
			get => AccountId;
			set => AccountId = value;
		}

		ITaxTransaction IFinancialLineBase.TaxTransaction {
			// Interface callers go through the facet instead of the TaxTransaction property
			// directly.
			get => _taxTransactionFacet.TaxTransaction.Value;
			set => _taxTransactionFacet.TaxTransaction.Value = value;
		}

		/// <summary>
		/// This flag has no Mapped or Column attribute, unlike the column properties above.
		/// </summary>
		public bool IsTaxBasePrice { get; set; } = false;

		/// <summary>
		/// This forwards to the IFinancialLineBase implementation, so both interfaces share the
		/// same facet.
		/// </summary>
		ITaxTransaction ITaxableLine.TaxTransaction {
			get => ((IFinancialLineBase) this).TaxTransaction;
			set => ((IFinancialLineBase) this).TaxTransaction = value;
		}

		private IMutableAmount InitializeAmount()
			=> _amount = new MutableAmount(() => Amount.Value, _v => Amount = _v);

		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext) {
			// The facet's delegates are re-injected so that they point at this instance's
			// TaxTransaction property.
			InitializeAmount();
			_taxTransactionFacet.InjectFuncDelegates(
				() => TaxTransaction,
				(tt) => TaxTransaction = tt);
		}

		public void OnLoaded() {
			// The read exists only to trigger lazy loading of the tax transaction; the value is
			// discarded.
			var taxTransaction = TaxTransaction;
		}

		protected void Copy(SaleQuoteFinancialLine other) {
			// Parent is assigned before CopyEntity copies the remaining entity state.
			Parent = other.Parent;
			CopyEntity(other);
			// The new facet takes its state from the other line's facet, but it is bound to this
			// line and its property.
			_taxTransactionFacet = new TaxTransactionFacet<SaleQuote>( other._taxTransactionFacet,
				(ILine<SaleQuote>) this,
				() => TaxTransaction,
				(tt) => TaxTransaction = tt);
		}

		protected override void ResetParent(SaleQuote newParent) {
			// Clearing the cache means the next IAmountsLine.Amount access builds a fresh wrapper.
			_amount = null;
			// Reading TaxTransaction may lazy-load it before its aggregate root moves to the new
			// parent quote.
			if (TaxTransaction != null)
				TaxTransaction.SetAggregateRoot(newParent);
		}

		/// <summary>
		/// The base class fields are filled first. The backing fields are then assigned directly,
		/// so no range checks, notifications or change detection run.
		/// </summary>
		protected static void CreateFromDynamic(SaleQuoteFinancialLine line, dynamic dynamicQuoteLine) {
			SaleQuoteLineBase.CreateFromDynamic(line, dynamicQuoteLine);

			// Each member is bound at runtime; a missing member or an incompatible type throws
			// from the dynamic binder.
			line._AccountId = dynamicQuoteLine.AccountId;
			line._Amount = dynamicQuoteLine.Amount;
			line._AmountForeign = dynamicQuoteLine.AmountForeign;
			line._Date = dynamicQuoteLine.Date;
			line._JobId = dynamicQuoteLine.JobId;
			line._TaxTransactionId = dynamicQuoteLine.TaxTransactionId;
		}

		public static SaleQuoteFinancialLine CreateFromDynamic(dynamic dynamicQuoteLine) {
			// OnCreated has already set Amount to zero, and the dynamic value then overwrites it.
			var line = new SaleQuoteFinancialLine();
			CreateFromDynamic(line, dynamicQuoteLine);
			return line;
		}

		public override void PrepareForInsert() {
			// The base line is prepared before its tax transaction.
			base.PrepareForInsert();
			_taxTransactionFacet.PrepareForInsert();
		}

		/// <summary>
		/// The attach list holds the base items followed by the facet's items.
		/// </summary>
		public override IEnumerable<IPersistable> GetListForAttach()
			=> base.GetListForAttach()
				.Concat(_taxTransactionFacet.GetListForAttach());

		public override void PrepareForUpdate() {
			base.PrepareForUpdate();
			_taxTransactionFacet.PrepareForUpdate();
		}

		public override IChangeList<IPersistable> GetChangeListForUpdate() {
			// The facet's change list is gathered first and then merged into the base list.
			IChangeList<IPersistable> tt = _taxTransactionFacet.GetChangeListForUpdate();
			return base.GetChangeListForUpdate().MergeWith(tt);
		}

		/// <summary>
		/// Deleting the line also includes the facet's delete changes.
		/// </summary>
		public override IChangeList<IPersistable> GetChangeListForDelete()
			=> base.GetChangeListForDelete().MergeWith(_taxTransactionFacet.GetChangeListForDelete());
	}
}
