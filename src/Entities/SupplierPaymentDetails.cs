/*
 * Holds a supplier's payment settings as an Entity Framework Core entity on the
 * SupplierPaymentDetails table: remittance method, electronic-payment flag, email, fax, and links
 * to a Card and a BankingDetails row. Each mapped setter ignores unchanged values, raises
 * PropertyChanging with an empty name, then PropertyChanged, and then asks the injected
 * change-detection service to detect changes. Navigation getters run the lazy loader and load
 * invoker first, while navigation setters keep the other side's collection and the foreign key in
 * step. Services arrive through the lazy-loading constructor or SetServices and are dropped by
 * ClearServices; instances are built from dynamic rows or copied through Clone.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    [Table("SupplierPaymentDetails")]
    public partial class SupplierPaymentDetails : BusinessObject, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IEntityServices, ISAPISupplierPaymentDetails, IIntSupplierPaymentDetails, ISupplierPaymentDetails, IBusinessObject, IDomainObject, IEquatable<IDomainObject>, INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, IRowVersion, ICloneable<ISAPISupplierPaymentDetails>
    {
        /// <summary>
        /// Every constructor reaches this through the parameterless one, so each instance gets the
        /// default remittance method and its own PropertyChanged subscription.
        /// </summary>
        private void OnCreated()
        {
            // The default is written to the field rather than through the setter, so construction
            // raises no notifications and triggers no change detection.
            this._RemittanceMethod = new int?(Convert.ToInt16(DocumentAction.Print));
            this.PropertyChanged += this.OnPropertyChangedEvent;
        }

        /// <summary>
        /// Chaining to this() runs OnCreated first, then Copy overwrites the defaults with the
        /// source's values.
        /// </summary>
        protected SupplierPaymentDetails(SupplierPaymentDetails other)
          : this()
        {
            this.Copy(other);
        }

        /// <summary>
        /// Entity state is copied by CopyEntity first; then each non-null banking reference is
        /// replaced with the result of its Clone.
        /// </summary>
        protected void Copy(SupplierPaymentDetails supplierPaymentDetails)
        {
            this.CopyEntity(supplierPaymentDetails);
            // The cast throws InvalidCastException if the source holds an IBankingDetails that is
            // not a BankingDetailsVO.
            if (supplierPaymentDetails.BankDetails != null)
                this.BankDetails = ((BankingDetailsVO)supplierPaymentDetails.BankDetails).Clone();
            if (supplierPaymentDetails.BankingDetails == null)
                return;
            // Going through the BankingDetails setter adds this copy to the clone's
            // SupplierPaymentDetails collection and sets BankingDetailsId from the clone's RealId.
            this.BankingDetails = supplierPaymentDetails.BankingDetails.Clone();
        }

        /// <summary>
        /// An unmapped value object kept apart from the mapped BankingDetails navigation; setting
        /// it raises no notifications and triggers no change detection.
        /// </summary>
        public IBankingDetails BankDetails
        {
            get
            {
                return this._bankingDetailsVO;
            }
            set
            {
                this._bankingDetailsVO = value;
            }
        }

        /// <summary>
        /// Exposes the nullable column as a DocumentAction. The setter writes the field directly,
        /// so unlike the public RemittanceMethod setter it raises no notifications and triggers no
        /// change detection.
        /// </summary>
        DocumentAction ISupplierPaymentDetails.RemittanceMethod
        {
            get
            {
                // A null column reads as the enum member whose value is 1.
                return (DocumentAction)this._RemittanceMethod.GetValueOrDefault(1);
            }
            set
            {
                // Convert.ToInt16 throws OverflowException for an enum value outside the Int16
                // range.
                this._RemittanceMethod = new int?(Convert.ToInt16((object)value));
            }
        }

        /// <summary>
        /// Reads members prefixed with SupplierPaymentDetails from a flattened dynamic row and
        /// writes them straight into the fields, so no events fire and no services are attached. A
        /// missing member or an incompatible type fails at run time through dynamic binding.
        /// </summary>
        internal static SupplierPaymentDetails CreateFromDynamic(
          dynamic dynObj,
          Card card)
        {
            SupplierPaymentDetails supplierPaymentDetails = new SupplierPaymentDetails()
            {
                _RecordID = dynObj.SupplierPaymentDetailsRecordID,
                _ChangeCtr = dynObj.SupplierPaymentDetailsChangeCtr,
                _SupplierId = dynObj.SupplierPaymentDetailsSupplierId,
                _PayElectronically = dynObj.SupplierPaymentDetailsPayElectronically,
                _RemittanceMethod = dynObj.SupplierPaymentDetailsRemittanceMethod,
                _Email = dynObj.SupplierPaymentDetailsEmail,
                _BankingDetailsId = dynObj.SupplierPaymentDetailsBankingDetailsId,
                _Fax = dynObj.SupplierPaymentDetailsFax,
                _BankingDetails = BankingDetails.CreateFromDynamic(dynObj)
            };
            // The card is assigned to the field, not through the Card setter, so the card's
            // collection is left untouched and SupplierId keeps the row's value.
            supplierPaymentDetails._Card = card;
            return supplierPaymentDetails;
        }

        [Mapped]
        public BankingDetails BankingDetails
        {
            get
            {
                // The lazy loader loads the navigation by name if present; the load invoker then
                // receives the current value. Without either service the getter just returns the
                // field.
                this._LazyLoader?.Load((object)this, nameof(BankingDetails));
                this._LoadInvoker?.Invoke((object)this._BankingDetails);
                return this._BankingDetails;
            }
            // Moving from A to B removes this from A.SupplierPaymentDetails, adds it to B's, and
            // sets BankingDetailsId to B's RealId. Assigning null clears the id to null.
            set
            {
                BankingDetails bankingDetails = this._BankingDetails;
                if (bankingDetails == value)
                    return;
                this.SendPropertyChanging();
                if (bankingDetails != null)
                {
                    // The field is cleared before the removal from the old collection, so any code
                    // reached through that removal already sees no link.
                    this._BankingDetails = (BankingDetails)null;
                    bankingDetails.SupplierPaymentDetails.Remove(this);
                }
                this._BankingDetails = value;
                if (value != null)
                {
                    value.SupplierPaymentDetails.Add(this);
                    // RealId is the target's RecordID, so an unsaved BankingDetails whose RecordID
                    // is still 0 gives an id of 0, not null.
                    this._BankingDetailsId = new int?(((IEntityServices)value).RealId);
                }
                else
                    this._BankingDetailsId = new int?();
                this.SendPropertyChanged(nameof(BankingDetails));
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        [Mapped]
        public Card Card
        {
            get
            {
                this._LazyLoader?.Load((object)this, nameof(Card));
                this._LoadInvoker?.Invoke((object)this._Card);
                return this._Card;
            }
            // Follows the BankingDetails setter's pattern, but SupplierId is not nullable, so
            // clearing the card sets it to 0.
            set
            {
                Card card = this._Card;
                if (card == value)
                    return;
                this.SendPropertyChanging();
                if (card != null)
                {
                    this._Card = (Card)null;
                    card.SupplierPaymentDetails.Remove(this);
                }
                this._Card = value;
                if (value != null)
                {
                    value.SupplierPaymentDetails.Add(this);
                    this._SupplierId = ((IEntityServices)value).RealId;
                }
                else
                    this._SupplierId = 0;
                this.SendPropertyChanged(nameof(Card));
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// Id is the record key read through RealId.
        /// </summary>
        public override int Id
        {
            get
            {
                return ((IEntityServices)this).RealId;
            }
        }

        /// <summary>
        /// The copy is built by the protected copy constructor, which runs the usual defaults and
        /// then Copy.
        /// </summary>
        public ISAPISupplierPaymentDetails Clone()
        {
            return (ISAPISupplierPaymentDetails)new SupplierPaymentDetails(this);
        }

        [Mapped]
        [System.ComponentModel.DataAnnotations.Key]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return this._RecordID;
            }
            set
            {
                if (this._RecordID == value)
                    return;
                this.SendPropertyChanging();
                this._RecordID = value;
                this.SendPropertyChanged(nameof(RecordID));
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// The Timestamp column acts as the concurrency token. The setter compares array
        /// references, so a new array with equal bytes still counts as a change.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return this._ChangeCtr;
            }
            set
            {
                if (this._ChangeCtr == value)
                    return;
                this.SendPropertyChanging();
                this._ChangeCtr = value;
                this.SendPropertyChanged(nameof(ChangeCtr));
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        [Mapped]
        [Column("SupplierId")]
        public int SupplierId
        {
            get
            {
                return this._SupplierId;
            }
            set
            {
                if (this._SupplierId == value)
                    return;
                this.SendPropertyChanging();
                this._SupplierId = value;
                this.SendPropertyChanged(nameof(SupplierId));
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        [Mapped]
        [Column("PayElectronically")]
        public bool PayElectronically
        {
            get
            {
                return this._PayElectronically;
            }
            set
            {
                if (this._PayElectronically == value)
                    return;
                this.SendPropertyChanging();
                this._PayElectronically = value;
                this.SendPropertyChanged(nameof(PayElectronically));
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        [Mapped]
        [Column("RemittanceMethod")]
        public int? RemittanceMethod
        {
            get
            {
                return this._RemittanceMethod;
            }
            set
            {
                int? remittanceMethod = this._RemittanceMethod;
                int? nullable = value;
                // A change needs the value or the null state to differ. Null to 0 gives equal
                // GetValueOrDefault results (0 and 0) but different HasValue, so it counts as a
                // change.
                if (remittanceMethod.GetValueOrDefault() == nullable.GetValueOrDefault() & remittanceMethod.HasValue == nullable.HasValue)
                    return;
                this.SendPropertyChanging();
                this._RemittanceMethod = value;
                this.SendPropertyChanged(nameof(RemittanceMethod));
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// The 256-character limit is a data annotation and is not enforced by this setter; string
        /// == compares content.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.StringLength(256)]
        [Column("Email")]
        public string Email
        {
            get
            {
                return this._Email;
            }
            set
            {
                if (this._Email == value)
                    return;
                this.SendPropertyChanging();
                this._Email = value;
                this.SendPropertyChanged(nameof(Email));
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        [Mapped]
        [Column("BankingDetailsId")]
        public int? BankingDetailsId
        {
            get
            {
                return this._BankingDetailsId;
            }
            set
            {
                int? bankingDetailsId = this._BankingDetailsId;
                int? nullable = value;
                // Uses the same value-and-null comparison as RemittanceMethod, so null and 0 are
                // different ids.
                if (bankingDetailsId.GetValueOrDefault() == nullable.GetValueOrDefault() & bankingDetailsId.HasValue == nullable.HasValue)
                    return;
                this.SendPropertyChanging();
                this._BankingDetailsId = value;
                this.SendPropertyChanged(nameof(BankingDetailsId));
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// As with Email, the 50-character limit comes only from the annotation.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.StringLength(50)]
        [Column("Fax")]
        public string Fax
        {
            get
            {
                return this._Fax;
            }
            set
            {
                if (this._Fax == value)
                    return;
                this.SendPropertyChanging();
                this._Fax = value;
                this.SendPropertyChanged(nameof(Fax));
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        public SupplierPaymentDetails()
        {
            this._BankingDetails = (BankingDetails)null;
            this._Card = (Card)null;
            this.OnCreated();
        }

        /// <summary>
        /// Lazy-loading constructor; the services are stored after this() has run OnCreated.
        /// </summary>
        public SupplierPaymentDetails(
          Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
          ILoadInvoker loadInvoker)
          : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Backing fields that CreateFromDynamic, OnCreated and ResetEntityId write directly to
        /// skip notifications.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _SupplierId;
        private bool _PayElectronically;
        private int? _RemittanceMethod;
        private string _Email;
        private int? _BankingDetailsId;
        private string _Fax;
        private BankingDetails _BankingDetails;
        private Card _Card;

        /// <summary>
        /// The event fields are not serialized, so subscribers are not carried into a serialized
        /// copy.
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The injected services are not serialized either; after deserialization they stay null
        /// until SetServices supplies them.
        /// </summary>
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        /// <summary>
        /// One shared instance with an empty property name, which listeners see as "unspecified
        /// property" on every PropertyChanging.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(string.Empty);
        private IBankingDetails _bankingDetailsVO;

        /// <summary>
        /// Always sends the shared empty-name arguments, so listeners cannot tell which property is
        /// about to change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if (this.PropertyChanging == null)
                return;
            this.PropertyChanging(this, SupplierPaymentDetails.emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged == null)
                return;
            this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each factory is called only when its field is still null, so services given to the
        /// lazy-loading constructor are kept.
        /// </summary>
        void IEntityServices.SetServices(
          Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader,
          Func<ILoadInvoker> loadInvoker,
          Func<IForceDetectChanges> forceDetectChanges)
        {
            if (this._LazyLoader == null)
                this._LazyLoader = lazyLoader();
            if (this._LoadInvoker == null)
                this._LoadInvoker = loadInvoker();
            if (this._ForceDetectChanges != null)
                return;
            this._ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// Once cleared, navigation getters stop loading and ForceDetectChanges does nothing until
        /// SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            this._LazyLoader = (Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader)null;
            this._LoadInvoker = (ILoadInvoker)null;
            this._ForceDetectChanges = (IForceDetectChanges)null;
        }

        /// <summary>
        /// Does nothing when no change-detection service is attached.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            this._ForceDetectChanges?.ForceDetectChanges();
        }

        /// <summary>
        /// Writes the key field directly, so Id and RealId become 0 without notifications or change
        /// detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            this._RecordID = 0;
        }

        /// <summary>
        /// The raw key used to fill foreign keys in the Card and BankingDetails setters of related
        /// entities.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return this._RecordID;
            }
        }
    }
}
