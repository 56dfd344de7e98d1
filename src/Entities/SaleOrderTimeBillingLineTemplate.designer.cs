namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities.Lines;
	using VALNEVIK.Huxley.BusinessLayer;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.ServiceModel;
	using VALNEVIK.Huxley.Services.API.Templates;
	using VALNEVIK.Huxley.Utilities.Context;
	using Microsoft.EntityFrameworkCore;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;

	[global::System.Serializable]
	public class SaleOrderTimeBillingLineTemplate : SaleOrderFinancialLineTemplate, ISAPISaleOrderTimeBillingLineTemplate, ISaleOrderTimeBillingLineTemplate
	{
		[NonSerialized]
		public static int SaleOrderTimeBillingLineTemplate_TypeId = 7;
		private decimal _UnitCount;
		private string _UnitOfMeasure;
		private decimal _UnitAmount;
		private decimal _UnitAmountForeign;
		private global::System.Nullable<int> _ActivityId;
		[NonSerialized]
		private Activity _Activity;
		[NonSerialized]
		private IMutableAmount _unitAmount;

		private void OnCreated()
		{
			UnitAmount = 0;
			PropertyChanged += this.OnPropertyChangedEvent;
			#region ConfigureUnderlyingAmounts
			InitializeUnitAmount();
			#endregion
		}

		public SaleOrderTimeBillingLineTemplate() : base()
		{
			this._Activity = null;
			this._Type = SaleOrderType.TimeBilling;
			this.OnCreated();
		}

		[MappedAttribute()]
		[Column("UnitCount")]
		public decimal UnitCount
		{
			get { return this._UnitCount; }
			set
			{
				if (this._UnitCount != value)
				{
					try
					{
						global::System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (global::System.Exception exc)
					{
						throw new HuxleyDataException(ExceptionCodes.DOMAIN_PropertyValueInvalid, exc);
					}
					this.SendPropertyChanging();
					this._UnitCount = value;
					this.SendPropertyChanged("UnitCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[StringLength(5)]
		[Column("UnitOfMeasure")]
		public string UnitOfMeasure
		{
			get { return this._UnitOfMeasure; }
			set
			{
				if (this._UnitOfMeasure != value)
				{
					this.SendPropertyChanging();
					this._UnitOfMeasure = value;
					this.SendPropertyChanged("UnitOfMeasure");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("UnitAmount")]
		public decimal UnitAmount
		{
			get { return this._UnitAmount; }
			set
			{
				if (this._UnitAmount != value)
				{
					try
					{
						global::System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (global::System.Exception exc)
					{
						throw new HuxleyDataException(ExceptionCodes.DOMAIN_PropertyValueInvalid, exc);
					}
					this.SendPropertyChanging();
					this._UnitAmount = value;
					this.SendPropertyChanged("UnitAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("UnitAmountForeign")]
		public decimal UnitAmountForeign
		{
			get { return this._UnitAmountForeign; }
			set
			{
				if (this._UnitAmountForeign != value)
				{
					try
					{
						global::System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (global::System.Exception exc)
					{
						throw new HuxleyDataException(ExceptionCodes.DOMAIN_PropertyValueInvalid, exc);
					}
					this.SendPropertyChanging();
					this._UnitAmountForeign = value;
					this.SendPropertyChanged("UnitAmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("ActivityId")]
		public global::System.Nullable<int> ActivityId
		{
			get { return this._ActivityId; }
			set
			{
				global::System.Nullable<int> nullableInt1 = this._ActivityId;
				global::System.Nullable<int> nullableInt2 = value;
				if (!(nullableInt1.GetValueOrDefault() == nullableInt2.GetValueOrDefault() && nullableInt1.HasValue == nullableInt2.HasValue))
				{
					this.SendPropertyChanging();
					this._ActivityId = value;
					this.SendPropertyChanged("ActivityId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		private Activity Activity
		{
			get
			{
				this._LazyLoader?.Load(this, nameof(Activity));
				this._LoadInvoker?.Invoke(this._Activity);
				return this._Activity;
			}
			set
			{
				if (this._Activity != value)
				{
					this.SendPropertyChanging();
					this._Activity = value;
					this.SendPropertyChanged("Activity");
					if ((value != null))
					{
						this._ActivityId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ActivityId = default(global::System.Nullable<int>);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		protected SaleOrderTimeBillingLineTemplate(SaleOrderTimeBillingLineTemplate source) : this()
		{
			CopyEntity(source);
		}

		public SaleOrderTimeBillingLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		public decimal CostOfSales { get; set; }

		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			InitializeUnitAmount();
		}

		/// <summary>
		/// Method to initialise the monetary amount.
		/// Must be called before any attempt to access the UnitAmount property.
		/// </summary>
		private void InitializeUnitAmount()
		{
			_unitAmount = new VALNEVIK.Huxley.BusinessLayer.Utilities.MutableAmount( () => UnitAmount, _v => UnitAmount = _v );
		}

		public override VALNEVIK.Huxley.Services.API.Templates.ISAPISaleOrderLineTemplateBase Clone()
		{
			return new SaleOrderTimeBillingLineTemplate(this);
		}

		IMutableAmount ISaleOrderTimeBillingLineTemplate.UnitAmount
		{
			get
			{
				InitializeUnitAmount();
				return _unitAmount;
			}
		}
	}
}
