/*
 * Defines an identifier sequence tied to an account, marked as type 2 through _Type, EventType and
 * a static type id. The Account setter keeps the nullable AccountId in step with the related
 * account and with that account's sequence collection. The attach and delete overrides add the
 * inherited SequenceNumber to the lists the base class builds, so the number is attached and
 * deleted together with the sequence.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.ValidationFramework;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class AccountIdentifierSequence : IdentifierSequence, ISAPIAccountIdentifierSequence
	{
		private int? _AccountId;
		private Account _Account;
		
		
		private void OnCreated()
		{
			EventType = 2;
		}

		public AccountIdentifierSequence() 
			: base ()
		{
			_Account = null;
			// Both the type field and EventType are set to 2, which matches
			// AccountIdentifierSequence_TypeId.
			this._Type = 2;
			OnCreated();
		}
		
		public AccountIdentifierSequence(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		[MappedAttribute]
		[Column("AccountId")]
		public int? AccountId
		{
			get { return this._AccountId; }
			set
			{
				if (this._AccountId != value)
				{
					this.SendPropertyChanging();
					this._AccountId = value;
					this.SendPropertyChanged("AccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		public Account Account
		{
			get 
			{
				if (this._LazyLoader != null)
					_LazyLoader.Load(this, "Account");
				if (this._LoadInvoker != null) _LoadInvoker.Invoke(_Account);
				return this._Account; 
			}
			set
			{
				Account previousValue = this._Account;
				if (previousValue != value)
				{
					this.SendPropertyChanging();
					if (previousValue != null)
					{
						this._Account = null;
						// The field is cleared before removal so the entity no longer points at
						// the old account while it leaves that account's collection.
						previousValue.AccountIdentifierSequence.Remove(this);
					}
					this._Account = value;
					if (value != null)
					{
						value.AccountIdentifierSequence.Add(this);
						this._AccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Unlike AccountBudget, the key here is nullable, so it becomes null when
						// the account is removed.
						this._AccountId = null;
					}
					this.SendPropertyChanged("Account");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		public AccountIdentifierSequence(AccountIdentifierSequence source) : this() 
		{
			this.Copy(source);
		}

		#region ISAPIAccountIdentifierSequence Members

		public ISAPIAccountIdentifierSequence Clone()
		{
			return new AccountIdentifierSequence(this);
		}

		/// <summary>
		/// The interface exposes a non-nullable id. Reading it while AccountId is null throws
		/// InvalidOperationException from Value.
		/// </summary>
		int ISAPIAccountIdentifierSequence.AccountId
		{
			get { return this.AccountId.Value; }
			set { this.AccountId = value; }
		}

		#endregion

		[NonSerialized]
		public static int AccountIdentifierSequence_TypeId = 2;

		/// <summary>
		/// The sequence number is appended after the base items, so the base entities come first.
		/// </summary>
		public override IEnumerable<IPersistable> GetListForAttach()
		{
			List<IPersistable> moreItems = new List<IPersistable>();
			moreItems.Add(SequenceNumber);
			return base.GetListForAttach().Concat(moreItems);
		}

		/// <summary>
		/// The sequence number is merged with the base delete list, so deleting the sequence also
		/// deletes its number.
		/// </summary>
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			List<IPersistable> moreItems = new List<IPersistable>();
			moreItems.Add(SequenceNumber);
			return new ChangeList<IPersistable>(null, moreItems).MergeWith(base.GetChangeListForDelete());
		}
	}
}
