/*
 * Maps one row of the CompanyInfo table to an Entity Framework Core entity, holding a company's
 * contact, registration and tax details keyed by RecordID. Each mapped setter does work only when
 * the value differs: it raises PropertyChanging, stores the field, raises PropertyChanged with the
 * property's name, then asks the injected change-detection service to run. The lazy loader, load
 * invoker and change-detection service are held in non-serialized fields. The constructor or
 * SetServices fills them, and ClearServices empties them. The Mappings region adds alias
 * properties over the same backing fields, and Clone builds a copy through the base class's
 * CopyEntity.
 */
using System;
using System.ComponentModel;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[global::System.Serializable]
	[global::System.ComponentModel.DataAnnotations.Schema.Table(@"CompanyInfo")]
	public class CompanyInfo : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPICompany
	{
		/// <summary>
		/// Backing key. ResetEntityId writes this field directly, so resetting it to 0 raises no
		/// events.
		/// </summary>
		private int _RecordID;
		/// <summary>
		/// Row version for the Timestamp column, which Entity Framework uses as a concurrency
		/// token.
		/// </summary>
		private byte[] _ChangeCtr;
		private string _Address;
		private string _Phone;
		private string _CompanyNumber;
		private string _TaxNumber;
		private string _ABN;
		private string _ABNBranch;
		private string _Fax;
		private string _Email;
		private string _MPSPayeeNumber;
		private string _CompanyName;
		private string _TradingName;
		private string _Website;
		private string _ClientCode;
		private string _ANZSICCode;
		private string _PostalAddress;
		private global::System.Int32? _BusinessEntityType;
		
		/// <summary>
		/// The service fields are skipped during serialization, so a deserialized instance has them
		/// null until SetServices runs.
		/// </summary>
		[System.NonSerialized]
		protected ILazyLoader _LazyLoader;

		[System.NonSerialized]
		protected VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;

		[System.NonSerialized]
		protected VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// One shared instance with an empty property name, so every PropertyChanging event from
		/// this class carries no property name and handlers cannot tell which property is about to
		/// change.
		/// </summary>
		private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(string.Empty);

		/// <summary>
		/// Subscribes the instance's own OnPropertyChangedEvent handler, so every
		/// SendPropertyChanged call also reaches it. Every constructor chains to the parameterless
		/// one, so each instance subscribes exactly once.
		/// </summary>
		private void OnCreated()
		{
			this.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
		}

		public CompanyInfo()
		{
			OnCreated();
		}
		
		/// <summary>
		/// Sets only two of the three services. Until SetServices supplies _ForceDetectChanges,
		/// setters still raise events, but their change-detection call does nothing.
		/// </summary>
		public CompanyInfo(ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}
		

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Key]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				// Assigning the current value returns early, so it raises no events and triggers
				// no change detection.
				if (_RecordID != value)
				{
					// Changing is raised before the field is written and Changed after it, so
					// listeners see the old value first and the new value second. Change detection
					// runs last, after the field holds the new value.
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Timestamp]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// Byte arrays compare by reference here, so a new array with the same bytes still
				// counts as a change and raises both events.
				if (_ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// The length limits on this and the other string columns are annotations only. The setters
		/// store values of any length.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(256)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"Address")]
		public string Address
		{
			get { return _Address; }
			set
			{
				// String != compares contents, so assigning an equal string from another source is
				// not treated as a change.
				if (_Address != value)
				{
					this.SendPropertyChanging();
					this._Address = value;
					this.SendPropertyChanged("Address");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(256)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"Phone")]
		public string Phone
		{
			get { return _Phone; }
			set
			{
				if (_Phone != value)
				{
					this.SendPropertyChanging();
					this._Phone = value;
					this.SendPropertyChanged("Phone");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(256)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"CompanyNumber")]
		public string CompanyNumber
		{
			get { return _CompanyNumber; }
			set
			{
				if (_CompanyNumber != value)
				{
					this.SendPropertyChanging();
					this._CompanyNumber = value;
					this.SendPropertyChanged("CompanyNumber");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(256)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"TaxNumber")]
		public string TaxNumber
		{
			get { return _TaxNumber; }
			set
			{
				if (_TaxNumber != value)
				{
					this.SendPropertyChanging();
					this._TaxNumber = value;
					this.SendPropertyChanged("TaxNumber");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(256)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"ABN")]
		public string ABN
		{
			get { return _ABN; }
			set
			{
				if (_ABN != value)
				{
					this.SendPropertyChanging();
					this._ABN = value;
					this.SendPropertyChanged("ABN");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(256)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"ABNBranch")]
		public string ABNBranch
		{
			get { return _ABNBranch; }
			set
			{
				if (_ABNBranch != value)
				{
					this.SendPropertyChanging();
					this._ABNBranch = value;
					this.SendPropertyChanged("ABNBranch");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(256)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"Fax")]
		public string Fax
		{
			get { return _Fax; }
			set
			{
				if (_Fax != value)
				{
					this.SendPropertyChanging();
					this._Fax = value;
					this.SendPropertyChanged("Fax");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Email allows 320 characters instead of the 256 used by most other text columns.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(320)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"Email")]
		public string Email
		{
			get { return _Email; }
			set
			{
				if (_Email != value)
				{
					this.SendPropertyChanging();
					this._Email = value;
					this.SendPropertyChanged("Email");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(256)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"MPSPayeeNumber")]public string MPSPayeeNumber
		{
			get { return _MPSPayeeNumber; }
			set
			{
				if (_MPSPayeeNumber != value)
				{
					this.SendPropertyChanging();
					this._MPSPayeeNumber = value;
					this.SendPropertyChanged("MPSPayeeNumber");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(256)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"CompanyName")]
		public string CompanyName
		{
			get { return _CompanyName; }
			set
			{
				if (_CompanyName != value)
				{
					this.SendPropertyChanging();
					this._CompanyName = value;
					this.SendPropertyChanged("CompanyName");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(256)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"TradingName")]
		public string TradingName
		{
			get { return _TradingName; }
			set
			{
				if (_TradingName != value)
				{
					this.SendPropertyChanging();
					this._TradingName = value;
					this.SendPropertyChanged("TradingName");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Website allows up to 2000 characters.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(2000)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"Website")]
		public string Website
		{
			get { return _Website; }
			set
			{
				if (_Website != value)
				{
					this.SendPropertyChanging();
					this._Website = value;
					this.SendPropertyChanged("Website");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(256)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"ClientCode")]
		public string ClientCode
		{
			get { return _ClientCode; }
			set
			{
				if (_ClientCode != value)
				{
					this.SendPropertyChanging();
					this._ClientCode = value;
					this.SendPropertyChanged("ClientCode");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// ANZSICCode is limited to 5 characters.
		/// </summary>
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(5)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"ANZSICCode")]public string ANZSICCode
		{
			get { return _ANZSICCode; }
			set
			{
				if (_ANZSICCode != value)
				{
					this.SendPropertyChanging();
					this._ANZSICCode = value;
					this.SendPropertyChanged("ANZSICCode");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(256)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"PostalAddress")]
		public string PostalAddress
		{
			get { return _PostalAddress; }
			set
			{
				if (_PostalAddress != value)
				{
					this.SendPropertyChanging();
					this._PostalAddress = value;
					this.SendPropertyChanged("PostalAddress");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column(@"BusinessEntityType")]
		public global::System.Int32? BusinessEntityType
		{
			get { return _BusinessEntityType; }
			set
			{
				// The lifted comparison treats null and 0 as different, and two nulls as equal.
				// Changing from null to 0 therefore raises events.
				if (_BusinessEntityType != value)
				{
					this.SendPropertyChanging();
					this._BusinessEntityType = value;
					this.SendPropertyChanged("BusinessEntityType");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Reads the field directly instead of going through the RecordID property.
		/// </summary>
		int VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
		{
			get { return _RecordID;}
		}

		/// <summary>
		/// The field: target keeps subscribers out of serialization, so a deserialized instance
		/// starts with no handlers attached.
		/// </summary>
		[field: System.NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: System.NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{ 
			// Nothing is raised when no handler is attached.
			if (this.PropertyChanging != null) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				// A new args object is built on each call because, unlike PropertyChanging, this
				// event carries the name of the changed property.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/// <summary>
		/// Fills only the service fields that are still null, and calls each factory only for a
		/// missing service. Services passed to the constructor are kept, and repeated calls do not
		/// replace services that are already set.
		/// </summary>
		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker, Func<VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
		{
			if (this._LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			if (this._LoadInvoker == null)
			{
				this._LoadInvoker = loadInvoker();
			}
			if (this._ForceDetectChanges == null)
			{
				this._ForceDetectChanges = forceDetectChanges();
			}
		}
		
		/// <summary>
		/// Afterwards, setters still raise their events but skip change detection until SetServices
		/// supplies a service again.
		/// </summary>
		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		/// <summary>
		/// Does nothing when no change-detection service has been set.
		/// </summary>
		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null) {
				_ForceDetectChanges.ForceDetectChanges();
			}
		}
		
		/// <summary>
		/// Writes the field directly, so the key becomes 0 with no events and no change-detection
		/// call.
		/// </summary>
		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}

		/// <summary>
		/// The chained parameterless constructor subscribes the change handler first. Copy then
		/// fills the new instance from other through the base CopyEntity.
		/// </summary>
		public CompanyInfo(CompanyInfo other) : this()
		{
			Copy(other);
		}

		/// <summary>
		/// Exposes RecordID through the base class's Id, so both read the same key.
		/// </summary>
		public override int Id
		{
			get { return this.RecordID;}
		}

		/// <summary>
		/// Returns a new instance built by the copy constructor, typed as ISAPICompany.
		/// </summary>
		public ISAPICompany Clone()
		{
			return new CompanyInfo(this);
		}
		              
		/// <summary>
		/// Delegates all field copying to the base class's CopyEntity.
		/// </summary>
		protected void Copy(CompanyInfo company)
		{
			CopyEntity(company);
		}

		#region Mappings

		/// <summary>
		/// Alias for Phone. Writing it goes through the Phone setter, so PropertyChanged reports
		/// "Phone", not "PhoneNumber".
		/// </summary>
		[MapPropertyFrom("Phone")]
		public string PhoneNumber
		{
			get { return this.Phone; }
			set { this.Phone = value; }
		}

		/// <summary>
		/// Alias for Fax. Events report "Fax".
		/// </summary>
		[MapPropertyFrom("Fax")]
		public string FaxNumber
		{
			get { return this.Fax; }
			set { this.Fax = value; }
		}

		/// <summary>
		/// PayerNumber and PayeeNumber both read and write MPSPayeeNumber. Setting one changes the
		/// value seen through the other. For example, setting PayerNumber to "A1" makes PayeeNumber
		/// return "A1" and raises PropertyChanged once, with the name "MPSPayeeNumber".
		/// </summary>
		[MapPropertyFrom("MPSPayeeNumber")]
		public string PayerNumber
		{
			get { return this.MPSPayeeNumber; }
			set { this.MPSPayeeNumber = value; }
		}

		/// <summary>
		/// Alias for CompanyNumber. Events report "CompanyNumber".
		/// </summary>
		[MapPropertyFrom("CompanyNumber")]
		public string ACN 
		{
			get { return this.CompanyNumber;}
			set { this.CompanyNumber = value;}
		}

		/// <summary>
		/// Alias for TaxNumber. Events report "TaxNumber".
		/// </summary>
		[MapPropertyFrom("TaxNumber")]
		public string SalesTaxNO
		{
			get { return this.TaxNumber;}
			set { this.TaxNumber = value;}
		}

		/// <summary>
		/// Second alias over MPSPayeeNumber, sharing its value with PayerNumber.
		/// </summary>
		[MapPropertyFrom("MPSPayeeNumber")]
		public string PayeeNumber
		{
			get { return this.MPSPayeeNumber;}
			set { this.MPSPayeeNumber = value;}
		}

		#endregion
	}
}
