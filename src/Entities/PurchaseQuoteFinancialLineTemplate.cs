/*
 * Holds the editable state of a financial purchase quote template line: an account, a job and a
 * tax code reference, home and foreign amounts, and an optional date. Every setter ignores an
 * unchanged value, validates where needed, raises changing and changed notifications, and then
 * forces change detection. Reading a navigation property first loads it through the injected lazy
 * loader and load invoker. Writing one copies the related entity's RealId into the matching id
 * field, so the key and the reference stay in step. The interface-typed Amount is a MutableAmount
 * wrapper, created on first use and rebuilt after deserialization, that reads and writes the
 * Amount property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.ServiceModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class PurchaseQuoteFinancialLineTemplate
		: PurchaseQuoteLineTemplateBase, ISAPIPurchaseQuoteFinancialLineTemplate, IPurchaseQuoteFinancialLineTemplate, IBusinessObject, IEquatable<IDomainObject>, INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, ICloneable<ISAPIPurchaseQuoteLineTemplateBase>, IFinanceTaxCodeLine, IFinanceLine, IDescriptionLine, IAmountsLine
	{
		/// <summary>
		/// Foreign key values kept next to the navigation references below, whose setters overwrite
		/// them.
		/// </summary>
		private int? _AccountId;
		private decimal _Amount;
		private decimal _AmountForeign;
		private int? _JobId;
		private int? _TaxCodeId;
		private DateTime? _Date;

		/// <summary>
		/// Account and Job references are excluded from serialization, but _TaxCode is not.
		/// </summary>
		[NonSerialized] private Account _Account;
		[NonSerialized] private Job _Job;
		private TaxCode _TaxCode;

		/// <summary>
		/// Cached wrapper returned by the interface Amount, excluded from serialization, so
		/// OnDeserialized rebuilds it.
		/// </summary>
		[NonSerialized] private IMutableAmount _amount;
		
		/// <summary>
		/// Assigning zero raises nothing on a new instance, because _Amount already defaults to
		/// zero and the setter skips equal values.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
			
			 Amount = decimal.Zero;
		}

		// Default constructor.
		public PurchaseQuoteFinancialLineTemplate() :
			base()
		{
			_Account = null;
			_Job = null;
			_TaxCode = null;
			// Line type code for this template; subclass constructors run after this one and
			// overwrite it, e.g. the freight template sets 6.
			_Type = 4;

			OnCreated();
		}

        /// <summary>
        /// Chains to the default constructor first, so the type code and handler are set up before
        /// the loaders are stored.
        /// </summary>
        public PurchaseQuoteFinancialLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

		#region Mapped Properties

		[Mapped, Column("AccountId")]
		public int? AccountId
		{
			get
			{
				return _AccountId;
			}
			set
			{
				// Equality guard shared by every setter here: assigning the current value raises
				// no notification and forces no detection.
				if (_AccountId != value)
				{
					SendPropertyChanging();
					_AccountId = value;
					SendPropertyChanged("AccountId");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped, Column("Amount")]
		public decimal Amount
		{
			get
			{
				return _Amount;
			}
			set
			{
				if (_Amount != value)
				{
					try
					{
						// Checks that the value fits SQL decimal(19,6), which leaves 13 integer
						// digits, so 12345678901234 throws; the converted result is discarded, so
						// the value is stored unrounded.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						// Throws before any notification, so a rejected value leaves the field and
						// the listeners untouched.
						throw new HuxleyDataException(ExceptionCodes.InvalidValue, ex);
					}
					SendPropertyChanging();
					_Amount = value;
					SendPropertyChanged("Amount");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped, Column("AmountForeign")]
		public decimal AmountForeign
		{
			get
			{
				return _AmountForeign;
			}
			set
			{
				if (_AmountForeign != value)
				{
					try
					{
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.InvalidValue, ex);
					}
					SendPropertyChanging();
					_AmountForeign = value;
					SendPropertyChanged("AmountForeign");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#region IDescriptionLine Members

			[Mapped, Column("JobId")]
			public int? JobId
			{
				get
				{
					return _JobId;
				}
				set
				{
					if (_JobId != value)
					{
						SendPropertyChanging();
						_JobId = value;
						SendPropertyChanged("JobId");

						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}

			#endregion

		#region IFinanceTaxCodeLine Members

			[Mapped, Column("TaxCodeId")]
			public int? TaxCodeId
			{
				get
				{
					return _TaxCodeId;
				}
				set
				{
					if (_TaxCodeId != value)
					{
						SendPropertyChanging();
						_TaxCodeId = value;
						SendPropertyChanged("TaxCodeId");

						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}



		#endregion

		#region IFinanceLine Members

		[Mapped, Column("Date", TypeName = "datetime")]
		public DateTime? Date
        {
            get
            {
                return _Date;
            }
            set
            {
                if (_Date != value)
                {
					if (value.HasValue)
					{
						// Null skips the range check; a non-null value outside SqlDateTime's
						// range, such as DateTime.MinValue, is rejected.
						if (value.Value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value.Value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
						{
							throw new HuxleyDataException(ExceptionCodes.InvalidValue, "Invalid Date", value);
						}

					}
					SendPropertyChanging();
					_Date = value;
					SendPropertyChanged("Date");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion

		#endregion
		#region Mapped Navigation Properties

		[Mapped] 
		Account Account 
		{ 
			get
			{
                // The lazy loader fills _Account from the store, then the load invoker receives
                // the reference, which may still be null.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "Account");
                }

				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_Account);
				}
				return _Account;
			}
			set
			{
				if (_Account != value)
				{
					SendPropertyChanging();
					_Account = value;
					SendPropertyChanged("Account");

					if (value != null)
					{
						// Writes the field directly rather than AccountId, so only the "Account"
						// notification is raised, not a separate "AccountId" one.
						_AccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						_AccountId = null;
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		#region IDescriptionLine Members

			[Mapped] 
			Job Job 
			{ 
				get
				{
                    if (_LazyLoader != null)
                    {
                        _LazyLoader.Load(this, "Job");
                    }

					if (_LoadInvoker != null)
					{
						_LoadInvoker.Invoke(_Job);
					}
					return _Job;
				}
				set
				{
					if (_Job != value)
					{
						SendPropertyChanging();
						_Job = value;
						SendPropertyChanged("Job");

						if (value != null)
						{
							_JobId = ((IEntityServices)value).RealId;
						}
						else
						{
							_JobId = null;
						}

						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}

			#endregion
		
		#region IFinanceTaxCodeLine Members

			[Mapped] 
			public TaxCode TaxCode 
			{ 
				get
				{
                    if (_LazyLoader != null)
                    {
                        _LazyLoader.Load(this, "TaxCode");
                    }

					if (_LoadInvoker != null)
					{
						_LoadInvoker.Invoke(_TaxCode);
					}
					return _TaxCode;
				}
				set
				{
					if (_TaxCode != value)
					{
						SendPropertyChanging();
						_TaxCode = value;
						SendPropertyChanged("TaxCode");

						if (value != null)
						{
							_TaxCodeId = ((IEntityServices)value).RealId;
						}
						else
						{
							_TaxCodeId = null;
						}

						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}



		#endregion
		
		#endregion

		protected PurchaseQuoteFinancialLineTemplate(PurchaseQuoteFinancialLineTemplate source) : this()
		{
			CopyEntity(source);
		}

		/// <summary>
		/// Forwards to the IPurchaseQuoteFinancialLineTemplate member, so both interfaces share one
		/// cached wrapper.
		/// </summary>
		IMutableAmount IAmountsLine.Amount => ((IPurchaseQuoteFinancialLineTemplate)this).Amount;

		decimal? IAmountsLine.AmountForeign
		{
			get { return this.AmountForeign; }
			// Null becomes zero through GetValueOrDefault, so reading the value back gives 0, not
			// null.
			set { this.AmountForeign = value.GetValueOrDefault(); }
		}

		public override ISAPIPurchaseQuoteLineTemplateBase Clone()
		{
			// The copy constructor runs the default constructor first, then CopyEntity fills in
			// the state from the source.
			return new PurchaseQuoteFinancialLineTemplate(this);
		}

		IMutableAmount IPurchaseQuoteFinancialLineTemplate.Amount
		{
			get
			{
				if (_amount == null)
				{
					InitializeAmount();
				}
				return _amount;
			}
		}

		decimal? IPurchaseQuoteFinancialLineTemplate.AmountForeign
		{
			get { return this.AmountForeign; }
			set { this.AmountForeign = value.GetValueOrDefault(); }
		}
		

		/// <summary>
		/// Type codes for this template family, including this class's 4 and the freight template's
		/// 6.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> PurchaseQuoteFinancialLineTemplate_TypeIds = new List<int>()
														{
															4,
															5,
															6,
															7,
															8,
															9
														};


		private void InitializeAmount()
		{
			// The closures read and write through the Amount property, so the wrapper holds no
			// value of its own and every write keeps the decimal(19,6) check and notifications.
			_amount = new MutableAmount(() => this.Amount, _v => this.Amount = _v);
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			InitializeAmount();
		}
	}
}
