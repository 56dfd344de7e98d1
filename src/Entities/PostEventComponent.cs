/*
 * Adds an account reference to a tax transaction component, storing AccountId as its own mapped
 * column alongside the base class's fields. The private Account navigation loads lazily through
 * the injected services and keeps AccountId in step when assigned. There are three creation
 * routes: Clone uses the copy constructor and Copy, Duplicate copies value-type members into a
 * fresh instance, and CreateFromDynamic fills an instance from a dynamic object.
 */
using System;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class PostEventComponent : TaxTransactionComponent, ISAPIPostEventComponent
	{
		private int _AccountId; [NonSerialized] private Account _Account;
		[NonSerialized]
		public static int PostEventComponent_TypeId = (int)TaxTransactionComponentType.PostEventComponent;
		/// <summary>
		/// Both fields are written directly, so construction raises no events or change detection.
		/// </summary>
		public PostEventComponent() : base()
		{
			this._Account = default(Account);
			this._Type = (int)TaxTransactionComponentType.PostEventComponent;
		}

		public PostEventComponent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		[MappedAttribute]
		[Column("AccountId")]
		public int AccountId
		{
			get { return _AccountId; }
			set
			{
				if (_AccountId != value)
				{
					SendPropertyChanging();
					_AccountId = value;
					SendPropertyChanged("AccountId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
		private Account Account
		{
			get
			{
				_LazyLoader?.Load(this, "Account");
				_LoadInvoker?.Invoke(_Account);
				return _Account;
			}
			set
			{
				if (_Account != value)
				{
					SendPropertyChanging();
					_Account = value;
					SendPropertyChanged("Account");

					// AccountId is written through its field, so only the Account events fire; a
					// null account sets the id to 0.
					if (value != null)
					{
						_AccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						_AccountId = 0;
					}
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        protected PostEventComponent(PostEventComponent other)
            : this()
		{
            Copy(other);
        }

        public override ISAPITaxTransactionComponent Clone()
        {
            return new PostEventComponent(this);
        }

 		#region Overrides
        /// <summary>
        /// Starts from a new instance with the default type and no services, then copies value-type
        /// members from this one.
        /// </summary>
        public override ISAPITaxTransactionComponent Duplicate()
        {
            var duplicate = new PostEventComponent();

			LinqEntityCopier.CopyValueTypes(duplicate, this, false);

            return duplicate;
		}

		/// <summary>
		/// AccountId is read through dynamic binding, so the source must expose a member
		/// convertible to int, or the binder throws at run time. The base fields are filled
		/// afterwards.
		/// </summary>
		internal static PostEventComponent CreateFromDynamic( dynamic taxTransactionComponent )
		{
			var entity = new PostEventComponent();
			entity._AccountId = taxTransactionComponent.AccountId;
			TaxTransactionComponent.CreateFromDynamic( entity , taxTransactionComponent );
			return entity;
		}
		#endregion
	}
}
