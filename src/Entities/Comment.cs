using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Selectors;
using System.Linq;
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
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DataAnnotations = System.ComponentModel.DataAnnotations;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// A titled note that customer selling terms and supplier buying terms can point to.
	/// </summary>
	[global::System.Serializable()]
	[DataAnnotations.Schema.Table("Comment")]
	public class Comment : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, INotifyPropertyChanging, INotifyPropertyChanged, IBusinessEntity, VALNEVIK.Huxley.Services.API.Entities.ISAPIComment
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		private string _Description;
		private string _Title;
		private ICollection<VALNEVIK.Huxley.BusinessLayer.Entities.CustomerSellingDetails> _CustomerSellingDetails;
		private ICollection<VALNEVIK.Huxley.BusinessLayer.Entities.SupplierBuyingDetails> _SupplierBuyingDetails;
		[global::System.NonSerialized()]
		protected ILazyLoader _LazyLoader;
		[global::System.NonSerialized()]
		protected ILoadInvoker _LoadInvoker;
		[global::System.NonSerialized()]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// One shared empty-name argument is reused for every changing event, so handlers cannot
		/// tell which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#region Constructors
		private void OnCreated()
		{ 
			// Hooks this object's own change handler to PropertyChanged as soon as it is created.
			PropertyChanged += OnPropertyChangedEvent; 
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Comment"/> class.
		/// </summary>
		public Comment()
		{
			// Property initializers
			_CustomerSellingDetails = new NotifyingHashSet<VALNEVIK.Huxley.BusinessLayer.Entities.CustomerSellingDetails>(this);
			// Only the supplier set gets attach and detach callbacks, so adding or removing a
			// supplier record sets or clears its Comment link; the customer set does no such
			// wiring.
			_SupplierBuyingDetails = new NotifyingHashSet<VALNEVIK.Huxley.BusinessLayer.Entities.SupplierBuyingDetails>(this, attach_SupplierBuyingDetails, detach_SupplierBuyingDetails);
			OnCreated();
		}
		

		/// <summary>Initializes a new instance of the <see cref="Comment"/> class using lazy-loading services.</summary>
		/// <param name="lazyLoader">Lazy-loading service for the entity.</param>
		/// <param name="loadInvoker">The load invoker for the entity.</param>
		public Comment(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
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
				// Compares the array by reference, so a new array with the same bytes still counts
				// as a change.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>Property to wrap field _Description</summary>
		[DataAnnotations.StringLength(2000)]
		[DataAnnotations.Schema.Column("Description")]
		[MappedAttribute]
		/// <summary>
		/// Gets or sets the Description.
		/// </summary>
		public string Description
		{
			get { return _Description; }
			set
			{
				if(_Description != value)
				{
					SendPropertyChanging();
					_Description = value;
					SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>Property to wrap field _Title</summary>
		[DataAnnotations.StringLength(255)]
		[DataAnnotations.Schema.Column("Title")]
		[MappedAttribute]
		/// <summary>
		/// Gets or sets the Title.
		/// </summary>
		public string Title
		{
			get { return _Title; }
			set
			{
				if(_Title != value)
				{
					SendPropertyChanging();
					_Title = value;
					SendPropertyChanged("Title");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		

		[MappedAttribute]
		public ICollection<VALNEVIK.Huxley.BusinessLayer.Entities.CustomerSellingDetails> CustomerSellingDetails
		{
			get	
			{ 
				// On first read the loader fills the set from the store; without a loader the set
				// built in the constructor is returned.
				_LazyLoader?.Load(this, nameof(CustomerSellingDetails));
				_LoadInvoker?.Invoke(_CustomerSellingDetails);
				return _CustomerSellingDetails; 
			}
			set
			{
					// Setting a collection always reports a change, even if the same set is
					// assigned again; a NotifyingHashSet is given this entity's services, any
					// other collection is stored as is.
					_CustomerSellingDetails = value;
					(value as NotifyingHashSet<VALNEVIK.Huxley.BusinessLayer.Entities.CustomerSellingDetails>)?.InjectEntityServices(this);
					((IEntityServices)this).ForceDetectChanges();
			}
		}

		[MappedAttribute]
		public ICollection<VALNEVIK.Huxley.BusinessLayer.Entities.SupplierBuyingDetails> SupplierBuyingDetails
		{
			get	
			{ 
				_LazyLoader?.Load(this, nameof(SupplierBuyingDetails));
				_LoadInvoker?.Invoke(_SupplierBuyingDetails);
				return _SupplierBuyingDetails; 
			}
			set
			{
					_SupplierBuyingDetails = value;
					(value as NotifyingHashSet<VALNEVIK.Huxley.BusinessLayer.Entities.SupplierBuyingDetails>)?.InjectEntityServices(this);
					((IEntityServices)this).ForceDetectChanges();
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


		/// <summary>Attaches a specified entity to this object.</summary>
		/// <param name="entity">The entity to attach.</param>
		private void attach_SupplierBuyingDetails(VALNEVIK.Huxley.BusinessLayer.Entities.SupplierBuyingDetails entity)
		{
			SendPropertyChanging();
			// Setting the back link here keeps both sides of the relationship in agreement when an
			// item is added to the set.
			entity.Comment = this;
		}

		/// <summary>Detaches a specified entity from this object.</summary>
		/// <param name="entity">The entity to detach.</param>
		private void detach_SupplierBuyingDetails(VALNEVIK.Huxley.BusinessLayer.Entities.SupplierBuyingDetails entity)
		{
			SendPropertyChanging();
			entity.Comment = null;
		}
		#endregion


		#region IEntityServices

		/// <summary>
		/// Fills only the services that are still null, so services passed to the constructor are
		/// kept; each factory is called only when needed.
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
			// With no change service attached, property setters update fields and raise events but
			// nothing is reported to the hosting context.
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>Resets the id of the entity to default (usually 0).</summary>
		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly so no change events fire; used when the entity is to be
			// stored as a new record.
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
		/// Builds a copy through CopyEntity after the default constructor has set up the
		/// collections and event hook.
		/// </summary>
		protected Comment(Comment source) : this()
		{
			CopyEntity(source);
		}

		/// <summary>
		/// Gets the unique id for this instance.
		/// </summary>
		/// <value>The Id.</value>
		public override int Id
		{
			get { return RecordID; }
		}

		#region VALNEVIK.Huxley.API.Entities.IComment

		string IComment.Description
		{
			get { return Description; }
			set { Description = value; }
		}

		#endregion
		#region IComment

		public VALNEVIK.Huxley.Services.API.Entities.ISAPIComment Clone()
		{
			return new Comment(this);
		}

		#endregion
	}
}
