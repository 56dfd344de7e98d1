/*
 * Represents a money transfer between two accounts as a business event: its own AccountId is the
 * source, and the first entry in BusinessEventLine supplies the destination account and the
 * amount. Property setters raise changing and changed notifications and then force change
 * detection. The decimal setters rethrow any failure to fit precision 19, scale 6 as an
 * out-of-range error. Before insert or update, both cached amount columns are refreshed from the
 * first line. CreateFromDynamic fills the backing fields directly and bypasses all of this.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class TransferMoneyEvent : BusinessEvent, ISAPITransferMoneyEvent, ISAPIBusinessEventHasEventProperties
	{
		#region BusinessLayerImpl
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}
		public TransferMoneyEvent()
		{
            _Account = null;
            // The set is given attach and detach callbacks, which set or clear each line's
            // BusinessEvent back-reference as lines are added or removed.
            _BusinessEventLine = new NotifyingHashSet<TransferMoneyEventLine>(this, attach_BusinessEventLine, detach_BusinessEventLine);
            // Matches the static TransferMoneyEvent_TypeId below.
            _Type = 20;
			OnCreated();
		}
		
		/// <summary>
		/// Chains to the parameterless constructor first, so the defaults and the PropertyChanged
		/// hookup are in place before the loaders are stored.
		/// </summary>
		public TransferMoneyEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion
		
        

		#region Properites & Field

        private int? _AccountId;
		[Mapped, Column("AccountId")]
		public int? AccountId
		{
			get { return _AccountId; }
			set
			{
				var previousValue = _AccountId;
				var value_Int32 = value;
				// Notifications and change detection happen only when the value actually differs,
				// so assigning the same id is a no-op.
				if (previousValue != value_Int32)
				{
					SendPropertyChanging();
					_AccountId = value;
					
					SendPropertyChanged("AccountId");
					ForceDetectChanges();
				}
			}
		}
        private decimal _CachedAmount;
		[Mapped, Column("CachedAmount")]
		public decimal CachedAmount
		{
			get { return _CachedAmount; }
			set
			{
				if (this._CachedAmount != value)
				{
					try
					{
						// The converted result is discarded, so this acts only as a range check.
						// Precision 19 with scale 6 leaves 13 integer digits, so a value with 14
						// integer digits fails here.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.OutOfRange, ex);
					}
					SendPropertyChanging();
					this._CachedAmount = value;
					SendPropertyChanged("CachedAmount");
					ForceDetectChanges();
				}
			}
		}
        private decimal _CachedAmountForeign;
		[Mapped, Column("CachedAmountForeign")]
		public decimal CachedAmountForeign
		{
			get { return _CachedAmountForeign; }
			set
			{
				if (this._CachedAmountForeign != value)
				{
					try
					{
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.OutOfRange, ex);
					}
					SendPropertyChanging();
					this._CachedAmountForeign = value;
					SendPropertyChanged("CachedAmountForeign");
					ForceDetectChanges();
				}
			}
		}
        private bool? _IsDeposited;
		[Mapped, Column("IsDeposited")]
		public bool? IsDeposited
		{
			get { return _IsDeposited; }
			set
			{
				var previousValue = _IsDeposited;
				if (previousValue != value)
				{
					SendPropertyChanging();
					_IsDeposited = value;
					
					SendPropertyChanged("IsDeposited");
					ForceDetectChanges();
				}
			}
		}
        [NonSerialized]
        private Account _Account;

		[Mapped]
		private Account Account
		{
			get		
			{
                // Each get asks the lazy loader to load the navigation and then passes the current
                // value to the load invoker; either step is skipped when its loader is null.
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

				    if (value != null)
				    {
				        // Writes the backing field rather than the AccountId property, so the key
				        // stays in step with the assigned account but only the "Account"
				        // notification is raised.
				        _AccountId = ((IEntityServices)value).RealId;

				    }
				    else
				    {
				        _AccountId = null;
				    }

					ForceDetectChanges();
				}
			}
		}

        private ICollection<TransferMoneyEventLine> _BusinessEventLine;

        [Mapped]
        public ICollection<TransferMoneyEventLine> BusinessEventLine
		{
			get
			{
                _LazyLoader?.Load(this, "BusinessEventLine");
                _LoadInvoker?.Invoke(_BusinessEventLine);
                return _BusinessEventLine;
			}
			set
			{
				// Raises no PropertyChanged. Only a NotifyingHashSet gets this entity injected;
				// any other collection is stored as given.
				_BusinessEventLine = value;
				{
					var notifyingset = value as NotifyingHashSet<TransferMoneyEventLine>;
                    if (notifyingset != null)
                    {
                        notifyingset.InjectEntityServices(this);

                    }
                }
				ForceDetectChanges();
			}
		}
		[NonSerialized]
		public static int TransferMoneyEvent_TypeId = 20;

		#endregion

		#region Private Methods
        private void attach_BusinessEventLine(TransferMoneyEventLine entity)
        {
            SendPropertyChanging();
            // Raises PropertyChanging on the event before the line's back-reference changes.
            entity.BusinessEvent = this;
        }
        
        private void detach_BusinessEventLine(TransferMoneyEventLine entity)
        {
            SendPropertyChanging();
            entity.BusinessEvent = null;
        }
        
		#endregion

		protected TransferMoneyEvent(TransferMoneyEvent source) : this()
        {
             Copy(source);
        }

        protected void Copy(TransferMoneyEvent other)
        {
            base.Copy(other);
            // Each line is cloned so the copy gets its own line objects rather than sharing them
            // with the source.
            BusinessEventLine.AddRange(other.BusinessEventLine.Select(l => l.Clone()));
        }

        public ISAPITransferMoneyEvent Clone()
        {
            return new TransferMoneyEvent(this);
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // Includes the lines so they are attached together with the event.
            return base.GetListForAttach().Concat(BusinessEventLine.Cast<IPersistable>());
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // Merges the lines into the delete change list so they are removed along with the
            // event.
            return
                base.GetChangeListForDelete()
                    .MergeWith(new ChangeList<IPersistable>(null, BusinessEventLine.Cast<IPersistable>()));
        }


        /// <summary>
        /// An alias for AccountId. A change raises the AccountId notifications from that setter and
        /// then a separate "FromAccountId" notification.
        /// </summary>
        public int? FromAccountId
        {
            get { return AccountId; }
            set
            {
                if (AccountId == value)
                    return;

                AccountId = value;

                SendPropertyChanged("FromAccountId");
            }
        }

        public int? ToAccountId
        {
            // First() throws if the event has no lines, so at least one line must exist before
            // this is read or set.
            get { return BusinessEventLine.First().AccountId; }
            set
            {
                if (BusinessEventLine.First().AccountId == value)
                    return;

                BusinessEventLine.First().AccountId = value;

                SendPropertyChanged("ToAccountId");
            }
        }

        public decimal Amount
        {
            // The getter also throws if the first line's Amount is null.
            get { return BusinessEventLine.First().Amount.Value; }
            set
            {
                if (BusinessEventLine.First().Amount == value)
                    return;

                BusinessEventLine.First().Amount = value;

                SendPropertyChanged("Amount");
            }
        }
        /// <summary>
        /// Swaps source and destination. For example, from account 5 to account 9 becomes from 9 to
        /// 5. It also sets DateOccurredIs13Period to false.
        /// </summary>
        public void Reverse()
        {
            DateOccurredIs13Period = false;
            var from = FromAccountId;
            FromAccountId = ToAccountId;
            ToAccountId = from;
        }

        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            // Both cached columns receive the same first-line amount. The setter's range check
            // runs here, so an out-of-range amount fails the insert preparation.
            CachedAmount = Amount;
            CachedAmountForeign = Amount;
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            CachedAmount = Amount;
            CachedAmountForeign = Amount;
        }

        public bool IsElectronicallyProcessed { get; set; }

        public string StatementText { get; set; }

        /// <summary>
        /// Assigns backing fields directly, so no notifications, range checks or change detection
        /// occur. The line collection is stored without InjectEntityServices.
        /// </summary>
        public static TransferMoneyEvent CreateFromDynamic(dynamic transferMoneyEventDynamic, ICollection<TransferMoneyEventLine> eventLineBases)
        {
            var ret = new TransferMoneyEvent();

            BusinessEvent.CreateFromDynamic(ret, transferMoneyEventDynamic);

            ret._AccountId = transferMoneyEventDynamic.AccountId;
            ret._BusinessEventLine = eventLineBases;
            ret._CachedAmount = transferMoneyEventDynamic.CachedAmount;
            ret._CachedAmountForeign = transferMoneyEventDynamic.CachedAmountForeign;
            ret._IsDeposited = transferMoneyEventDynamic.IsDeposited;
            // _RecordID is not declared in this class.
            ret._RecordID = transferMoneyEventDynamic.RecordID;
           
            return ret;
        }
    }
}
