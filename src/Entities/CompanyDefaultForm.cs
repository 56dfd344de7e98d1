using System;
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
	/// A form name chosen for one form type; it has no linked records and needs no base business
	/// object.
	/// </summary>
	[global::System.Serializable()]
	[DataAnnotations.Schema.Table("CompanyDefaultForm")]
	public class CompanyDefaultForm : INotifyPropertyChanging, INotifyPropertyChanged, IBusinessEntity
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		private int _FormType;
		private string _FormName;
		[global::System.NonSerialized()]
		protected ILazyLoader _LazyLoader;
		[global::System.NonSerialized()]
		protected ILoadInvoker _LoadInvoker;
		[global::System.NonSerialized()]
		protected IForceDetectChanges _ForceDetectChanges;

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CompanyDefaultForm"/> class.
		/// </summary>
		public CompanyDefaultForm()
		{
		}
		

		/// <summary>Initializes a new instance of the <see cref="CompanyDefaultForm"/> class using lazy-loading services.</summary>
		/// <param name="lazyLoader">Lazy-loading service for the entity.</param>
		/// <param name="loadInvoker">The load invoker for the entity.</param>
		public CompanyDefaultForm(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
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
				// Reference comparison, so assigning a different array with equal contents still
				// raises change events.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>Property to wrap field _FormType</summary>
		[DataAnnotations.Schema.Column("FormType")]
		[MappedAttribute]
		/// <summary>
		/// Gets or sets the FormType.
		/// </summary>
		public int FormType
		{
			get { return _FormType; }
			set
			{
				if(_FormType != value)
				{
					SendPropertyChanging();
					_FormType = value;
					SendPropertyChanged("FormType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>Property to wrap field _FormName</summary>
		[DataAnnotations.StringLength(256)]
		[DataAnnotations.Schema.Column("FormName")]
		[MappedAttribute]
		/// <summary>
		/// Gets or sets the FormName.
		/// </summary>
		public string FormName
		{
			get { return _FormName; }
			set
			{
				if(_FormName != value)
				{
					SendPropertyChanging();
					_FormName = value;
					SendPropertyChanged("FormName");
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
				// Handlers get an empty property name here; the name only comes with the changed
				// event that follows.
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
		/// Each service is taken only if none is set yet, so the lazy-loading constructor's values
		/// are never replaced.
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

		/// <summary>
		/// After this, setters still raise events but no longer report changes to the hosting
		/// context.
		/// </summary>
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
			// Clears the key without events, so the record reads as unsaved again.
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
}
}
