/*
 * Defines the payroll category for superannuation expenses, which stores an optional expense
 * account id and a contribution basis code. It keeps the lazily loaded ExpenseAccount object and
 * ExpenseAccountId consistent, calls the change notifiers around each real change, and exposes the
 * stored basis as an API enum. Clone builds a copy through the copy constructor, which copies only
 * the stored values.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Newtonsoft.Json;
using JsonIgnoreAttribute = Newtonsoft.Json.JsonIgnoreAttribute;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using BusinessLayerEntities = VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using APIEntities = VALNEVIK.Huxley.API.Entities;
using APIEnums = VALNEVIK.Huxley.API.Enums;
using SAPIEntities = VALNEVIK.Huxley.Services.API.Entities;
using SAPIPayrollAUEntities = VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SuperannuationExpensePayrollCategory : SuperannuationPayrollCategory
                                  , VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPISuperannuationExpensePayrollCategory //SAPI
	{
		private Int32? _ExpenseAccountId;
		private Int32 _ContributionBasis;
		
		/// <summary>
		/// Kept out of serialization; only _ExpenseAccountId carries the link when the object is
		/// serialized.
		/// </summary>
		[NonSerialized]
		private Account _ExpenseAccount;
		
		#region OnCreated Callback

		private void OnCreated()
		{
            // Adding PropertyChanged event handler: this is necessary when events are overridden from base class.
            // => If event is not overridden, use of partial method OnPropertyChangedEvent for extendibility is possible.
            // => If event is overridden, partial method will not be generated, leaving only the option to use the override

			this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
		}

		#endregion

        #region Constructors

		public SuperannuationExpensePayrollCategory()
		{
			_ExpenseAccount = null;
			// 10 matches SuperannuationExpensePayrollCategory_TypeId below; the two must change
			// together.
			_Type = 10;
			this.OnCreated();
		}

		/// <summary>
		/// Chains to this() first, so _Type and the PropertyChanged handler are set before the
		/// loaders are stored.
		/// </summary>
		public SuperannuationExpensePayrollCategory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}


        #endregion

        #region Database Fields


        /// <summary>
		/// Implementation of database field property: ExpenseAccountId.
		/// </summary>
		[Mapped]
		[Column("ExpenseAccountId")]
		public Int32? ExpenseAccountId
		{
			get { return _ExpenseAccountId; }
			set
			{
				// Assigning the current value, including null to null, does nothing: no
				// notification and no change detection.
				if(_ExpenseAccountId != value)
				{
					SendPropertyChanging();
					_ExpenseAccountId = value;

					SendPropertyChanged("ExpenseAccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Implementation of database field property: ContributionBasis.
		/// </summary>
		[Mapped]
		[Column("ContributionBasis")]
		public Int32 ContributionBasis
		{
			get { return _ContributionBasis; }
			set
			{
				if(_ContributionBasis != value)
				{
					SendPropertyChanging();
					_ContributionBasis = value;

					SendPropertyChanged("ContributionBasis");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        #endregion
        
        #region Navigation Properties


		/// <summary>
		/// This property references the navigation property: ExpenseAccount.
		/// </summary>
		[Mapped]
        private Account ExpenseAccount
		{
			get
			{
                // Loading runs before the field is read, so the caller gets the loaded account;
                // with no loaders attached the field is returned as it stands.
                _LazyLoader?.Load(this, "ExpenseAccount");
				_LoadInvoker?.Invoke(_ExpenseAccount);
				return _ExpenseAccount;
			}
			set
			{
				// Compares by reference, so an equal but distinct Account instance still counts as
				// a change.
				if(!object.ReferenceEquals(_ExpenseAccount, value))
				{
					SendPropertyChanging();
					_ExpenseAccount = value;

					SendPropertyChanged("ExpenseAccount");

					if( value != null)
					{
						// Writes the backing field rather than the ExpenseAccountId property, so
						// the id changes without a separate "ExpenseAccountId" notification.
						_ExpenseAccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Clearing the account clears the id as well, so the object and the id
						// never point at different accounts through this setter.
						_ExpenseAccountId = default(Int32?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
        #region Copy

        protected SuperannuationExpensePayrollCategory(SuperannuationExpensePayrollCategory source) : this()
        {
             Copy(source);
        }

        /// <summary>
        /// Calls the base copy, then copies ExpenseAccountId and ContributionBasis.
        /// </summary>
        protected void Copy(SuperannuationExpensePayrollCategory other)
        {
            base.Copy(other);
            // Only the id is copied, so the copy's ExpenseAccount stays null (from the
            // constructor) until it is loaded.
            _ExpenseAccountId = other._ExpenseAccountId;
            _ContributionBasis = other._ContributionBasis;
        }

        #endregion

        //CUSTOMCODE: Put your customisations here...

        /// <summary>
        /// Type id of SuperannuationExpensePayrollCategory
        /// </summary>
        [NonSerialized]
        public static Int32 SuperannuationExpensePayrollCategory_TypeId = 10;

        public override APIEntities.PayrollAU.PayrollCategoryType GetPayrollCategoryType()
        {
            return APIEntities.PayrollAU.PayrollCategoryType.SuperExpense;
        }
        /// <summary>
        /// The copy constructor runs this() before Copy, so the clone gets type 10 and its own
        /// PropertyChanged handler.
        /// </summary>
        public ISAPISuperannuationExpensePayrollCategory Clone()
        {
            return new SuperannuationExpensePayrollCategory(this);
        }

        APIEnums.Payroll.ExpensePayrollCategoryContributionBasis APIEntities.PayrollAU.ISuperannuationExpensePayrollCategory.ContributionBasis
        {
            get { return (APIEnums.Payroll.ExpensePayrollCategoryContributionBasis)ContributionBasis; }
            // Goes through the public setter, so notification and change detection apply; any enum
            // value is stored as its Int32 without a range check.
            set { ContributionBasis = (Int32)value; }
        }
    }
}
