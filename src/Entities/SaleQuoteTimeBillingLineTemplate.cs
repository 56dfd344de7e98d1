/*
 * Holds one time-billing line of a sale-quote template as a mapped entity built on the financial
 * line template base. Each mapped setter ignores unchanged values and checks decimals against a
 * 19-digit, 6-decimal SQL range. It then raises PropertyChanging, stores the value, raises
 * PropertyChanged and asks the attached services to force change detection. The Activity
 * navigation keeps ActivityId in step with the entity it points to. Amount and UnitAmount are also
 * exposed as IMutableAmount wrappers, which are built on first access and rebuilt after
 * deserialization because they are not serialized.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleQuoteTimeBillingLineTemplate : SaleQuoteFinancialLineTemplate, ISAPISaleQuoteTimeBillingLineTemplate, ISaleQuoteTimeBillingLineTemplate
	{
		private decimal _UnitCount;
		private string _UnitOfMeasure;
		private decimal _UnitAmount;
		private decimal _UnitAmountForeign;
		private int? _ActivityId;

		[NonSerialized]
		private Activity _Activity;

		[NonSerialized]
		private IMutableAmount _amount;

		[NonSerialized]
		private IMutableAmount _unitAmount;

		private void OnCreated()
		{
			// The subscription comes before Amount is zeroed, so that assignment is already
			// observed if it raises PropertyChanged.
			PropertyChanged += OnPropertyChangedEvent;
			Amount = 0;
		}

		public SaleQuoteTimeBillingLineTemplate()
			: base()
		{
			_Activity = null;
			// Sets the type discriminator to the same value as
			// SaleQuoteTimeBillingLineTemplate_TypeId.
			_Type = 7;
			this.OnCreated();
		}

		public SaleQuoteTimeBillingLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		[Mapped]
		[Column("UnitCount")]
		public decimal UnitCount
		{
			get
			{
				return _UnitCount;
			}
			set
			{
				if (_UnitCount != value)
				{
					try
					{
						// The conversion result is discarded; the call only checks that the value
						// fits precision 19, scale 6. For example, 12345678901234 has 14 integer
						// digits, one more than the 13 allowed, so it throws here and is rethrown
						// as HuxleyDataException before any event fires.
						SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.TransactionInsertFailedDataInvalidDatabase, ex);
					}
					SendPropertyChanging();
					_UnitCount = value;
					SendPropertyChanged("UnitCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[StringLength(5)]
		[Column("UnitOfMeasure")]
		public string UnitOfMeasure
		{
			get
			{
				return _UnitOfMeasure;
			}
			set
			{
				if (_UnitOfMeasure != value)
				{
					SendPropertyChanging();
					_UnitOfMeasure = value;
					SendPropertyChanged("UnitOfMeasure");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("UnitAmount")]
		public decimal UnitAmount
		{
			get
			{
				return _UnitAmount;
			}
			set
			{
				if (_UnitAmount != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.TransactionInsertFailedDataInvalidDatabase, ex);
					}
					SendPropertyChanging();
					_UnitAmount = value;
					SendPropertyChanged("UnitAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("UnitAmountForeign")]
		public decimal UnitAmountForeign
		{
			get
			{
				return _UnitAmountForeign;
			}
			set
			{
				if (_UnitAmountForeign != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.TransactionInsertFailedDataInvalidDatabase, ex);
					}
					SendPropertyChanging();
					_UnitAmountForeign = value;
					SendPropertyChanged("UnitAmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ActivityId")]
		public int? ActivityId
		{
			get
			{
				return _ActivityId;
			}
			set
			{
				// Nullable.Equals treats two nulls as equal, so assigning null over null raises
				// nothing.
				if (Nullable.Equals(_ActivityId, value) == false)
				{
					SendPropertyChanging();
					_ActivityId = value;
					SendPropertyChanged("ActivityId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		private Activity Activity
		{
			get
			{
				// Each read asks the lazy loader to load the reference and then passes the current
				// value to the load invoker. Both steps are skipped while no services are
				// attached.
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "Activity");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_Activity);
				}

				return _Activity;
			}
			set
			{
				if (ReferenceEquals(_Activity, value) == false)
				{
					SendPropertyChanging();
					_Activity = value;

					SendPropertyChanged("Activity");
					if (value != null)
					{
						// The key is written to the field directly, so only the Activity
						// notification is raised. The key comes from the referenced entity's
						// RealId.
						_ActivityId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ActivityId = default(int?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		protected SaleQuoteTimeBillingLineTemplate(SaleQuoteTimeBillingLineTemplate source) : this()
		{
			// The chained this() has already set the discriminator and the event hookup before the
			// copy runs.
			CopyEntity(source);
		}

		/// <summary>
		/// This property is not mapped and raises no notifications, so assigning it never forces
		/// change detection.
		/// </summary>
		public decimal CostOfSales { get; set; }

		public override ISAPISaleQuoteLineTemplateBase Clone()
		{
			return new SaleQuoteTimeBillingLineTemplate(this);
		}

		IMutableAmount ISaleQuoteFinancialLineTemplate.Amount 
		{ 
			get
			{
				if (_amount == null)
				{
					this.InitializeAmount();
				}

				return _amount;
			}
		}

		private void InitializeAmount()
		{
			// The wrapper reads and writes through the Amount property, so writes made through it
			// take the normal setter path.
			_amount = new MutableAmount(
			   () => this.Amount, // get
			   _v => this.Amount = _v // set
			);
		}

		IMutableAmount ISaleQuoteTimeBillingLineTemplate.UnitAmount
		{
			get
			{
				if (_unitAmount == null)
				{
					this.InitializeUnitAmount();
				}

				return _unitAmount;
			}
		}

		private void InitializeUnitAmount()
		{
			// Writes go through the UnitAmount setter, so the precision check and the change
			// events apply to them as well.
			_unitAmount = new MutableAmount(
			   () => this.UnitAmount, // get
			   _v => this.UnitAmount = _v // set
			);
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			// The wrappers are NonSerialized, so they are rebuilt here instead of staying null
			// until their first access.
			InitializeAmount();
			InitializeUnitAmount();
		}

		[NonSerialized]
		public static int SaleQuoteTimeBillingLineTemplate_TypeId = 7;
	}
}
