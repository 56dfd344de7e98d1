/*
 * Maps one row of a table holding a version string, an effective date and a link to a data
 * template, and reports every value change to listeners. Each setter skips equal values; otherwise
 * it raises PropertyChanging, stores the value, raises PropertyChanged, then asks the injected
 * change-detection service to run. The three context services arrive through the constructor or
 * SetServices and are dropped by ClearServices. Setting the template reference also rewrites the
 * stored template id, and Clone builds a new instance through the copy constructor.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[System.Serializable]
	[Table("ElectronicReportingSpecification")]
	public class ElectronicReportingSpecification : BusinessObject, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IEntityServices, ISAPIElectronicReportingSpecification, IElectronicReportingSpecification, ICloneable<ISAPIElectronicReportingSpecification>
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		private string _Version;
		private System.DateTime _EffectiveDate;
		private int _ElectronicReportingSpecificationDataTemplateId;
		/// <summary>
		/// Only the numeric template id travels with serialization; this loaded reference is
		/// skipped.
		/// </summary>
		[System.NonSerialized]
		private ElectronicReportingSpecificationDataTemplate _ElectronicReportingSpecificationDataTemplate;

		/// <summary>
		/// The field: target puts the attribute on the delegate behind the event, so subscribers
		/// are not serialized along with the entity.
		/// </summary>
		[field: System.NonSerialized]
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		[field: System.NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			// Reading the delegate into a local first means an unsubscribe between the null check
			// and the call cannot cause a null dereference.
			System.ComponentModel.PropertyChangingEventHandler propertyChanging = this.PropertyChanging;
			if (propertyChanging != null)
			{
				// One shared args object with an empty name serves every property, so
				// changing-listeners cannot tell which property is about to change.
				propertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

		private void OnCreated()
		{
			// Subscribing here means the entity's own handler sees every PropertyChanged raised by
			// the setters.
			this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChangedEvent);
		}

		public ElectronicReportingSpecification()
		{
			this._ElectronicReportingSpecificationDataTemplate = default(ElectronicReportingSpecificationDataTemplate);
			this.OnCreated();
		}

		[System.NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

		[System.NonSerialized]
		protected VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;

		[System.NonSerialized]
		protected VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// _ForceDetectChanges stays null after this constructor, so setters skip change detection
		/// until SetServices supplies one.
		/// </summary>
		public ElectronicReportingSpecification(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		[Column("RecordID")]
		[Key]
		[Mapped]
		public int RecordID
		{
			get
			{
				return this._RecordID;
			}
			set
			{
				if(this._RecordID != value)
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("ChangeCtr")]
		[Mapped]
		[Timestamp]
		public byte[] ChangeCtr
		{
			get
			{
				return this._ChangeCtr;
			}
			set
			{
				// Arrays compare by reference, so assigning a new array with identical bytes still
				// counts as a change.
				if(this._ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("Version")]
		[Mapped]
		[StringLength(255)]
		public string Version
		{
			get
			{
				return this._Version;
			}
			set
			{
				if(this._Version != value)
				{
					this.SendPropertyChanging();
					this._Version = value;
					this.SendPropertyChanged("Version");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("EffectiveDate", TypeName = "datetime")]
		[Mapped]
		public System.DateTime EffectiveDate
		{
			get
			{
				return this._EffectiveDate;
			}
			set
			{
				if(this._EffectiveDate != value)
				{
					// Only values within SQL Server datetime's range are accepted. A fresh
					// instance already holds default(DateTime), so assigning that value skips this
					// check, while assigning it after any other date throws.
					if(value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
					{
						throw new HuxleyDataException((ExceptionCodes) 10012, "Invalid Date", new object[] {value });
					}
					this.SendPropertyChanging();
					this._EffectiveDate = value;
					this.SendPropertyChanged("EffectiveDate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("ElectronicReportingSpecificationDataTemplateId")]
		[Mapped]
		public int ElectronicReportingSpecificationDataTemplateId
		{
			get
			{
				return this._ElectronicReportingSpecificationDataTemplateId;
			}
			set
			{
				if(this._ElectronicReportingSpecificationDataTemplateId != value)
				{
					this.SendPropertyChanging();
					this._ElectronicReportingSpecificationDataTemplateId = value;
					this.SendPropertyChanged("ElectronicReportingSpecificationDataTemplateId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private ElectronicReportingSpecificationDataTemplate ElectronicReportingSpecificationDataTemplate
		{
			get
			{
				// EF Core's loader fills the backing field first, and only afterwards does the
				// load invoker receive whatever the field now holds.
				if(this._LazyLoader != null)
				{
					this._LazyLoader.Load(this, "ElectronicReportingSpecificationDataTemplate");
				}
				if(this._LoadInvoker != null)
				{
					this._LoadInvoker.Invoke(this._ElectronicReportingSpecificationDataTemplate);
				}
				return this._ElectronicReportingSpecificationDataTemplate;
			}
			set
			{
				// Reference comparison: a different template object with equal content still
				// counts as a change.
				if(!object.ReferenceEquals(this._ElectronicReportingSpecificationDataTemplate, value))
				{
					this.SendPropertyChanging();
					this._ElectronicReportingSpecificationDataTemplate = value;
					this.SendPropertyChanged("ElectronicReportingSpecificationDataTemplate");
					// The id is written to its field directly, so no change event is raised for
					// ElectronicReportingSpecificationDataTemplateId. For example, a template
					// whose RealId is 42 sets the id to 42, and null sets it to 0.
					if (value != null)
					{
						this._ElectronicReportingSpecificationDataTemplateId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ElectronicReportingSpecificationDataTemplateId = 0;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		int IEntityServices.RealId
		{
			get
			{
				return this._RecordID;
			}
		}

		void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker, Func<VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
		{
			// A factory runs only when its service is missing, so services from the constructor
			// are never replaced.
			if(this._LazyLoader == null)
			{
				this._LazyLoader = lazyLoader();
			}
			if(this._LoadInvoker == null)
			{
				this._LoadInvoker = loadInvoker();
			}
			if(this._ForceDetectChanges == null)
			{
				this._ForceDetectChanges = forceDetectChanges();
			}
		}

		void IEntityServices.ClearServices()
		{
			// Afterwards the template getter just returns the field, and ForceDetectChanges does
			// nothing.
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if(this._ForceDetectChanges != null)
			{
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}

		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, so no change events fire and change detection is not
			// requested.
			this._RecordID = 0;
		}

		/// <summary>
		/// Chaining to this() subscribes the PropertyChanged handler before any values are copied.
		/// </summary>
		protected ElectronicReportingSpecification(ElectronicReportingSpecification source)
			: this()
		{
			this.Copy(source);
		}

		public override int Id
		{
			get
			{
				return this.RecordID;
			}
		}

		protected void Copy(ElectronicReportingSpecification other)
		{
			this.CopyEntity(other);
		}

		public ISAPIElectronicReportingSpecification Clone()
		{
			// The clone gets no services from this constructor, so it neither lazy-loads nor
			// triggers change detection until SetServices is called.
			return new ElectronicReportingSpecification(this);
		}
	}
}
