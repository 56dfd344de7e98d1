/*
 * Models a purchase order financial line template as a change-tracked entity with account, job,
 * tax code, date and two amount columns. Each mapped setter acts only on a real change. It checks
 * that the value fits its SQL type, raises changing and changed notifications around the
 * assignment, then calls ForceDetectChanges. Account, Job and TaxCode are resolved on read through
 * the optional lazy loader and load invoker, and assigning one of them rewrites the matching id
 * field. The API interfaces see Amount through a mutable wrapper that is built on demand and
 * rebuilt after deserialization, and they see AmountForeign as nullable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Entities.Lines;


using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public partial class PurchaseOrderFinancialLineTemplate : PurchaseOrderLineTemplateBase, ISAPIPurchaseOrderFinancialLineTemplate, IFinanceTaxCodeLine, IFinanceLine, IDescriptionLine
	{

		private int? _AccountId;
		private decimal _Amount;
		private decimal _AmountForeign;
		private int? _JobId;
		private int? _TaxCodeId;
		private DateTime? _Date;

		[System.NonSerialized]
		private Account _Account;

		[System.NonSerialized]
		private Job _Job;

		/// <summary>
		/// Unlike _Account and _Job, this field is not excluded from serialization.
		/// </summary>
		private TaxCode _TaxCode;


		/// <summary>
		/// Type codes 4 to 9 for this family of templates; the parameterless constructor gives this
		/// class 4 and the freight template 6.
		/// </summary>
		[System.NonSerialized]
		public static IEnumerable<Int32> PurchaseOrderFinancialLineTemplate_TypeIds = new List<Int32>() { 4, 5, 6, 7, 8, 9 };


        /// <summary>
        /// Handed out through the API Amount property; it is not serialized, so OnDeserialized
        /// recreates it.
        /// </summary>
        [System.NonSerialized]
        private IMutableAmount _amount;

        /// <summary>
        /// Setting Amount to zero here raises no events: _Amount already defaults to 0, so the
        /// setter's inequality check fails and nothing is sent.
        /// </summary>
        private void OnCreated()
		{
            this.PropertyChanged += OnPropertyChangedEvent;
            this.Amount = decimal.Zero;
		}


		/// <summary>
		/// Clears the three navigation fields, marks the line as type 4 and then runs OnCreated.
		/// </summary>
		public PurchaseOrderFinancialLineTemplate() : base()
		{
			_Account = null;
			_Job = null;
			_TaxCode = null;
			_Type = 4;
			OnCreated();
		}

		/// <summary>
		/// The loader fields are assigned after this() returns, so OnCreated runs while they are
		/// still unset.
		/// </summary>
		public PurchaseOrderFinancialLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}


		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Schema.Column("AccountId")]
		public int? AccountId
		{
			get { return _AccountId; }
			set
			{
				if (_AccountId != value)
				{
					this.SendPropertyChanging();
					_AccountId = value;
					this.SendPropertyChanged("AccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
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
						// The converted result is discarded, so the call only checks that the
						// value fits decimal(19,6) and the stored value is never rounded. For
						// example, 12345678901234 has 14 whole digits, more than the 13 that fit,
						// and ends up as a HuxleyDataException.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DecimalPrecisionError, ex);
					}

					this.SendPropertyChanging();
					_Amount = value;
					this.SendPropertyChanged("Amount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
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
						// Same decimal(19,6) check as Amount, with the stored value left
						// unrounded.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DecimalPrecisionError, ex);
					}

					this.SendPropertyChanging();
					_AmountForeign = value;
					this.SendPropertyChanged("AmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Schema.Column("JobId")]
		public int? JobId
		{
			get { return _JobId; }
			set
			{
				if (_JobId != value)
				{
					this.SendPropertyChanging();
					_JobId = value;
					this.SendPropertyChanged("JobId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Schema.Column("TaxCodeId")]
		public int? TaxCodeId
		{
			get { return _TaxCodeId; }
			set
			{
				if (_TaxCodeId != value)
				{
					this.SendPropertyChanging();
					_TaxCodeId = value;
					this.SendPropertyChanged("TaxCodeId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Schema.Column("Date", TypeName = "datetime")]
		public DateTime? Date
		{
			get { return _Date; }
			set
			{
				if (_Date != value)
				{
					if (value != null)
					{
						// Rejects dates outside the range SQL Server datetime can hold, such as
						// DateTime.MinValue. Null skips the check and clears the date.
						if (value.Value < SqlDateTime.MinValue.Value || value.Value > SqlDateTime.MaxValue.Value)
						{
							throw new HuxleyDataException(ExceptionCodes.DecimalPrecisionError, "Invalid Date", new object[] { value });
						}
					}

					this.SendPropertyChanging();
					_Date = value;
					this.SendPropertyChanged("Date");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		private Account Account
		{
			get
			{
				// Both hooks are optional; with neither set, the getter just returns the field.
				_LazyLoader?.Load(this, "Account");

				_LoadInvoker?.Invoke(_Account);

				return _Account;
			}
			set
			{
				if (_Account != value)
				{
					this.SendPropertyChanging();
					_Account = value;
					this.SendPropertyChanged("Account");

					// Writes _AccountId directly rather than through AccountId, so only the
					// "Account" change is announced. The id follows the new entity's RealId, and
					// null clears it.
					if (value != null)
					{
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

		[MappedAttribute]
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
				if (_Job != value)
				{
					this.SendPropertyChanging();
					_Job = value;
					this.SendPropertyChanged("Job");

					// As with Account, _JobId is updated directly from RealId, or cleared on null.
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


		[MappedAttribute]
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
				if (_TaxCode != value)
				{
					this.SendPropertyChanging();
					_TaxCode = value;
					this.SendPropertyChanged("TaxCode");

					// As with Account, _TaxCodeId is updated directly from RealId, or cleared on
					// null.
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


		#region Copy Constructors
		/// <summary>
		/// Starts from a default-constructed line, then CopyEntity fills it from the source.
		/// </summary>
		protected PurchaseOrderFinancialLineTemplate(PurchaseOrderFinancialLineTemplate source) : this()
		{
			this.CopyEntity(source);
		}


		/// <summary>
		/// Returns a separate instance built by the copy constructor.
		/// </summary>
		public override ISAPIPurchaseOrderLineTemplateBase Clone()
		{
			return new PurchaseOrderFinancialLineTemplate(this);
		}
		#endregion

        IMutableAmount VALNEVIK.Huxley.API.Entities.Lines.IPurchaseOrderFinancialLineTemplate.Amount
        {
            get
            {
                // Built on first use, because the field is null until something asks for it.
                if (this._amount == null)
                    this.InitializeAmount();
                return this._amount;
            }
        }

        decimal? IAmountsLine.AmountForeign
        {
            get
            {
                return this.AmountForeign;
            }
            set
            {
                // A null assignment stores 0, so the getter never yields null.
                this.AmountForeign = value.GetValueOrDefault();
            }
        }

      

        decimal? VALNEVIK.Huxley.API.Entities.Lines.IPurchaseOrderFinancialLineTemplate.AmountForeign
        {
            get
            {
                return this.AmountForeign;
            }
            set
            {
                // Same mapping as the IAmountsLine view: null becomes 0.
                this.AmountForeign = value.GetValueOrDefault();
            }
        }

        private void InitializeAmount()
        {
            // Reads and writes go through the Amount property, so writes made through the wrapper
            // get the same precision check and notifications.
            this._amount = (IMutableAmount)new MutableAmount((Func<decimal>)(() => this.Amount), (Action<decimal>)(_v => this.Amount = _v));
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // Restores the wrapper that the serializer skipped.
            this.InitializeAmount();
        }


        IMutableAmount IAmountsLine.Amount
        {
            get
            {
                // Shares the one wrapper with the IPurchaseOrderFinancialLineTemplate view, so
                // both interfaces act on the same Amount.
                return ((VALNEVIK.Huxley.API.Entities.Lines.IPurchaseOrderFinancialLineTemplate)this).Amount;
            }
        }



	}
}
