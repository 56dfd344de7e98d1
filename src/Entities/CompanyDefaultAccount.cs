using System;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using System.ServiceModel;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Selectors;
using System.ServiceModel;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.VersionIndependent.Utilities;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DataAnnotations = System.ComponentModel.DataAnnotations;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// The account a company uses for one default slot, picked by AccountIndex; each record gets a
	/// fresh UID and a last-modified time when created.
	/// </summary>
	[global::System.Serializable()]
	[DataAnnotations.Schema.Table("CompanyDefaultAccount")]
	public class CompanyDefaultAccount : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, INotifyPropertyChanging, INotifyPropertyChanged, IBusinessEntity, IEntityUidSupport
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		private int _AccountIndex;
		private Nullable<int> _AccountRecordId;
		private bool _IsNeeded;
		private Nullable<Guid> _UID;
		private DateTime _LastModified;
		[global::System.NonSerialized()]
		private VALNEVIK.Huxley.BusinessLayer.Entities.Account _Account;
		[global::System.NonSerialized()]
		protected ILazyLoader _LazyLoader;
		[global::System.NonSerialized()]
		protected ILoadInvoker _LoadInvoker;
		[global::System.NonSerialized()]
		protected IForceDetectChanges _ForceDetectChanges;

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#region Constructors
		private void OnCreated()
		{ 
			// A new record always starts with its own UID, so two new instances never share one
			// unless UID is set afterwards.
			_UID = System.Guid.NewGuid();
			// Stamped from the services clock at creation, so this value is already inside the
			// range the LastModified setter accepts.
			_LastModified = DateUtility.NowForServices();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CompanyDefaultAccount"/> class.
		/// </summary>
		public CompanyDefaultAccount()
		{
			// Property initializers
			_Account = null;
			OnCreated();
		}
		

		/// <summary>Initializes a new instance of the <see cref="CompanyDefaultAccount"/> class using lazy-loading services.</summary>
		/// <param name="lazyLoader">Lazy-loading service for the entity.</param>
		/// <param name="loadInvoker">The load invoker for the entity.</param>
		public CompanyDefaultAccount(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Properties
		
		/// <summary>Property to wrap field _RecordID</summary>
		[DataAnnotations.Key]
		[DataAnnotations.Schema.Column("RecordID")]
		[MappedAttribute]
		/// <summary>
		/// Gets or sets the RecordID.
		/// </summary>
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				if(_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>Property to wrap field _ChangeCtr</summary>
		[DataAnnotations.Timestamp]
		[DataAnnotations.Schema.Column("ChangeCtr")]
		[MappedAttribute]
		/// <summary>
		/// Gets or sets the ChangeCtr.
		/// </summary>
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>Property to wrap field _AccountIndex</summary>
		[DataAnnotations.Schema.Column("AccountIndex")]
		[MappedAttribute]
		/// <summary>
		/// Gets or sets the AccountIndex.
		/// </summary>
		public int AccountIndex
		{
			get { return _AccountIndex; }
			set
			{
				if(_AccountIndex != value)
				{
					SendPropertyChanging();
					_AccountIndex = value;
					SendPropertyChanged("AccountIndex");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>Property to wrap field _AccountRecordId</summary>
		[DataAnnotations.Schema.Column("AccountRecordId")]
		[MappedAttribute]
		/// <summary>
		/// Gets or sets the AccountRecordId.
		/// </summary>
		public Nullable<int> AccountRecordId
		{
			get { return _AccountRecordId; }
			set
			{
				// Nullable comparison: going from null to a value or back counts as a change,
				// while null to null does not.
				if(_AccountRecordId != value)
				{
					SendPropertyChanging();
					_AccountRecordId = value;
					SendPropertyChanged("AccountRecordId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>Property to wrap field _IsNeeded</summary>
		[DataAnnotations.Schema.Column("IsNeeded")]
		[MappedAttribute]
		/// <summary>
		/// Gets or sets the IsNeeded.
		/// </summary>
		public bool IsNeeded
		{
			get { return _IsNeeded; }
			set
			{
				if(_IsNeeded != value)
				{
					SendPropertyChanging();
					_IsNeeded = value;
					SendPropertyChanged("IsNeeded");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>Property to wrap field _UID</summary>
		[DataAnnotations.Schema.Column("UID")]
		[MappedAttribute]
		/// <summary>
		/// Gets or sets the UID.
		/// </summary>
		public Nullable<Guid> UID
		{
			get { return _UID; }
			set
			{
				if(_UID != value)
				{
					SendPropertyChanging();
					_UID = value;
					SendPropertyChanged("UID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>Property to wrap field _LastModified</summary>
		[DataAnnotations.Schema.Column("LastModified", TypeName = "datetime")]
		[MappedAttribute]
		/// <summary>
		/// Gets or sets the LastModified.
		/// </summary>
		public DateTime LastModified
		{
			get { return _LastModified; }
			set
			{
				if(_LastModified != value)
				{
					// The column is a SQL datetime, which holds a narrower range than DateTime;
					// values outside it are refused before any event fires and the field stays
					// unchanged.
					if (value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
					{
						throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.InvalidDate, "Invalid Date", new object[] { value });
					}
				
					SendPropertyChanging();
					_LastModified = value;
					SendPropertyChanged("LastModified");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		

		/// <summary>
		/// Kept private so outside code changes the link through AccountRecordId, while the store
		/// can still fill this navigation.
		/// </summary>
		[MappedAttribute]
		private VALNEVIK.Huxley.BusinessLayer.Entities.Account Account
		{
			get	
			{ 
				_LazyLoader?.Load(this, nameof(Account));
				_LoadInvoker?.Invoke(_Account);
				return _Account; 
			}
			set
			{
				if ((_Account != value))
				{
					SendPropertyChanging();
					_Account = value;
					SendPropertyChanged("Account");
				
					// Set FK(s)
					if (value != null)
						_AccountRecordId = ((IEntityServices)value).RealId;
					else
						_AccountRecordId = null;
				
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion
		

		#region Events

		/// <summary>Occurs when [property changing].</summary>
		[field: NonSerialized()]
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>Occurs when [property changed].</summary>
		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Sends the property changing.</summary>
		protected virtual void SendPropertyChanging()
		{
			if(PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>Sends the property changed.</summary>
		/// <param name="propertyName">Name of the property that changed.</param>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if(PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion


		#region IEntityServices

		/// <summary>
		/// Services passed to the constructor win; the factories only fill whichever services are
		/// still missing.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if (_LazyLoader == null)
				_LazyLoader = lazyLoader();
			if (_LoadInvoker == null)
				_LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null)
				_ForceDetectChanges = forceDetectChanges();
		}

		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		/// <summary>
		/// Runs the real method that informs the hosting context that a change to the object has been made.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>Resets the id of the entity to default (usually 0).</summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = default(int);
		}

		int IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}
		#endregion

		/// <summary>
		/// Gets the unique id for this instance.
		/// </summary>
		/// <value>The Id.</value>
		public override int Id
		{
			// Reads the RecordID property, so the id is 0 until the store assigns one or
			// ResetEntityId has cleared it.
			get { return RecordID; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use supplied uid.
		/// </summary>
		/// <value><c>true</c> if [use supplied uid]; otherwise, <c>false</c>.</value>
		public bool UseSuppliedUid { get; set; }
}
}
