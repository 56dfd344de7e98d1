/*
 * Persists a sale quote line template that holds an account, job, tax code, date and a home and
 * foreign amount. Setters act only on a real change: they raise changing and changed notifications
 * and then force change detection. The amount and date setters first check that the value fits its
 * database column. The navigation properties load related entities on demand and keep the matching
 * id field in step when assigned. The explicit interface members wrap Amount in a mutable-amount
 * object that reads and writes through the property, and they map a null foreign amount to zero.
 */
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using Utilities = VALNEVIK.Huxley.Utilities;
	[Serializable]
	public class SaleQuoteFinancialLineTemplate : SaleQuoteLineTemplateBase, Services.API.Templates.ISAPISaleQuoteFinancialLineTemplate, Huxley.API.Entities.Lines.ISaleQuoteFinancialLineTemplate, BusinessLayer.API.IFinanceTaxCodeLine, Huxley.API.Entities.Lines.IAmountsLine
	{
		#region Fields
		private int? _AccountId;
		private decimal _Amount;
		private decimal _AmountForeign;
		private int? _JobId;
		private int? _TaxCodeId;
		private DateTime? _Date;
		#endregion
		#region Navigation Fields
		[NonSerialized]
		private Account _Account;
		[NonSerialized]
		private Job _Job;
		/// <summary>
		/// Unlike the account and job references, this one is not marked NonSerialized, so it is
		/// kept when the object is serialized.
		/// </summary>
		private TaxCode _TaxCode;
		[NonSerialized]
		private Huxley.API.Core.IMutableAmount _amount;
		#endregion
		#region Construction and Lifetime

		/// <summary>
		/// _Amount already starts at zero, so this assignment passes the equality check and raises
		/// no notification.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
			Amount = 0.0m;

		}

		public SaleQuoteFinancialLineTemplate()
		{
			_Account = null;
			_Job = null;
			_TaxCode = null;
			// Type id 4 is the first entry in SaleQuoteFinancialLineTemplate_TypeIds; derived
			// templates overwrite it after this constructor returns, as the freight template does
			// with 6.
			_Type = 4;
			OnCreated();
		}

		/// <summary>
		/// Chains to the parameterless constructor so the defaults and handler are in place before
		/// the loaders are stored.
		/// </summary>
		public SaleQuoteFinancialLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion
		#region Properties
		#region Primitive Properties
		#region AccountId
		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("AccountId")]
		public int? AccountId
		{
			get { return _AccountId; }
			set
			{
				// Assigning an equal value does nothing: no notification and no forced change
				// detection.
				if (_AccountId != value)
				{
					SendPropertyChanging();
					_AccountId = value;
					SendPropertyChanged("AccountId");
					((Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#region Amount
		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("Amount")]
		public decimal Amount
		{
			get { return _Amount; }
			set
			{
				if (_Amount != value)
				{
					try
					{
						// The converted result is discarded; the call only throws when the value
						// needs more than 13 integer digits (19 - 6), e.g. 12345678901234m.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch (Exception ex)
					{
						// Thrown before SendPropertyChanging, so a rejected value leaves the field
						// and listeners untouched; the original exception is kept as the inner
						// one.
						throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.LocalizedDefaultTextId, ex);
					}
					SendPropertyChanging();
					_Amount = value;
					SendPropertyChanged("Amount");
					((Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#region AmountForeign
		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("AmountForeign")]
		public decimal AmountForeign
		{
			get { return _AmountForeign; }
			set
			{
				if (_AmountForeign != value)
				{
					try
					{
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch (Exception ex)
					{
						throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.LocalizedDefaultTextId, ex);
					}
					SendPropertyChanging();
					_AmountForeign = value;
					SendPropertyChanged("AmountForeign");
					((Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#region JobId
		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("JobId")]
		public int? JobId
		{
			get { return _JobId; }
			set
			{
				if (_JobId != value)
				{
					SendPropertyChanging();
					_JobId = value;
					SendPropertyChanged("JobId");
					((Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#region TaxCodeId
		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("TaxCodeId")]
		public int? TaxCodeId
		{
			get { return _TaxCodeId; }
			set
			{
				if (_TaxCodeId != value)
				{
					SendPropertyChanging();
					_TaxCodeId = value;
					SendPropertyChanged("TaxCodeId");
					((Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#region Date
		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("Date", TypeName="datetime")]
		public DateTime? Date
		{
			get { return _Date; }
			set
			{
				if (_Date != value)
				{
					// Null skips the range check. Non-null values outside the SqlDateTime range,
					// such as DateTime.MinValue, are rejected.
					if (value != null)
					{
						var dt = (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue;
						var dt1 = (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue;
						if (value < dt || value > dt1) throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.LocalizedDefaultTextId, "Invalid Date", value);
					}
					SendPropertyChanging();
					_Date = value;
					SendPropertyChanged("Date");
					((Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#endregion
		#region Navigation Properties
		#region Account
		[Mapped]
		private Account Account
		{
			get
			{
				// Asks the lazy loader to fill _Account by navigation name, then passes whatever
				// is loaded (possibly null) to the load invoker.
				_LazyLoader?.Load(this, "Account");
				_LoadInvoker?.Invoke(_Account);
				return _Account;
			}
			set
			{
				if (!Object.ReferenceEquals(_Account, value))
				{
					SendPropertyChanging();
					_Account = value;
					SendPropertyChanged("Account");
					if (value != null)
					{
						// Writes the backing field directly rather than through AccountId, so no
						// separate AccountId notification is raised; null clears the id.
						_AccountId = ((Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_AccountId = null;
					}
					((Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#region Job
		[Mapped]
		private Job Job
		{
			get
			{
				_LazyLoader?.Load(this, "Job");
				_LoadInvoker?.Invoke(_Job);
				return _Job;
			}
			set
			{
				if (!Object.ReferenceEquals(_Job, value))
				{
					SendPropertyChanging();
					_Job = value;
					SendPropertyChanged("Job");
					if (value != null)
					{
						// As with Account, the id is taken from the job's RealId without an id
						// change notification.
						_JobId = ((Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_JobId = null;
					}
					((Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#region TaxCode
		[Mapped]
		public TaxCode TaxCode
		{
			get
			{
				_LazyLoader?.Load(this, "TaxCode");
				_LoadInvoker?.Invoke(_TaxCode);
				return _TaxCode;
			}
			set
			{
				// Compares references, so assigning a different but equal TaxCode object still
				// counts as a change and refreshes TaxCodeId.
				if (!Object.ReferenceEquals(_TaxCode, value))
				{
					SendPropertyChanging();
					_TaxCode = value;
					SendPropertyChanged("TaxCode");
					if (value != null)
					{
						_TaxCodeId = ((Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_TaxCodeId = null;
					}
					((Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		#endregion
		#endregion
		#region Methods
		#region Clone
		/// <summary>
		/// Runs the parameterless constructor for defaults and the handler, then copies state from
		/// the source.
		/// </summary>
		protected SaleQuoteFinancialLineTemplate(SaleQuoteFinancialLineTemplate source)
			: this()
		{
			CopyEntity(source);
		}

		public override Services.API.Templates.ISAPISaleQuoteLineTemplateBase Clone()
		{
			return new SaleQuoteFinancialLineTemplate(this);
		}
		#endregion
		#region Explicit interface properties

		#region ISaleQuoteFinancialLineTemplate

		/// <summary>
		/// Creates the wrapper on first access, so repeated calls return the same instance.
		/// </summary>
		Huxley.API.Core.IMutableAmount Huxley.API.Entities.Lines.ISaleQuoteFinancialLineTemplate.Amount => _amount ?? InitializeAmount();
		decimal? Huxley.API.Entities.Lines.ISaleQuoteFinancialLineTemplate.AmountForeign
		{
			get => AmountForeign;
			// A null value is stored as 0, so reading back gives 0 rather than null.
			set => AmountForeign = value.GetValueOrDefault();
		}

		#endregion

		#region IAmountsLine

		private Huxley.API.Core.IMutableAmount InitializeAmount()
		{
			// The closures go through the Amount property, so writes via the wrapper get the
			// precision check and notifications.
			_amount = new BusinessLayer.Utilities.MutableAmount(() => Amount, _v => Amount = _v);
			return _amount;
		}

		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
		{
			// Rebuilt eagerly because _amount is NonSerialized and would otherwise be null after
			// deserialization.
			InitializeAmount();
		}

		/// <summary>
		/// Delegates to the other interface member, so both interfaces share one wrapper instance.
		/// </summary>
		Huxley.API.Core.IMutableAmount Huxley.API.Entities.Lines.IAmountsLine.Amount => ((Huxley.API.Entities.Lines.ISaleQuoteFinancialLineTemplate)this).Amount;
		decimal? Huxley.API.Entities.Lines.IAmountsLine.AmountForeign
		{
			get => AmountForeign;
			set => AmountForeign = value.GetValueOrDefault();
		}

		#endregion
		#endregion
		#endregion
		#region Static Methods
		/// <summary>
		/// Type ids treated as financial line templates; 6 is the id the freight template sets.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> SaleQuoteFinancialLineTemplate_TypeIds = new List<int> { 4, 5, 6, 7, 8, 9, 10 };

		#endregion
	}
}
