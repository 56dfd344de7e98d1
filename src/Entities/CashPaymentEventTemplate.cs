/*
 * Holds a payment template entity made of mapped columns whose setters raise change notifications,
 * a private account link that keeps AccountId in step, and a set of line templates whose add and
 * remove callbacks point each line back at this template. Callers edit lines through Lines, an
 * in-memory tracking list that OnLoaded rebuilds from the mapped set ordered by LineNumber and
 * that keeps the lines removed from it. Before saving, PrepareForInsert or PrepareForUpdate copies
 * Lines into the mapped set and stores the computed total in Amount. The change-list methods then
 * turn current, new and removed lines into insert and delete work and merge it with the base
 * class's own lists.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Linq;
    using System.Runtime.Serialization;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;    
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.Core;    
    using VALNEVIK.Huxley.Services.API.Templates;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Services.API.Validation;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    
    /// <summary>
    /// There are no comments for Entities.CashPaymentEventTemplate in the schema.
    /// </summary>
    [Serializable]
    public partial class CashPaymentEventTemplate : BaseTransferEventTemplate, ISAPICashPaymentEventTemplate, ICashPaymentEventTemplate, ICloneable<ISAPICashPaymentEventTemplate>, IShipping
    {
        /// <summary>
        /// Written both by the AccountId setter and directly by the Account setter; the second path
        /// skips the AccountId hooks and sends no AccountId change notification.
        /// </summary>
        private System.Nullable<int> _AccountId;
        /// <summary>
        /// There are no comments for AccountId in the schema.
        /// </summary>
        [Mapped]
        [Column("AccountId")]
        public int? AccountId
        {
            get
            {
                return _AccountId;
            }
    
            set
            {
                // Assigning the value already held does nothing, so no hooks, notifications or
                // change detection run for it; the other mapped setters below work the same way.
                if (_AccountId != value)
                {
                    // The order is fixed: changing hook, changing notice, store, changed notice
                    // naming the column, changed hook, then forced change detection.
                    AccountId_Changing(value);
                    SendPropertyChanging();
                    _AccountId = value;
                    SendPropertyChanged("AccountId");
                    AccountId_Changed();
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for _AccountId in the schema.
        /// </summary>
        partial void AccountId_Changing(int? value);

        /// <summary>
        /// There are no comments for _AccountId in the schema.
        /// </summary>
        partial void AccountId_Changed();

        private bool _ChequeAlreadyPrinted;
        /// <summary>
        /// There are no comments for ChequeAlreadyPrinted in the schema.
        /// </summary>
        [Mapped]
        [Column("ChequeAlreadyPrinted")]
        public bool ChequeAlreadyPrinted
        {
            get
            {
                return _ChequeAlreadyPrinted;
            }
    
            set
            {
                if (_ChequeAlreadyPrinted != value)
                {
                    // OnCreated assigns false, which equals the field's default, so on
                    // construction this setter body never runs.
                    ChequeAlreadyPrinted_Changing(value);
                    SendPropertyChanging();
                    _ChequeAlreadyPrinted = value;
                    SendPropertyChanged("ChequeAlreadyPrinted");
                    ChequeAlreadyPrinted_Changed();
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for _ChequeAlreadyPrinted in the schema.
        /// </summary>
        partial void ChequeAlreadyPrinted_Changing(bool value);

        /// <summary>
        /// There are no comments for _ChequeAlreadyPrinted in the schema.
        /// </summary>
        partial void ChequeAlreadyPrinted_Changed();

        /// <summary>
        /// Holds a DocumentAction as an int; DocumentActionIntended reads and writes it, and
        /// OnCreated sets it to Saved, so templates built by the constructors do not start with
        /// null.
        /// </summary>
        private System.Nullable<int> _DeliveryIntention;
        /// <summary>
        /// There are no comments for DeliveryIntention in the schema.
        /// </summary>
        [Mapped]
        [Column("DeliveryIntention")]
        public int? DeliveryIntention
        {
            get
            {
                return _DeliveryIntention;
            }
    
            set
            {
                if (_DeliveryIntention != value)
                {
                    DeliveryIntention_Changing(value);
                    SendPropertyChanging();
                    _DeliveryIntention = value;
                    SendPropertyChanged("DeliveryIntention");
                    DeliveryIntention_Changed();
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for _DeliveryIntention in the schema.
        /// </summary>
        partial void DeliveryIntention_Changing(int? value);

        /// <summary>
        /// There are no comments for _DeliveryIntention in the schema.
        /// </summary>
        partial void DeliveryIntention_Changed();

        /// <summary>
        /// The 255-character limit exists only as an attribute; this setter stores strings of any
        /// length.
        /// </summary>
        private string _Address;
        /// <summary>
        /// There are no comments for Address in the schema.
        /// </summary>
        [Mapped]
        [Column("Address")]
        [StringLength(255)]
        public string Address
        {
            get
            {
                return _Address;
            }
    
            set
            {
                if (_Address != value)
                {
                    Address_Changing(value);
                    SendPropertyChanging();
                    _Address = value;
                    SendPropertyChanged("Address");
                    Address_Changed();
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for _Address in the schema.
        /// </summary>
        partial void Address_Changing(string value);

        /// <summary>
        /// There are no comments for _Address in the schema.
        /// </summary>
        partial void Address_Changed();

        /// <summary>
        /// Not serialized, so after deserialization this link is empty while _AccountId keeps its
        /// value.
        /// </summary>
        [NonSerialized]
        private Account _Account;
        /// <summary>
        /// There are no comments for Account in the schema.
        /// </summary>
        [Mapped]
        private Account Account
        {
            get
            {
                // A loader is present only when one was passed to the two-argument constructor;
                // each read then asks it to load the navigation, and the load invoker is handed
                // the current field value.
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
                    Account_Changing(value);
                    SendPropertyChanging();
                    _Account = value;
                    SendPropertyChanged("Account");

                    // Copies the account's RealId into the key field so AccountId follows the
                    // link; setting the link to null clears the key as well.
                    if (value != null)
                    {
                        _AccountId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _AccountId = default(Int32?);
                    }

                    Account_Changed();
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for _Account in the schema.
        /// </summary>
        partial void Account_Changing(Account value);

        /// <summary>
        /// There are no comments for _Account in the schema.
        /// </summary>
        partial void Account_Changed();

        private ICollection<CashPaymentEventLineTemplateBase> _BusinessEventLineTemplate;

        /// <summary>
        /// There are no comments for BusinessEventLineTemplate in the schema.
        /// </summary>
        [Mapped]
        public ICollection<CashPaymentEventLineTemplateBase> BusinessEventLineTemplate
        {
            get
            {
                // The same loader and invoker steps as the Account getter run here on every read
                // of the collection.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "BusinessEventLineTemplate");
                }
                
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_BusinessEventLineTemplate);
                }

                return _BusinessEventLineTemplate;
            }

            set
            {
                // A replacement collection receives this entity through InjectEntityServices only
                // when it is a NotifyingHashSet; a collection of any other type is stored as
                // given.
                _BusinessEventLineTemplate = value;
                (value as NotifyingHashSet<CashPaymentEventLineTemplateBase>)?.InjectEntityServices(this);
                       ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// Passed to the line set as its add callback in the constructor. No recursion follows: the
        /// line's setter stores its new parent before adding itself to this set, so the nested
        /// assignment sees an equal value and returns.
        /// </summary>
        private void attach_BusinessEventLineTemplate(CashPaymentEventLineTemplateBase entity)
        {
            SendPropertyChanging();
            entity.BusinessEventTemplate = this;
        }
        
        /// <summary>
        /// Passed as the remove callback; clearing the line's parent through its setter also sets
        /// the line's BusinessEventTemplateId to null.
        /// </summary>
        private void detach_BusinessEventLineTemplate(CashPaymentEventLineTemplateBase entity)
        {
            SendPropertyChanging(); 
            entity.BusinessEventTemplate = null;
        }

        [NonSerialized]
        private IAmount _amount;

        /// <summary>
        /// The wrapper is given GetAmount as its source, so the value it reports comes from the
        /// lines in Lines.
        /// </summary>
        private void InitializeAmount()
        {
            _amount = new Amount(GetAmount);
        }

        /// <summary>
        /// _amount is not serialized, so it is rebuilt here; the IBaseTransferEventTemplate.Amount
        /// getter also creates it on demand.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            InitializeAmount();
        }

        public CashPaymentEvent Parent { get; set; }

        /// <summary>
        /// Deleted lines are tracked by this.<see cref="_lines"/>, which is of type EntityTrackingCollection
        /// </summary>
        private EntityTrackingCollection<ICashPaymentEventLineTemplateBase, ISAPICashPaymentEventLineTemplateBase, CashPaymentEventLineTemplateBase> _lines;

        /// <summary>
        /// Deleted lines are tracked by this.<see cref="_lines"/>, which is of type EntityTrackingCollection
        /// </summary>
        public EntityTrackingCollection<ICashPaymentEventLineTemplateBase, ISAPICashPaymentEventLineTemplateBase, CashPaymentEventLineTemplateBase> TrackingLines
        {           
            // Returns the field as it stands, which stays null until Lines, OnLoaded or Copy
            // assigns it; PrepareForUpdate reads Removed only after iterating Lines, which creates
            // the list if needed.
            get { return _lines; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CashPaymentEventTemplate" /> class.
        /// </summary>
        /// <summary>
        /// You must supply a LazyLoader if you want lazy loading to work.
        /// </summary>
        public CashPaymentEventTemplate()
            : base()
        {
            _Account = null;
            // Wiring the set to the attach and detach methods means adding a line here sets its
            // parent, and removing it clears that link.
            _BusinessEventLineTemplate = new NotifyingHashSet<CashPaymentEventLineTemplateBase>(
                this,
                attach_BusinessEventLineTemplate,
                detach_BusinessEventLineTemplate);
            // The same CashPaymentEvent id that CashPaymentEventTemplate_TypeId holds.
            _Type = (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.CashPaymentEvent;
            // OnCreated uses the public setters. ChequeAlreadyPrinted is already false, so that
            // assignment is skipped, while DeliveryIntention goes from null to Saved and runs the
            // full notification sequence.
            OnCreated();
        }
        
        private void OnCreated()
        {
            ChequeAlreadyPrinted = false;
            // Convert.ToInt16 turns the enum into its number and throws OverflowException outside
            // the Int16 range; the result is then widened to the int column.
            DeliveryIntention = (int)(Convert.ToInt16(VALNEVIK.Huxley.API.Enums.DocumentAction.Saved));
            Amount = 0;
            OnCreatedPartial();
        }

        partial void OnCreatedPartial();
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CashPaymentEventTemplate" /> class.
        /// </summary>
        /// <param name="lazyLoader">Takes a lazyLoader.</param>
        /// <param name="loadInvoker">Takes an ILoadInvoker.</param>
        /// <summary>
        /// You must supply a LazyLoader if you want lazy loading to work.
        /// </summary>
        public CashPaymentEventTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            :this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        protected CashPaymentEventTemplate(CashPaymentEventTemplate other) : this()
        {
            // this() has already built a fresh empty line set and applied the defaults, so Copy
            // overlays the source's state on a fully built instance.
            Copy(other);
        }

        protected void Copy(CashPaymentEventTemplate other)
        {
            base.Copy(other);
            // The tracking list is cloned when the source has one and left null when it does not;
            // this method does not assign the mapped line set.
            _lines = other._lines?.Clone();
        }

        /// <summary>
        /// Retrieve 3rd Party API type object
        /// </summary>
        /// <returns>Returns 3rd Party object type ISAPICashPaymentEventTemplate</returns>
        public ISAPICashPaymentEventTemplate Clone()
        {
            return new CashPaymentEventTemplate(this);
        }

        public IList<ICashPaymentEventLineTemplateBase> Lines
        {
            get
            {
                // Need to check if it's null, otherwise initializes as null for some reason
                if (object.Equals(_lines, null))
                {
                    _lines = new EntityTrackingCollection<ICashPaymentEventLineTemplateBase, ISAPICashPaymentEventLineTemplateBase, CashPaymentEventLineTemplateBase>();
                }

                return _lines;
            }
        }

        public override void PrepareForInsert()
        {            
            base.PrepareForInsert();

            // Every line in Lines is pushed into the mapped set so it is saved with the template.
            foreach (CashPaymentEventLineTemplateBase line in Lines)
            {
                BusinessEventLineTemplate.Add(line);
            }
            // The total is taken last, after the set is filled, so it covers the final lines; it
            // is read from the IBaseTransferEventTemplate wrapper built on GetAmount.
            Amount = ((IBaseTransferEventTemplate)this).Amount.Value;
        }
        
        bool IEquatable<IDomainObject>.Equals(IDomainObject other)
        {
            // Comparing through IEquatable<IDomainObject> always throws NotSupportedException.
            throw new NotSupportedException();
        }

        public VALNEVIK.Huxley.API.Enums.DocumentAction DocumentActionIntended
        {
            // .Value throws InvalidOperationException when DeliveryIntention is null.
            get { return (VALNEVIK.Huxley.API.Enums.DocumentAction) DeliveryIntention.Value; }
            set { DeliveryIntention = (int) (Convert.ToInt16(value)); }
        }

        VALNEVIK.Huxley.API.Enums.DocumentAction IShipping.DocumentActionIntended
        {
            // Routes to the same DeliveryIntention column as the public property.
            get { return ((ICashPaymentEventTemplate)this).DocumentActionIntended; }
            set { ((ICashPaymentEventTemplate)this).DocumentActionIntended = value; }
        }

        protected override decimal GetAmount()
        {
            // Only lines that implement IFinanceLine reach GetExclusiveAmountTotal; lines of any
            // other type add nothing to the amount.
            return GetExclusiveAmountTotal(Lines.OfType<IFinanceLine>());
        }

       protected override decimal GetAmountForeign()
        {
            // Uses the same IFinanceLine filter for the foreign-currency total.
            return GetExclusiveAmountForeignTotal(Lines.OfType<IFinanceLine>());
        }
        
        public override void OnLoaded()
        {
            base.OnLoaded();
            // Replaces any earlier tracking list, and the removals it recorded, with one built
            // from the mapped set sorted by LineNumber; lines with equal numbers keep the set's
            // order because OrderBy is stable.
            _lines = new EntityTrackingCollection<ICashPaymentEventLineTemplateBase, ISAPICashPaymentEventLineTemplateBase, CashPaymentEventLineTemplateBase>(BusinessEventLineTemplate.OrderBy(l => l.LineNumber).Cast<ICashPaymentEventLineTemplateBase>());
        }

        IAmount IBaseTransferEventTemplate.Amount
        {
            get
            {
                // Built on first use, because construction does not create the wrapper.
                if (_amount == null)
                {
                    InitializeAmount();
                }

                return _amount;
            }
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            List<IPersistable> newItems = new List<IPersistable>();
            // Only lines already stored (IsNew false) are attached; new lines are left out.
            // Reading Lines here creates _lines if it was null.
            newItems.AddRange(Lines.Where(l => !l.IsNew).Cast<IPersistable>());
            // Removed lines are attached too, so they can be tracked for deletion; _lines is not
            // null here because the Lines read on the line above created it.
            newItems.AddRange(_lines.Removed.Cast<IPersistable>());

            return base.GetListForAttach().Concat(newItems);
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();

            // Every line is taken as CashPaymentEventLineTemplateBase here, so lines of any
            // derived type are accepted.
            foreach (CashPaymentEventLineTemplateBase line in Lines)
            {
                // Each line is put into the mapped set and asked to prepare its own update.
                BusinessEventLineTemplate.Add(line);
                ((IPersistable)line).PrepareForUpdate();
            }

            // Lines removed from the tracking list leave the mapped set only if they are in it;
            // removing one runs the detach callback, which clears that line's parent and key.
            foreach (CashPaymentEventLineTemplateBase line in TrackingLines.Removed)
            {
                if (BusinessEventLineTemplate.Contains(line))
                {
                    BusinessEventLineTemplate.Remove(line);
                }
            }
            // Recomputed after the set holds only the current lines, so removed lines drop out of
            // the total.
            Amount = ((IBaseTransferEventTemplate)this).Amount.Value;
        }
        
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            List<IPersistable> itemsToInsert = new List<IPersistable>();
            List<IPersistable> itemsToDelete = new List<IPersistable>();

            // Example: with a stored line A, a new line B and a removed line C, the inserts get
            // B's insert items plus any inserts from A's update, and the deletes get C's delete
            // items plus any deletes from A's update.
            foreach (var item in _lines)
            {
                if (item.IsNew)
                {
                   IChangeList<IPersistable> changes = ((IPersistable)item).GetChangeListForInsert();
                   itemsToInsert.AddRange(changes.ItemsToInsert);
            
                }
                else
                {
                   IChangeList<IPersistable> changes = ((IPersistable)item).GetChangeListForUpdate();
                    itemsToInsert.AddRange(changes.ItemsToInsert);
                    itemsToDelete.AddRange(changes.ItemsToDelete);
                }
            }

            foreach (var item in _lines.Removed)
            {
                IChangeList<IPersistable> changes = ((IPersistable)item).GetChangeListForDelete();
                itemsToInsert.AddRange(changes.ItemsToInsert);
                itemsToDelete.AddRange(changes.ItemsToDelete);
            }

            // The line work is merged into the base class's change list for the template itself.
            return base.GetChangeListForUpdate()
                       .MergeWith(new ChangeList<IPersistable>(itemsToInsert, itemsToDelete));
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            List<IPersistable> itemsToInsert = new List<IPersistable>();
            // The template heads its own delete list.
            List<IPersistable> itemsToDelete = new List<IPersistable>() { this };

            foreach (var item in _lines)
            {
                // Lines still marked IsNew add no delete work; stored lines add their full delete
                // change lists.
                if (!item.IsNew)
                {
                    IChangeList<IPersistable> changes = ((IPersistable)item).GetChangeListForDelete();
                    itemsToInsert.AddRange(changes.ItemsToInsert);
                    itemsToDelete.AddRange(changes.ItemsToDelete);
                }
            }

            foreach (var item in _lines.Removed)
            {
                // Lines already taken out of the list are deleted with the template as well.
                IChangeList<IPersistable> changes = ((IPersistable)item).GetChangeListForDelete();
                itemsToInsert.AddRange(changes.ItemsToInsert);
                itemsToDelete.AddRange(changes.ItemsToDelete);
            }

            return base.GetChangeListForDelete()
                       .MergeWith(new ChangeList<IPersistable>(itemsToInsert, itemsToDelete));
        }
        
        /// <summary>
        /// Holds the same CashPaymentEvent id that the constructor writes to _Type; the field is
        /// static but not readonly, so it can be reassigned at runtime.
        /// </summary>
        [NonSerialized]
        public static int CashPaymentEventTemplate_TypeId = (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.CashPaymentEvent;
    }
}
