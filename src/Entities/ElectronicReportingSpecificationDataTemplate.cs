/*
 * Holds the persisted shape of the template for Entity Framework Core: the RecordID key, the
 * ChangeCtr timestamp, four nullable foreign keys with their navigation entities, and the
 * collection of field lines. Every setter raises PropertyChanging and PropertyChanged only when
 * the value differs, then asks the injected IForceDetectChanges to detect changes. Navigation
 * setters also keep the other side's back-collection and the matching foreign key in step. Getters
 * call the injected ILazyLoader and ILoadInvoker first, so reading a navigation can load it. These
 * services arrive through the two-argument constructor or SetServices, and ClearServices drops
 * them.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.Utilities.Collections;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.API.ValueObjects;

	[Serializable()]
	[Table("ElectronicReportingSpecificationDataTemplate")]
	public partial class ElectronicReportingSpecificationDataTemplate : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIElectronicReportingSpecificationDataTemplate, IElectronicReportingSpecificationDataTemplate, ILoadable
	{

		private int _RecordID;
		private byte[] _ChangeCtr;
		private int? _CompanyDetailsId;
		private int? _CompanyContactDetailsId;
		private int? _ProviderCompanyDetailsId;
		private int? _ProviderContactDetailsId;
		private PaymentSummaryCompanyContactDetails _PaymentSummaryCompanyContactDetails;
		private PaymentSummaryCompanyDetails _PaymentSummaryCompanyDetails;
		private PaymentSummaryProviderContactDetails _PaymentSummaryProviderContactDetails;
		private PaymentSummaryProviderDetails _PaymentSummaryProviderDetails;
		private ICollection<ReportablePaymentSummaryField> _ReportablePaymentSummaryField;

		/// <summary>
		/// The services are not serialized. A deserialized copy has none until SetServices runs, so
		/// until then its getters return the fields without loading anything.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;


		/// <summary>
		/// Subscribes the object to its own PropertyChanged, so every SendPropertyChanged also
		/// reaches OnPropertyChangedEvent.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		public ElectronicReportingSpecificationDataTemplate()
		{
			_PaymentSummaryCompanyContactDetails = null;
			_PaymentSummaryCompanyDetails = null;
			_PaymentSummaryProviderContactDetails = null;
			_PaymentSummaryProviderDetails = null;
			// The attach and detach callbacks set or clear each line's back-reference as lines
			// enter or leave this collection.
			_ReportablePaymentSummaryField = new NotifyingHashSet<ReportablePaymentSummaryField>(this, attach_ReportablePaymentSummaryField, detach_ReportablePaymentSummaryField);

			OnCreated();
		}
		/// <summary>
		/// Only the loader and invoker are supplied here. ForceDetectChanges stays a no-op until
		/// SetServices provides its service.
		/// </summary>
		public ElectronicReportingSpecificationDataTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		[Key]
		[Column("RecordID")]
		[MappedAttribute]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				// The inequality check keeps repeated assignments of the same id from raising
				// events or triggering detection.
				if (_RecordID != value)
				{
                    SendPropertyChanging();
					_RecordID = value;
                    SendPropertyChanged("RecordID");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Timestamp]
		[Column("ChangeCtr")]
		[MappedAttribute]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// byte[] is compared by reference, so assigning an equal but distinct array still
				// counts as a change.
				if (_ChangeCtr != value)
				{
                    SendPropertyChanging();
					_ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Column("CompanyDetailsId")]
		[MappedAttribute]
		public int? CompanyDetailsId
		{
			get
			{
				return _CompanyDetailsId;
			}
			set
			{
				// Comparison of int? treats null and 0 as different, so moving from null to 0
				// raises events.
				if (_CompanyDetailsId != value)
				{
                    SendPropertyChanging();
					_CompanyDetailsId = value;
                    SendPropertyChanged("CompanyDetailsId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Column("CompanyContactDetailsId")]
		[MappedAttribute]
		public int? CompanyContactDetailsId
		{
			get
			{
				return _CompanyContactDetailsId;
			}
			set
			{
				if (_CompanyContactDetailsId != value)
				{
                    SendPropertyChanging();
					_CompanyContactDetailsId = value;
                    SendPropertyChanged("CompanyContactDetailsId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Column("ProviderCompanyDetailsId")]
		[MappedAttribute]
		public int? ProviderCompanyDetailsId
		{
			get
			{
				return _ProviderCompanyDetailsId;
			}
			set
			{
				if (_ProviderCompanyDetailsId != value)
				{
                    SendPropertyChanging();
					_ProviderCompanyDetailsId = value;
                    SendPropertyChanged("ProviderCompanyDetailsId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Column("ProviderContactDetailsId")]
		[MappedAttribute]
		public int? ProviderContactDetailsId
		{
			get
			{
				return _ProviderContactDetailsId;
			}
			set
			{
				if (_ProviderContactDetailsId != value) {
                    SendPropertyChanging();
					_ProviderContactDetailsId = value;
                    SendPropertyChanged("ProviderContactDetailsId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		public PaymentSummaryCompanyContactDetails PaymentSummaryCompanyContactDetails
		{
			get
			{
				_LazyLoader?.Load(this, "PaymentSummaryCompanyContactDetails");
				_LoadInvoker?.Invoke(_PaymentSummaryCompanyContactDetails);

				return _PaymentSummaryCompanyContactDetails;
			}
			set
			{
				// The field is cleared before the old owner's collection drops this template, so
				// any reaction to that removal sees no current value.
				var previousValue = _PaymentSummaryCompanyContactDetails;
				if (!ReferenceEquals(previousValue, value))
				{
					SendPropertyChanging();
					if (previousValue != null)
					{
						_PaymentSummaryCompanyContactDetails = null;
						previousValue.ElectronicReportingSpecificationDataTemplate.Remove(this);
					}

					_PaymentSummaryCompanyContactDetails = value;
					if (value != null)
					{
						value.ElectronicReportingSpecificationDataTemplate.Add(this);
						// The foreign key is written straight to the field with the value's RealId
						// at assignment time, without events of its own. A null value resets it to
						// null.
						_CompanyContactDetailsId = ((IEntityServices) value).RealId;
					}
					else
					{
						_CompanyContactDetailsId = default(int?);
					}
					SendPropertyChanged("PaymentSummaryCompanyContactDetails");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		public PaymentSummaryCompanyDetails PaymentSummaryCompanyDetails
		{
			get
			{
				_LazyLoader?.Load(this, "PaymentSummaryCompanyDetails");
				_LoadInvoker?.Invoke(_PaymentSummaryCompanyDetails);

				return _PaymentSummaryCompanyDetails;
			}
			set
			{
				var previousValue = _PaymentSummaryCompanyDetails;
				if (!ReferenceEquals(previousValue, value))
				{
					SendPropertyChanging();
					if (previousValue != null)
					{
						_PaymentSummaryCompanyDetails = null;
						previousValue.ElectronicReportingSpecificationDataTemplate.Remove(this);
					}

					_PaymentSummaryCompanyDetails = value;
					if (value != null)
					{
						value.ElectronicReportingSpecificationDataTemplate.Add(this);
						_CompanyDetailsId = ((IEntityServices) value).RealId;
					}
					else
					{
						_CompanyDetailsId = default(int?);
					}
					SendPropertyChanged("PaymentSummaryCompanyDetails");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		public PaymentSummaryProviderContactDetails PaymentSummaryProviderContactDetails
		{
			get
			{
				_LazyLoader?.Load(this, "PaymentSummaryProviderContactDetails");
				_LoadInvoker?.Invoke(_PaymentSummaryProviderContactDetails);

				return _PaymentSummaryProviderContactDetails;
			}
			set
			{
				var previousValue = _PaymentSummaryProviderContactDetails;
				if (!ReferenceEquals(previousValue, value))
				{
					SendPropertyChanging();
					if (previousValue != null)
					{
						_PaymentSummaryProviderContactDetails = null;
						previousValue.ElectronicReportingSpecificationDataTemplate.Remove(this);
					}

					_PaymentSummaryProviderContactDetails = value;
					if (value != null)
					{
						value.ElectronicReportingSpecificationDataTemplate.Add(this);
						_ProviderContactDetailsId = ((IEntityServices) value).RealId;
					}
					else
					{
						_ProviderContactDetailsId = default(int?);
					}
					SendPropertyChanged("PaymentSummaryProviderContactDetails");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		public PaymentSummaryProviderDetails PaymentSummaryProviderDetails
		{
			get
			{
				_LazyLoader?.Load(this, "PaymentSummaryProviderDetails");
				_LoadInvoker?.Invoke(_PaymentSummaryProviderDetails);

				return _PaymentSummaryProviderDetails;
			}
			set
			{
				var previousValue = _PaymentSummaryProviderDetails;
				if (!ReferenceEquals(previousValue, value))
				{
					SendPropertyChanging();
					if (previousValue != null)
					{
						_PaymentSummaryProviderDetails = null;
						previousValue.ElectronicReportingSpecificationDataTemplate.Remove(this);
					}

					_PaymentSummaryProviderDetails = value;
					if (value != null)
					{
						value.ElectronicReportingSpecificationDataTemplate.Add(this);
						_ProviderCompanyDetailsId = ((IEntityServices) value).RealId;
					}
					else
					{
						_ProviderCompanyDetailsId = default(int?);
					}
					SendPropertyChanged("PaymentSummaryProviderDetails");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		public ICollection<ReportablePaymentSummaryField> ReportablePaymentSummaryField
		{
			get
			{
				// The lazy loader can populate the collection before the invoker and the return.
				_LazyLoader?.Load(this, "ReportablePaymentSummaryField");
				_LoadInvoker?.Invoke(_ReportablePaymentSummaryField);

				return _ReportablePaymentSummaryField;
			}
			set
			{
				// Replaces the collection without an equality check or change events. Only a
				// NotifyingHashSet gets this entity's services injected; other collection types
				// are stored as they are.
				_ReportablePaymentSummaryField = value;
				(value as NotifyingHashSet<ReportablePaymentSummaryField>)?.InjectEntityServices(this);
				((IEntityServices) this).ForceDetectChanges();
			}
		}

		int IEntityServices.RealId
		{
			get
			{
				// Reads the raw field, which ResetEntityId sets to 0.
				return _RecordID;
			}
		}
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		
		protected virtual void SendPropertyChanging()
		{
			// One shared static args instance with an empty property name is used for every
			// PropertyChanging event.
			PropertyChanging?.Invoke(this, emptyChangingEventArgs);
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		
		private void attach_ReportablePaymentSummaryField(ReportablePaymentSummaryField entity)
		{
			SendPropertyChanging();
			// Setting the line's back-reference ties it to this template; the detach callback
			// below sets it to null.
			entity.ElectronicReportingSpecificationDataTemplate = this;
		}

		private void detach_ReportablePaymentSummaryField(ReportablePaymentSummaryField entity)
		{
			SendPropertyChanging();
			entity.ElectronicReportingSpecificationDataTemplate = null;
		}
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// Each factory is called only for a service slot that is still null, so services supplied
		/// through the constructor are never replaced.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if (_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			if (_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}
			if (_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges();
			}
		}

		void IEntityServices.ClearServices()
		{
			// Once the services are cleared, getters stop lazy loading and setters skip change
			// detection.
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			_ForceDetectChanges?.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, with no events or change detection, so RecordID drops to
			// 0 and the business logic then treats the template as unsaved.
			_RecordID = 0;
		}
	}
}
