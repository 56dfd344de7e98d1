/*
 * Maps a row of the FormTemplateSettings table to an entity whose column properties raise change
 * notifications, and keeps most template options as one JSON string in the Configuration column.
 * Each typed option property goes through the private Config property. A read deserializes
 * Configuration into a new Configuration object. A write deserializes it, changes one member and
 * serializes the whole object back, so every option change shows up as a change to Configuration.
 * Column setters notify PropertyChanging and PropertyChanged, then call the IForceDetectChanges
 * service, which SetServices supplies and ClearServices removes. Some getters write defaults back
 * when a value is missing, so reading can modify the entity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using VALNEVIK.Huxley.API.Entities.Documents;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Newtonsoft.Json;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("FormTemplateSettings")]
	public class FormTemplateSettings : BusinessObject, IBusinessEntity, ISAPIFormTemplateSettings
	{
		private int _RecordID;
		/// <summary>
		/// Every column setter acts only when the value differs, and keeps this order: notify
		/// changing, assign, notify changed, then force change detection.
		/// </summary>
		[Mapped]
		[Key]
		[Column("RecordID")]
		public int RecordID { get { return _RecordID; } set { if (_RecordID != value) { SendPropertyChanging(); _RecordID = value; SendPropertyChanged("RecordID"); ((IEntityServices) this).ForceDetectChanges(); } } }
		private byte[] _ChangeCtr;
		/// <summary>
		/// The != test on a byte array compares references, so assigning a new array with identical
		/// bytes still raises notifications.
		/// </summary>
		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr { get { return _ChangeCtr; } set { if (_ChangeCtr != value) { SendPropertyChanging(); _ChangeCtr = value; SendPropertyChanged("ChangeCtr"); ((IEntityServices) this).ForceDetectChanges(); } } }
		private string _Theme;
		[Mapped]
		[StringLength(255)]
		[Column("Theme")]
		public string Theme { get { return _Theme; } set { if (_Theme != value) { SendPropertyChanging(); _Theme = value; SendPropertyChanged("Theme"); ((IEntityServices) this).ForceDetectChanges(); } } }
		private string _TemplateName;
		[Mapped]
		[StringLength(255)]
		[Column("TemplateName")]
		public string TemplateName { get { return _TemplateName; } set { if (_TemplateName != value) { SendPropertyChanging(); _TemplateName = value; SendPropertyChanged("TemplateName"); ((IEntityServices) this).ForceDetectChanges(); } } }
		private bool _IsDefault;
		[Mapped]
		[Column("IsDefault")]
		public bool IsDefault { get { return _IsDefault; } set { if (_IsDefault != value) { SendPropertyChanging(); _IsDefault = value; SendPropertyChanged("IsDefault"); ((IEntityServices) this).ForceDetectChanges(); } } }
		private bool _IsEditable;
		[Mapped]
		[Column("IsEditable")]
		public bool IsEditable { get { return _IsEditable; } set { if (_IsEditable != value) { SendPropertyChanging(); _IsEditable = value; SendPropertyChanged("IsEditable"); ((IEntityServices) this).ForceDetectChanges(); } } }
		private string _Configuration;
		/// <summary>
		/// No length limit is declared here; this column holds the serialized JSON behind all the
		/// typed option properties further down.
		/// </summary>
		[Mapped]
		[Column("Configuration")]
		public string Configuration { get { return _Configuration; } set { if (_Configuration != value) { SendPropertyChanging(); _Configuration = value; SendPropertyChanged("Configuration"); ((IEntityServices) this).ForceDetectChanges(); } } }

		#region INotifyPropertyChanged Members
		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// One shared instance with an empty property name, so PropertyChanging listeners never
		/// learn which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		#region IEntityServices Members
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		int IEntityServices.RealId { get { return (_RecordID); } }

		/// <summary>
		/// Each factory is invoked only if its slot is still null, so services already set by a
		/// constructor or an earlier call are kept.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, System.Func<IForceDetectChanges> forceDetectChanges)
		{
			if ((_LazyLoader == null))
			{
				_LazyLoader = lazyLoader();
			}

			if ((_LoadInvoker == null))
			{
				_LoadInvoker = loadInvoker();
			}

			if ((_ForceDetectChanges == null))
			{
				_ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// After this call ForceDetectChanges does nothing until SetServices runs again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if ((_ForceDetectChanges != null))
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Writes the backing field directly, so no change events fire and change detection is not
		/// forced.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}
		#endregion
		/// <summary>
		/// Initializes a new instance of the <see cref="FormTemplateSettings"/> class.
		/// </summary>
		public FormTemplateSettings(){	}

		/// <summary>
		/// Initializes a new instance of the <see cref="FormTemplateSettings"/> class.
		/// </summary>
		/// <param name="lazyLoader">the lazy loader</param>
		/// <param name="loadInvoker">the load invoker</param>
		public FormTemplateSettings(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// _ForceDetectChanges is left null here, so setters skip change detection until
			// SetServices provides it.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FormTemplateSettings"/> class.
		/// </summary>
		/// <param name="other">The FormTemplateSettings used to initialise this FormTemplateSettings</param>
		public FormTemplateSettings(FormTemplateSettings other)
		{
			// Does not chain to this(); all state comes from Copy.
			Copy(other);
		}

		public override int Id
		{
			get { return RecordID; }
		}

		/// <summary>
		/// Each read returns a freshly deserialized object, so changing a member without assigning
		/// Config back is lost. An empty or null Configuration is first seeded with a serialized
		/// default object, and that seeding goes through the notifying setter.
		/// </summary>
		private Configuration Config
		{
			get
			{
				if (string.IsNullOrEmpty(Configuration))
				{
					Configuration = JsonConvert.SerializeObject(new Configuration());
				}

				return JsonConvert.DeserializeObject<Configuration>(Configuration);
			}
			set { Configuration = JsonConvert.SerializeObject(value); }
		}

		/// <summary>
		/// Not stored in Configuration and carries no column attributes.
		/// </summary>
		public IDictionary<string, byte[]> Images { get; set; }

		public HeaderBusinessDetailsStyle HeaderBusinessDetailsStyle
		{
			get
			{
				// An empty stored style is first written back as "Normal". Parsing ignores case,
				// and an unparseable string returns the enum's default value because TryParse
				// leaves result at default on failure.
				if (string.IsNullOrEmpty(HeaderBusinessStyle))
				{
					HeaderBusinessStyle = HeaderBusinessDetailsStyle.Normal.ToString();
				}

				Enum.TryParse(HeaderBusinessStyle, true, out HeaderBusinessDetailsStyle result);
				return result;
			}

			set { HeaderBusinessStyle = value.ToString(); }
		}

		public string BusinessDetailsOptions
		{
			// A null array reads as an empty string; for example, ["Name","Phone"] reads as
			// "Name,Phone".
			get { return string.Join(",", Config.BusinessDetailsOptions ?? new string[0]); }
			set
			{
				var config = Config;
				if (string.IsNullOrEmpty(value))
				{
					config.BusinessDetailsOptions = new string[0];
				}
				else
				{
					// Splits without trimming, so "Name, Phone" is stored as "Name" and " Phone".
					// Null or empty input stores an empty array, not null.
					config.BusinessDetailsOptions = value.Split(',');
				}

				Config = config;
			}
		}
		public string TermsAndConditions
		{
			get { return Config.TermsAndConditions; }
			set
			{
				// Same read-modify-write pattern as every option setter: take a fresh copy, change
				// one member, reserialize the whole object.
				var config = Config;
				config.TermsAndConditions = value;
				Config = config;
			}
		}
		public bool ShowTermsAndConditions
		{
			get { return Config.ShowTermsAndConditions; }
			set
			{
				var config = Config;
				config.ShowTermsAndConditions = value;
				Config = config;
			}
		}
		public string FeatureColour
		{
			get { return Config.FeatureColour; }
			set
			{
				var config = Config;
				config.FeatureColour = value;
				Config = config;
			}
		}
		public string HeaderBusinessStyle
		{
			get { return Config.HeaderBusinessStyle; }
			set
			{
				var config = Config;
				config.HeaderBusinessStyle= value;
				Config = config;
			}
		}
		public string HeaderTextColour
		{
			get { return Config.HeaderTextColour; }
			set
			{
				var config = Config;
				config.HeaderTextColour = value;
				Config = config;
			}
		}
		public bool LogoPlacementLeft
		{
			get { return Config.LogoPlacementLeft; }
			set
			{
				var config = Config;
				config.LogoPlacementLeft = value;
				Config = config;
			}
		}
		public int LogoSize
		{
			get { return Config.LogoSize; }
			set
			{
				var config = Config;
				config.LogoSize = value;
				Config = config;
			}
		}
		public bool UseAddressEnvelopePosition
		{
			get { return Config.UseAddressEnvelopePosition; }
			set
			{
				var config = Config;
				config.UseAddressEnvelopePosition = value;
				Config = config;
			}
		}
		public int? LogoImageId
		{
			// The public name differs from the JSON member; the value is stored as CompanyImageId.
			get { return Config.CompanyImageId; }
			set
			{
				var config = Config;
				config.CompanyImageId = value;
				Config = config;
			}
		}

		public GridColumn[] StatementInvoiceColumns
		{
			get
			{
				// A null or zero-length array is replaced with the defaults through the setter, so
				// the first read saves the defaults into Configuration and raises change events.
				// Config is deserialized up to three times in this getter.
				if (Config.StatementInvoiceColumns == null || Config.StatementInvoiceColumns.Length == 0)
				{
					StatementInvoiceColumns = DefaultTemplateColumns.Statement;
				}
				
				return Config.StatementInvoiceColumns;
			}
			set
			{
				var config = Config;
				config.StatementInvoiceColumns = value;
				Config = config;
			}
		}
		public GridColumn[] InvoiceItemColumns
		{
			get
			{
				if (Config.InvoiceItemColumns == null || Config.InvoiceItemColumns.Length == 0)
				{
					// Invoice item and quote item grids fall back to the same SalesItem defaults;
					// the service grids share SalesService.
					InvoiceItemColumns = DefaultTemplateColumns.SalesItem;
				}

				return Config.InvoiceItemColumns;
			}
			set
			{
				var config = Config;
				config.InvoiceItemColumns = value;
				Config = config;
			}
		}
		public GridColumn[] InvoiceServiceColumns
		{
			get
			{
				if (Config.InvoiceServiceColumns == null || Config.InvoiceServiceColumns.Length == 0)
				{
					InvoiceServiceColumns = DefaultTemplateColumns.SalesService;
				}

				return Config.InvoiceServiceColumns;
			}
			set
			{
				var config = Config;
				config.InvoiceServiceColumns = value;
				Config = config;
			}
		}
		public GridColumn[] QuoteItemColumns
		{
			get
			{
				if (Config.QuoteItemColumns == null || Config.QuoteItemColumns.Length == 0)
				{
					QuoteItemColumns = DefaultTemplateColumns.SalesItem;
				}

				return Config.QuoteItemColumns;
			}
			set
			{
				var config = Config;
				config.QuoteItemColumns = value;
				Config = config;
			}
		}
		public GridColumn[] QuoteServiceColumns
		{
			get
			{
				if (Config.QuoteServiceColumns == null || Config.QuoteServiceColumns.Length == 0)
				{
					QuoteServiceColumns = DefaultTemplateColumns.SalesService;
				}

				return Config.QuoteServiceColumns;
			}
			set
			{
				var config = Config;
				config.QuoteServiceColumns = value;
				Config = config;
			}
		}
		public string InvoiceTitle
		{
			get { return Config.InvoiceTitle; }
			set
			{
				var config = Config;
				config.InvoiceTitle = value;
				Config = config;
			}
		}
		public bool UseInvoiceTitle
		{
			get { return Config.UseInvoiceTitle; }
			set
			{
				var config = Config;
				config.UseInvoiceTitle = value;
				Config = config;
			}
		}
		public bool UseBrandLogo
		{
			get { return Config.UseBrandLogo; }
			set
			{
				var config = Config;
				config.UseBrandLogo = value;
				Config = config;
			}
		}

		/// <summary>
		/// Builds the copy through the copy constructor, which runs Copy on this instance.
		/// </summary>
		public ISAPIFormTemplateSettings Clone()
		{
			var newFormTemplate = new FormTemplateSettings(this);
			return newFormTemplate;
		}

		protected void Copy(FormTemplateSettings formTemplateSettings)
		{
			CopyEntity(formTemplateSettings);
			// Images is assigned by reference, so the clone and its source share the same
			// dictionary instance.
			Images = formTemplateSettings.Images;
		}
	}
}
