/*
 * Maps a cash receipt event template between its database-mapped form (PaymentDetails, AccountId,
 * BusinessEventLineTemplate) and its transfer-object form (Lines, PaymentBankingDetails). OnLoaded
 * builds the transfer side from the mapped side, with lines ordered by LineNumber and the payment
 * value object filled from the PaymentDetails row. PrepareForInsert and PrepareForUpdate copy the
 * transfer side back, recompute Amount and create or update the PaymentDetails row. The
 * GetChangeListFor methods then gather line and payment-detail inserts and deletes and merge them
 * with the base class lists. The _lines collection, including its Removed list, is the state
 * shared by all of these steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Model for defined Cash Receipt Event Template entity
    /// </summary>
    [Serializable]
	public class CashReceiptEventTemplate : BaseTransferEventTemplate, ICashReceiptEventTemplate, ISAPICashReceiptEventTemplate, ICloneable<ISAPICashReceiptEventTemplate>
    {
		#region Internal Fields


        /// <summary>
        /// Backing field for AccountId. The Account setter also writes it directly, so that path
        /// raises no "AccountId" change notification.
        /// </summary>
        private int? _AccountId;

        /// <summary>
        /// Foreign key for PaymentDetails. The PaymentDetails setter keeps it in step using the
        /// related entity's RealId.
        /// </summary>
        private int? _PaymentDetailsId;
        private PaymentDetails _PaymentDetails;
		/// <summary>
		/// Unlike _PaymentDetails, the related Account is left out of serialization.
		/// </summary>
		[NonSerialized]
		private Account _Account;


        /// <summary>
        /// Mapped line collection. The constructor creates it as a NotifyingHashSet wired to
        /// attach_ and detach_BusinessEventLineTemplate, so membership changes set or clear each
        /// line's BusinessEventTemplate.
        /// </summary>
        private ICollection<CashReceiptEventLineTemplateBase> _BusinessEventLineTemplate;
        /// <summary>
        /// Payment value object behind PaymentBankingDetails. OnLoaded fills it from
        /// PaymentDetails, and PrepareForInsert and PrepareForUpdate read it back into a
        /// PaymentDetails row.
        /// </summary>
        private IPaymentDetails _paymentDetailsVO;
        /// <summary>
        /// Transfer-side lines, which also track removed lines in Removed. Stays null until Lines
        /// is read or OnLoaded or Copy assigns it.
        /// </summary>
        private EntityTrackingCollection<ICashReceiptEventLineTemplateBase,
            Services.API.Templates.ISAPICashReceiptEventLineTemplateBase,
            CashReceiptEventLineTemplateBase> _lines;

        #endregion

        #region Constants

        [NonSerialized]
		public static int CashReceiptEventTemplate_TypeId = 5;

		#endregion

		/// <summary>
		/// Hooks the line collection to this template before anything else uses it, and sets _Type
		/// to the same value as CashReceiptEventTemplate_TypeId.
		/// </summary>
		public CashReceiptEventTemplate()
        {
            _PaymentDetails = default(PaymentDetails);
            _Account = default(Account);
            _BusinessEventLineTemplate = new NotifyingHashSet<CashReceiptEventLineTemplateBase>(
                                         this,
                                         this.attach_BusinessEventLineTemplate,
                                         this.detach_BusinessEventLineTemplate);
            _Type = 5;
        }

        /// <summary>
        /// Chains to this() first so the hooked collection exists before the loaders are stored.
        /// </summary>
        public CashReceiptEventTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

		#region Mapped Properties

        /// <summary>
        /// The id of the [Account] table record
        /// </summary>
        [MappedAttribute()]
		[Column("AccountId")]
		public int? AccountId
		{
			get
			{
				return this._AccountId;
			}
			set
			{
                int? old = this._AccountId;
                // With both values present they are compared by value, otherwise by nullness: old
                // null and new 3 counts as a change, while both null does not.
                if ((old != null && value != null) ? (old.Value != value.Value) : (old != value))
                {
					this.SendPropertyChanging();
					this._AccountId = value;
					this.SendPropertyChanged("AccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        /// <summary>
        /// Payment Details information
        /// </summary>
        /// <remarks>
        /// Link to PaymentDetails table
        /// </remarks>
        [MappedAttribute()]
        public PaymentDetails PaymentDetails
        {
            get
            {
                // Each read first asks the loaders to fill the navigation, so the returned field
                // may have just been loaded.
                if (this._LazyLoader != null)
                {
                    this._LazyLoader.Load(this, "PaymentDetails");
                }
                if (this._LoadInvoker != null)
                {
                    this._LoadInvoker.Invoke(this._PaymentDetails);
                }
                return this._PaymentDetails;
            }
            set
            {
                PaymentDetails old = this._PaymentDetails;
                // Reference comparison, so a distinct instance holding equal data still replaces
                // the current one.
                if ((object)old != (object)value)
                {
                    this.SendPropertyChanging();
                    if (old != null)
                    {
                        // The old entity is unlinked from its BusinessEventTemplate collection and
                        // the new one is linked, keeping both ends of the relation in step with
                        // this reference.
                        this._PaymentDetails = default(PaymentDetails);
                        old.BusinessEventTemplate.Remove(this);
                    }
                    this._PaymentDetails = value;
                    if (value != null)
                    {
                        value.BusinessEventTemplate.Add(this);
                        // A null value clears the foreign key. Otherwise the key comes from the
                        // related entity's RealId.
                        this._PaymentDetailsId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._PaymentDetailsId = default(int?);
                    }
                    this.SendPropertyChanged("PaymentDetails");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }



        [MappedAttribute()]
		[Column("PaymentDetailsId")]
		public int? PaymentDetailsId
		{
			get
			{
				return this._PaymentDetailsId;
			}
			set
			{
                int? old = this._PaymentDetailsId;
                if ((old != null && value != null) ? (old.Value != value.Value) : (old != value))
                {
					this.SendPropertyChanging();
					this._PaymentDetailsId = value;
					this.SendPropertyChanged("PaymentDetailsId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}





		[MappedAttribute()]
		private Account Account
		{
			get
			{
				if (this._LazyLoader != null)
				{
					this._LazyLoader.Load(this, "Account");
				}
				if (this._LoadInvoker != null)
				{
					this._LoadInvoker.Invoke(this._Account);
				}
				return this._Account;
			}
			set
			{
				// Unlike the PaymentDetails setter, this one raises "Account" but not "AccountId",
				// and does not touch any collection on the Account side.
				if ((object)this._Account != (object)value)
				{
					this.SendPropertyChanging();
					this._Account = value;
					this.SendPropertyChanged("Account");
					if (value != null)
					{
						this._AccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._AccountId = default(int?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


        /// <summary>
        /// The collection of cash receipt line templates belonging to this template
        /// </summary>
        [MappedAttribute()]
        public ICollection<CashReceiptEventLineTemplateBase> BusinessEventLineTemplate
        {
            get
            {
                if (this._LazyLoader != null)
                {
                    this._LazyLoader.Load(this, "BusinessEventLineTemplate");
                }
                if (this._LoadInvoker != null)
                {
                    this._LoadInvoker.Invoke<CashReceiptEventLineTemplateBase>(this._BusinessEventLineTemplate);
                }
                return this._BusinessEventLineTemplate;
            }
            set
            {
                this._BusinessEventLineTemplate = value;
                // Only a NotifyingHashSet gets entity services injected. Any other collection type
                // is stored without the attach and detach hooks.
                if (value is NotifyingHashSet<CashReceiptEventLineTemplateBase>)
                {
                    (value as NotifyingHashSet<CashReceiptEventLineTemplateBase>).InjectEntityServices(this);
                }
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
        /// <summary>
        /// Called by the NotifyingHashSet when a line is added, so the line's back-reference points
        /// to this template.
        /// </summary>
        private void attach_BusinessEventLineTemplate(CashReceiptEventLineTemplateBase entity)
        {
            this.SendPropertyChanging();
            entity.BusinessEventTemplate = this;
        }
        private void detach_BusinessEventLineTemplate(CashReceiptEventLineTemplateBase entity)
        {
            this.SendPropertyChanging();
            entity.BusinessEventTemplate = default(CashReceiptEventTemplate);
        }

        #endregion Mapped Properties

        #region Parse Domain Model to SAPI Transfer Object

        /// <summary>
        /// Creates an empty tracking collection on first read. Later code, such as
        /// GetListForAttach, relies on this to make _lines non-null.
        /// </summary>
        public IList<ICashReceiptEventLineTemplateBase> Lines
        {
            get
            {
                if (object.Equals(this._lines, null))
                {
                    this._lines = new EntityTrackingCollection<ICashReceiptEventLineTemplateBase, Services.API.Templates.ISAPICashReceiptEventLineTemplateBase, CashReceiptEventLineTemplateBase>();
                }

                return this._lines;
            }
        }

        /// <summary>
        /// Returns the field as is, so it is null until Lines, OnLoaded or Copy has assigned it.
        /// </summary>
        public EntityTrackingCollection<ICashReceiptEventLineTemplateBase, Services.API.Templates.ISAPICashReceiptEventLineTemplateBase, CashReceiptEventLineTemplateBase> TrackingLines
        {
            get
            {
                return this._lines;
            }
        }

        /// <summary>
        /// Plain value object with no change tracking. Changing it has no effect on PaymentDetails
        /// until PrepareForInsert or PrepareForUpdate runs.
        /// </summary>
        public IPaymentDetails PaymentBankingDetails
        {
            get
            {
                return this._paymentDetailsVO;
            }
            set
            {
                this._paymentDetailsVO = value;
            }
        }

        #endregion

        /// <summary>
        /// Calculates the amount from related child records.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();

            // Moves the transfer lines into the mapped collection. The cast requires every line to
            // be a CashReceiptEventLineTemplateBase.
            foreach (ICashReceiptEventLineTemplateBase line in this.Lines)
            {
                this.BusinessEventLineTemplate.Add((CashReceiptEventLineTemplateBase)line);
            }
            
            // Stores the calculated amount on the mapped property. It is read through the
            // interface, where GetAmount totals the lines.
            this.Amount = ((IBaseTransferEventTemplate) this).Amount.Value;

            // A PaymentDetails row is created only when banking details exist and their
            // PaymentMethodId is not treated as new by IsNew.
            if (this.PaymentBankingDetails != null && !this.PaymentBankingDetails.PaymentMethodId.IsNew())
            {
                var details = new PaymentDetails();
                SetUpPaymentDetails(details, this.PaymentBankingDetails);
                this.PaymentDetails = details;
            }
        }

        /// <summary>
        /// Copies base state, then clones PaymentDetails, the banking value object and the lines.
        /// The copy therefore gets its own instances instead of sharing them with other.
        /// </summary>
        protected void Copy(CashReceiptEventTemplate other)
        {
            base.Copy(other);
            if (other.PaymentDetails != null)
            {
                this.PaymentDetails = other.PaymentDetails.Clone();
            }
            if (other.PaymentBankingDetails != null)
            {
                // We don't mind copying the value object here since it does not have a connection to the db.
                this.PaymentBankingDetails = ((ValueObjects.PaymentDetailsVO)other.PaymentBankingDetails).Clone();
            }
            if (other._lines != null)
            {
                this._lines = other._lines.Clone();
            }
        }

        /// <summary>
        /// Runs this() first so the copy gets its own hooked collection before Copy fills it.
        /// </summary>
        protected CashReceiptEventTemplate(CashReceiptEventTemplate other) : this()
        {
            Copy(other);
        }

        public ISAPICashReceiptEventTemplate Clone()
        {
            return new CashReceiptEventTemplate(this);
        }

        protected override decimal GetAmount()
        {
            // Only lines that implement IFinanceLine contribute to the exclusive total.
            return BaseTransferEventTemplate.GetExclusiveAmountTotal(Lines.OfType<IFinanceLine>());
        }

        /// <summary>
        /// Hydrates relationship objects.
        /// </summary>
        public override void OnLoaded()
        {
            base.OnLoaded();
            // Rebuilds the transfer lines from the mapped collection sorted by LineNumber,
            // replacing any earlier _lines. For example, lines numbered 3, 1, 2 come out as 1, 2,
            // 3.
            _lines = new EntityTrackingCollection<ICashReceiptEventLineTemplateBase, Services.API.Templates.ISAPICashReceiptEventLineTemplateBase, CashReceiptEventLineTemplateBase>(
                this.BusinessEventLineTemplate.OrderBy(l => l.LineNumber).Cast<ICashReceiptEventLineTemplateBase>());

            // Without a PaymentDetails row, PaymentBankingDetails is left unchanged.
            if (this.PaymentDetails != null)
            {
                var paymentDetailsVO = new ValueObjects.PaymentDetailsVO();
                SetUpPaymentDetailsVO(paymentDetailsVO, this.PaymentDetails);
                this.PaymentBankingDetails = paymentDetailsVO;
            }
        }

        /// <summary>
        /// Gets a list of persistable objects to attach to this object.
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var attachList = new List<IPersistable>();
            // Collects saved lines (not IsNew) and removed lines to attach. Reading Lines here
            // also ensures _lines is non-null before Removed is used below.
            attachList.AddRange(this.Lines.Where(l => !l.IsNew).Cast<IPersistable>());
            attachList.AddRange(this._lines.Removed.Cast<IPersistable>());

            return base.GetListForAttach().Concat(attachList);
        }

        /// <summary>
        /// Makes sure the ids for any children are set before the save occurs.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();

            // Each line is added to the mapped collection and then asked to prepare itself for
            // update.
            foreach (ICashReceiptEventLineTemplateBase line in this.Lines)
            {
                // Casts to the base type, the same as PrepareForInsert.
                this.BusinessEventLineTemplate.Add((CashReceiptEventLineTemplateBase)line);
                (line as IPersistable).PrepareForUpdate();
            }

            // Lines removed on the transfer side are taken out of the mapped collection if
            // present. TrackingLines is non-null here because Lines was read just above.
            foreach (ICashReceiptEventLineTemplateBase line in TrackingLines.Removed)
            {
                if (this.BusinessEventLineTemplate.Contains((CashReceiptEventLineTemplateBase)line))
                {
                    this.BusinessEventLineTemplate.Remove((CashReceiptEventLineTemplateBase)line);
                }
            }

            // Recomputes Amount from the current lines, as in PrepareForInsert.
            this.Amount = ((IBaseTransferEventTemplate) this).Amount.Value;
            // Here a positive PaymentMethodId is required, whereas PrepareForInsert tests it with
            // IsNew.
            if (this.PaymentBankingDetails != null && this.PaymentBankingDetails.PaymentMethodId > 0)
            {
                // A stored key (positive PaymentDetailsId) means the loaded row is updated in
                // place. Otherwise a new PaymentDetails is created and assigned, which also sets
                // the key.
                if (this.PaymentDetailsId.HasValue && (this.PaymentDetailsId.Value > 0))
                {
                    //Update existing PaymentDetail
                    SetUpPaymentDetails(this.PaymentDetails, this.PaymentBankingDetails);
                }
                else
                {
                    //Create PaymentDetail
                    var details = new PaymentDetails();
                    SetUpPaymentDetails(details, this.PaymentBankingDetails);
                    this.PaymentDetails = details;
                }
            }
        }

        /// <summary>
        /// Gets a list of persistables to be persisted in an update operation.
        /// </summary>
        /// <returns></returns>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            var itemsToInsert = new List<IPersistable>();
            var itemsToDelete = new List<IPersistable>();

            // New lines contribute only their insert lists. Saved lines contribute both the insert
            // and delete lists from their update change lists.
            foreach (CashReceiptEventLineTemplateBase line in this._lines)
            {
                if (line.IsNew)
                {
                    IChangeList<IPersistable> changes = (line as IPersistable).GetChangeListForInsert();
                    itemsToInsert.AddRange(changes.ItemsToInsert);
                }
                else
                {
                    IChangeList<IPersistable> changes = (line as IPersistable).GetChangeListForUpdate();
                    itemsToInsert.AddRange(changes.ItemsToInsert);
                    itemsToDelete.AddRange(changes.ItemsToDelete);
                }
            }

            // Each removed line contributes its delete change list.
            foreach (CashReceiptEventLineTemplateBase line in this._lines.Removed)
            {
                IChangeList<IPersistable> changes = (line as IPersistable).GetChangeListForDelete();
                itemsToInsert.AddRange(changes.ItemsToInsert);
                itemsToDelete.AddRange(changes.ItemsToDelete);
            }

            if (PaymentDetails != null)
            {
                // When banking details are cleared or their method id is new, the row is queued
                // for delete and unlinked from this template.
                if (PaymentBankingDetails == null || PaymentBankingDetails.PaymentMethodId.IsNew())
                {
                    //The BusinessEventProvider doesn't delete child objects when the child object is removed from the list. Instead it gets
                    //the related object list, deletes them from the database and then attaches this object to the list.
                    //Due to this, we need to delete empty payment details if PaymentDetails doesn't represent a valid LLBL instance.
                    itemsToDelete.Add(this.PaymentDetails);
                    this.PaymentDetails = null;
                }
                else if (this.PaymentDetails.RecordID < 1)
                {
                    //If PaymentDetails relation were changed, insert them to a new PaymentDetails instance.
                    itemsToInsert.Add(this.PaymentDetails);
                }
            }
            // The line and payment-detail changes are merged with the base class change list.
            return base.GetChangeListForUpdate().MergeWith(new Core.ChangeList<IPersistable>(itemsToInsert, itemsToDelete));
        }

        /// <summary>
        /// Gets a list of persistables to be persisted in a delete operation.
        /// </summary>
        /// <returns></returns>
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var itemsToInsert = new List<IPersistable>();
            // The template itself is queued for delete first, followed by its children.
            var itemsToDelete = new List<IPersistable> { this };

            // Unsaved lines are skipped because there is no stored row to delete.
            foreach (CashReceiptEventLineTemplateBase line in this._lines)
            {
                if (!line.IsNew)
                {
                    IChangeList<IPersistable> changes = (line as IPersistable).GetChangeListForDelete();
                    itemsToInsert.AddRange(changes.ItemsToInsert);
                    itemsToDelete.AddRange(changes.ItemsToDelete);
                }
            }

            foreach (CashReceiptEventLineTemplateBase line in this._lines.Removed)
            {
                IChangeList<IPersistable> changes = (line as IPersistable).GetChangeListForDelete();
                itemsToInsert.AddRange(changes.ItemsToInsert);
                itemsToDelete.AddRange(changes.ItemsToDelete);
            }
            // A PaymentDetails row with RecordID below 1 is queued for insert, and it is queued
            // for delete when PaymentBankingDetails is null.
            if (PaymentDetails != null)
            {
                if (this.PaymentDetails.RecordID < 1)
                {
                    itemsToInsert.Add(this.PaymentDetails);
                }
                if (PaymentBankingDetails == null)
                {
                    itemsToDelete.Add(this.PaymentDetails);
                }
            }

            return base.GetChangeListForDelete().MergeWith(new Core.ChangeList<IPersistable>(itemsToInsert, itemsToDelete));
        }


        /// <summary>
        /// The value object must also implement ICardPaymentDetails and IBankPaymentDetails.
        /// Otherwise the casts throw InvalidCastException.
        /// </summary>
        private void SetUpPaymentDetails(PaymentDetails paymentDetails, IPaymentDetails paymentDetailsVO)
        {
            paymentDetails.Notes = paymentDetailsVO.Notes;
            paymentDetails.PaymentMethodId = paymentDetailsVO.PaymentMethodId;
            var cardDetails = (ICardPaymentDetails)paymentDetailsVO;
            paymentDetails.CardNumber = cardDetails.CardNumber;
            paymentDetails.CardName = cardDetails.CardName;
            paymentDetails.AuthorisationCode = cardDetails.AuthorisationCode;
            var bankDetails = (IBankPaymentDetails)paymentDetailsVO;
            paymentDetails.BankNumber = bankDetails.BankNumber;
            paymentDetails.AccountNumber = bankDetails.AccountNumber;
            paymentDetails.AccountName = bankDetails.AccountName;
            paymentDetails.ChequeNumber = bankDetails.ChequeNumber;
        }

        /// <summary>
        /// Mirror of SetUpPaymentDetails, copying the row into the value object under the same cast
        /// requirements.
        /// </summary>
        private void SetUpPaymentDetailsVO(IPaymentDetails paymentDetailsVO, PaymentDetails paymentDetails)
        {
            paymentDetailsVO.PaymentMethodId = paymentDetails.PaymentMethodId;
            paymentDetailsVO.Notes = paymentDetails.Notes;
            var cardDetails = (ICardPaymentDetails)paymentDetailsVO;
            cardDetails.CardNumber = paymentDetails.CardNumber;
            cardDetails.CardName = paymentDetails.CardName;
            cardDetails.AuthorisationCode = paymentDetails.AuthorisationCode;
            var bankDetails = (IBankPaymentDetails)paymentDetailsVO;
            bankDetails.BankNumber = paymentDetails.BankNumber;
            bankDetails.AccountNumber = paymentDetails.AccountNumber;
            bankDetails.AccountName = paymentDetails.AccountName;
            bankDetails.ChequeNumber = paymentDetails.ChequeNumber;
        }
    }
}
