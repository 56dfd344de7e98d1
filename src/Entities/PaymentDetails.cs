/*
 * Maps one row of the PaymentDetails table to an Entity Framework Core entity that holds payment
 * fields, a reference to a PaymentMethod and five child collections. Each scalar setter acts only
 * when the value differs: it raises PropertyChanging, writes the field, raises PropertyChanged and
 * then asks the injected change-detection service to run. Navigation getters call the lazy loader
 * and the load invoker, when present, before returning the backing field. The attach and detach
 * handlers given to each NotifyingHashSet set or clear the child's PaymentDetails back-reference.
 * The PaymentMethod setter keeps the foreign key and the method's own collection in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	[Serializable()]
	[Table("PaymentDetails")]
	public class PaymentDetails : DatabaseEntityBase, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, VALNEVIK.Huxley.API.Core.ICloneable<PaymentDetails> {
		/// <summary>
		/// One shared instance serves every PropertyChanging event, since SendPropertyChanging
		/// never names the property being changed.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
		private int _RecordID;
		
		/// <summary>
		/// Marked Timestamp below, so EF Core treats it as a concurrency token that the database
		/// generates.
		/// </summary>
		private byte[] _ChangeCtr;
		
		private int _PaymentMethodId;
		
		private string _Notes;
		
		private string _CardName;
		
		private string _BankNumber;
		
		private string _AccountNumber;
		
		private string _AccountName;
		
		private string _ChequeNumber;
		
		private string _AuthorisationCode;
		
		private string _CardNumber;
		
		private PaymentMethod _PaymentMethod;
		
		private ICollection<CashReceiptEvent> _BusinessEvent;
		
		private ICollection<ReceivePaymentEvent> _ReceivePaymentEvent;
		
		private ICollection<ReceiveRefundEvent> _ReceiveRefundEvent;
		
		private ICollection<CashReceiptEventTemplate> _BusinessEventTemplate;
		
		private ICollection<Card> _Card;
		
		/// <summary>
		/// These three services are left out of binary serialization, so a deserialized copy has
		/// none until SetServices supplies them.
		/// </summary>
		[NonSerialized()]
		protected ILazyLoader _LazyLoader;
		
		[NonSerialized()]
		protected ILoadInvoker _LoadInvoker;
		
		[NonSerialized()]
		protected IForceDetectChanges _ForceDetectChanges;
		
		/// <summary>
		/// Every child collection starts empty and is wired to its attach and detach handlers, and
		/// PaymentMethod starts null. The service fields stay null, so nothing is lazily loaded or
		/// change-detected until services arrive.
		/// </summary>
		public PaymentDetails() {
			this._PaymentMethod = default(PaymentMethod);
			this._BusinessEvent = new NotifyingHashSet<CashReceiptEvent>(this, this.attach_BusinessEvent, this.detach_BusinessEvent);
			this._ReceivePaymentEvent = new NotifyingHashSet<ReceivePaymentEvent>(this, this.attach_ReceivePaymentEvent, this.detach_ReceivePaymentEvent);
			this._ReceiveRefundEvent = new NotifyingHashSet<ReceiveRefundEvent>(this, this.attach_ReceiveRefundEvent, this.detach_ReceiveRefundEvent);
			this._BusinessEventTemplate = new NotifyingHashSet<CashReceiptEventTemplate>(this, this.attach_BusinessEventTemplate, this.detach_BusinessEventTemplate);
			this._Card = new NotifyingHashSet<Card>(this, this.attach_Card, this.detach_Card);
		}

		/// <summary>
		/// Services given here are kept, because SetServices later fills only the fields that are
		/// still null. This constructor never sets _ForceDetectChanges.
		/// </summary>
		public PaymentDetails(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this() {
		
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}
	
		[Mapped()]
		[Key()]
		[Column("RecordID")]
		public int RecordID {
			get {
				return this._RecordID;
			}		
			set {
				// Assigning the current value does nothing. Otherwise PropertyChanging fires
				// before the write, PropertyChanged after it, and change detection runs last.
				if (this._RecordID != value) {
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped()]
		[Timestamp()]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr {
			get {
				return this._ChangeCtr;
			}		
			set {
				// For byte arrays this test compares references, so a new array with the same
				// bytes still counts as a change and raises both events.
				if (this._ChangeCtr != value) {
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped()]
		[Column("PaymentMethodId")]
		public int PaymentMethodId {
			get {
				return this._PaymentMethodId;
			}		
			set {
				if (this._PaymentMethodId != value) {
					this.SendPropertyChanging();
					this._PaymentMethodId = value;
					this.SendPropertyChanged("PaymentMethodId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped()]
		[StringLength(4000)]
		[Column("Notes")]
		public string Notes {
			get {
				return this._Notes;
			}		
			set {
				// String inequality compares contents, so assigning an equal string raises no
				// events and runs no detection.
				if (this._Notes != value) {
					this.SendPropertyChanging();
					this._Notes = value;
					this.SendPropertyChanged("Notes");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped()]
		[StringLength(255)]
		[Column("CardName")]
		public string CardName {
			get {
				return this._CardName;
			}		
			set {
				if (this._CardName != value) {
					this.SendPropertyChanging();
					this._CardName = value;
					this.SendPropertyChanged("CardName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped()]
		[StringLength(255)]
		[Column("BankNumber")]
		public string BankNumber {
			get {
				return this._BankNumber;
			}		
			set {
				if (this._BankNumber != value) {
					this.SendPropertyChanging();
					this._BankNumber = value;
					this.SendPropertyChanged("BankNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped()]
		[StringLength(255)]
		[Column("AccountNumber")]
		public string AccountNumber {
			get {
				return this._AccountNumber;
			}		
			set {
				if (this._AccountNumber != value) {
					this.SendPropertyChanging();
					this._AccountNumber = value;
					this.SendPropertyChanged("AccountNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped()]
		[StringLength(255)]
		[Column("AccountName")]
		public string AccountName {
			get {
				return this._AccountName;
			}		
			set {
				if (this._AccountName != value) {
					this.SendPropertyChanging();
					this._AccountName = value;
					this.SendPropertyChanged("AccountName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped()]
		[StringLength(50)]
		[Column("ChequeNumber")]
		public string ChequeNumber {
			get {
				return this._ChequeNumber;
			}		
			set {
				if (this._ChequeNumber != value) {
					this.SendPropertyChanging();
					this._ChequeNumber = value;
					this.SendPropertyChanged("ChequeNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped()]
		[StringLength(255)]
		[Column("AuthorisationCode")]
		public string AuthorisationCode {
			get {
				return this._AuthorisationCode;
			}		
			set {
				if (this._AuthorisationCode != value) {
					this.SendPropertyChanging();
					this._AuthorisationCode = value;
					this.SendPropertyChanged("AuthorisationCode");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped()]
		[Column("CardNumber")]
		public string CardNumber {
			get {
				return this._CardNumber;
			}		
			set {
				if (this._CardNumber != value) {
					this.SendPropertyChanging();
					this._CardNumber = value;
					this.SendPropertyChanged("CardNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped()]
		public PaymentMethod PaymentMethod {
			get {
				// The loader runs first so the field is filled before the invoker receives it.
				// Without services the getter returns whatever the field holds.
				if ((this._LazyLoader != null)) {
					this._LazyLoader.Load(this, "PaymentMethod");
				}
				if ((this._LoadInvoker != null)) {
					this._LoadInvoker.Invoke(this._PaymentMethod);
				}
				return this._PaymentMethod;
			}		
			set {
				// The cast to object forces a reference comparison, so any equality operator that
				// PaymentMethod defines is bypassed.
				if (((object)this._PaymentMethod != (object)value)) {
					PaymentMethod previousValue = this._PaymentMethod;
					this.SendPropertyChanging();
					if ((previousValue != default(PaymentMethod))) {
						// The field is nulled before Remove. If Remove leads back into this setter
						// with null, the reference check then finds no change, so the call does
						// not recurse.
						this._PaymentMethod = null;
						previousValue.PaymentDetails.Remove(this);
					}
					this._PaymentMethod = value;
					if ((value != default(PaymentMethod))) {
						value.PaymentDetails.Add(this);
						// The key field is written directly, so PaymentMethodId raises no events
						// of its own. For example, a method whose RealId is 7 sets PaymentMethodId
						// to 7, and assigning null sets it to 0.
						this._PaymentMethodId = ((IEntityServices)(value)).RealId;
					}
					else {
						this._PaymentMethodId = default(int);
					}
					this.SendPropertyChanged("PaymentMethod");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped()]
		public ICollection<CashReceiptEvent> BusinessEvent {
			get {
				if ((this._LazyLoader != null)) {
					this._LazyLoader.Load(this, "BusinessEvent");
				}
				if ((this._LoadInvoker != null)) {
					this._LoadInvoker.Invoke(this._BusinessEvent);
				}
				return this._BusinessEvent;
			}		
			set {
				// The new collection is stored without any property-change events. Only a
				// NotifyingHashSet receives this entity's services; any other ICollection is
				// stored as it is.
				this._BusinessEvent = value;
				NotifyingHashSet<CashReceiptEvent> notifyingSet = (value as NotifyingHashSet<CashReceiptEvent>);
				if ((notifyingSet != default(NotifyingHashSet<CashReceiptEvent>))) {
					notifyingSet.InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		[Mapped()]
		public ICollection<ReceivePaymentEvent> ReceivePaymentEvent {
			get {
				if ((this._LazyLoader != null)) {
					this._LazyLoader.Load(this, "ReceivePaymentEvent");
				}
				if ((this._LoadInvoker != null)) {
					this._LoadInvoker.Invoke(this._ReceivePaymentEvent);
				}
				return this._ReceivePaymentEvent;
			}		
			set {
				this._ReceivePaymentEvent = value;
				NotifyingHashSet<ReceivePaymentEvent> notifyingSet = (value as NotifyingHashSet<ReceivePaymentEvent>);
				if ((notifyingSet != default(NotifyingHashSet<ReceivePaymentEvent>))) {
					notifyingSet.InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		[Mapped()]
		public ICollection<ReceiveRefundEvent> ReceiveRefundEvent {
			get {
				if ((this._LazyLoader != null)) {
					this._LazyLoader.Load(this, "ReceiveRefundEvent");
				}
				if ((this._LoadInvoker != null)) {
					this._LoadInvoker.Invoke(this._ReceiveRefundEvent);
				}
				return this._ReceiveRefundEvent;
			}		
			set {
				this._ReceiveRefundEvent = value;
				NotifyingHashSet<ReceiveRefundEvent> notifyingSet = (value as NotifyingHashSet<ReceiveRefundEvent>);
				if ((notifyingSet != default(NotifyingHashSet<ReceiveRefundEvent>))) {
					notifyingSet.InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		[Mapped()]
		public ICollection<CashReceiptEventTemplate> BusinessEventTemplate {
			get {
				if ((this._LazyLoader != null)) {
					this._LazyLoader.Load(this, "BusinessEventTemplate");
				}
				if ((this._LoadInvoker != null)) {
					this._LoadInvoker.Invoke(this._BusinessEventTemplate);
				}
				return this._BusinessEventTemplate;
			}		
			set {
				this._BusinessEventTemplate = value;
				NotifyingHashSet<CashReceiptEventTemplate> notifyingSet = (value as NotifyingHashSet<CashReceiptEventTemplate>);
				if ((notifyingSet != default(NotifyingHashSet<CashReceiptEventTemplate>))) {
					notifyingSet.InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		[Mapped()]
		public ICollection<Card> Card {
			get {
				if ((this._LazyLoader != null)) {
					this._LazyLoader.Load(this, "Card");
				}
				if ((this._LoadInvoker != null)) {
					this._LoadInvoker.Invoke(this._Card);
				}
				return this._Card;
			}		
			set {
				this._Card = value;
				NotifyingHashSet<Card> notifyingSet = (value as NotifyingHashSet<Card>);
				if ((notifyingSet != default(NotifyingHashSet<Card>))) {
					notifyingSet.InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Returns the key field directly, which is the value the PaymentMethod setter on other
		/// entities copies into their foreign keys.
		/// </summary>
		int IEntityServices.RealId {
			get {
				return this._RecordID;
			}
		}
		
		[field: NonSerialized()]
		public event PropertyChangingEventHandler PropertyChanging;
		
		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Handlers receive an empty property name, so they cannot tell which property is about to
		/// change.
		/// </summary>
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike PropertyChanging, each call builds new event args that carry the property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Attachment handlers
		/// <summary>
		/// Raises PropertyChanging on this entity first, then sets the child's PaymentDetails
		/// back-reference to this entity.
		/// </summary>
		private void attach_BusinessEvent(CashReceiptEvent entity) {
			this.SendPropertyChanging();
			entity.PaymentDetails = this;
		}
		
		/// <summary>
		/// Raises PropertyChanging on this entity first, then clears the child's PaymentDetails
		/// back-reference by setting it to null.
		/// </summary>
		private void detach_BusinessEvent(CashReceiptEvent entity) {
			this.SendPropertyChanging();
			entity.PaymentDetails = null;
		}
		
		private void attach_ReceivePaymentEvent(ReceivePaymentEvent entity) {
			this.SendPropertyChanging();
			entity.PaymentDetails = this;
		}
		
		private void detach_ReceivePaymentEvent(ReceivePaymentEvent entity) {
			this.SendPropertyChanging();
			entity.PaymentDetails = null;
		}
		
		private void attach_ReceiveRefundEvent(ReceiveRefundEvent entity) {
			this.SendPropertyChanging();
			entity.PaymentDetails = this;
		}
		
		private void detach_ReceiveRefundEvent(ReceiveRefundEvent entity) {
			this.SendPropertyChanging();
			entity.PaymentDetails = null;
		}
		
		private void attach_BusinessEventTemplate(CashReceiptEventTemplate entity) {
			this.SendPropertyChanging();
			entity.PaymentDetails = this;
		}
		
		private void detach_BusinessEventTemplate(CashReceiptEventTemplate entity) {
			this.SendPropertyChanging();
			entity.PaymentDetails = null;
		}
		
		private void attach_Card(Card entity) {
			this.SendPropertyChanging();
			entity.PaymentDetails = this;
		}
		
		private void detach_Card(Card entity) {
			this.SendPropertyChanging();
			entity.PaymentDetails = null;
		}
		#endregion
		
		/// <summary>
		/// Each factory is invoked only when its field is still null, so services already given
		/// through the constructor are never replaced.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges) {
			if ((this._LazyLoader == null)) {
				this._LazyLoader = lazyLoader.Invoke();
			}
			if ((this._LoadInvoker == null)) {
				this._LoadInvoker = loadInvoker.Invoke();
			}
			if ((this._ForceDetectChanges == null)) {
				this._ForceDetectChanges = forceDetectChanges.Invoke();
			}
		}
		
		/// <summary>
		/// After this call, navigation getters return their fields without loading, and setters
		/// skip change detection until SetServices runs again.
		/// </summary>
		void IEntityServices.ClearServices() {
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}
		
		/// <summary>
		/// Does nothing when no detection service is attached, which is the case for entities built
		/// by either public constructor or by CreateFromDynamic.
		/// </summary>
		void IEntityServices.ForceDetectChanges() {
			if ((this._ForceDetectChanges != null)) {
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}
		
		/// <summary>
		/// Zeroes the key field without raising any events or running detection. ChangeCtr and
		/// PaymentMethodId are left unchanged.
		/// </summary>
		void IEntityServices.ResetEntityId() {
			this._RecordID = default(int);
		}
		
		/// <summary>
		/// Chains to the parameterless constructor, so the copy gets fresh notifying sets and no
		/// services before CopyEntity fills it from source.
		/// </summary>
		protected PaymentDetails(PaymentDetails source) : this() {
			this.CopyEntity(source);
		}

		/// <summary>
		/// Returns a new instance built through the copy constructor, so the clone starts with no
		/// services attached.
		/// </summary>
		public PaymentDetails Clone() {
			return new PaymentDetails(this);
		}

		/// <summary>
		/// Reads flat members named with a PaymentDetails prefix and writes the fields directly, so
		/// no events fire. If a member is missing or cannot convert to the field's type, the
		/// runtime binder throws. The result has no services and empty collections, and
		/// PaymentMethod is null even when PaymentMethodId is set.
		/// </summary>
		internal static PaymentDetails CreateFromDynamic(dynamic dynObj) {
			var result = new PaymentDetails();
			result._RecordID = dynObj.PaymentDetailsRecordID;
			result._ChangeCtr = dynObj.PaymentDetailsChangeCtr;
			result._PaymentMethodId = dynObj.PaymentDetailsPaymentMethodId;
			result._Notes = dynObj.PaymentDetailsNotes;
			result._CardName = dynObj.PaymentDetailsCardName;
			result._BankNumber = dynObj.PaymentDetailsBankNumber;
			result._AccountNumber = dynObj.PaymentDetailsAccountNumber;
			result._AccountName = dynObj.PaymentDetailsAccountName;
			result._ChequeNumber = dynObj.PaymentDetailsChequeNumber;
			result._AuthorisationCode = dynObj.PaymentDetailsAuthorisationCode;
			result._CardNumber = dynObj.PaymentDetailsCardNumber;
			return result;
		}
	}
}
