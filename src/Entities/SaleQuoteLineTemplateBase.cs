/*
 * Defines a persisted line entity whose properties report changes and ask an injected change
 * detector to re-scan whenever a value actually changes. Each setter raises PropertyChanging with
 * empty-name args, stores the value, raises PropertyChanged with the property name, and then calls
 * ForceDetectChanges. A lazy loader, a load invoker and a change detector come from the
 * constructor or SetServices, and ClearServices removes them. The SaleQuoteTemplate reference
 * keeps the parent's SaleQuoteLineTemplate collection and the ParentSaleQuoteTemplateId key in
 * step.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities 
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using VALNEVIK.Huxley.Services.API.Templates;
	using VALNEVIK.Huxley.BusinessLayer.API;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using System.Collections.Generic;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.BusinessLayer.Core;

	/// <summary>
	///  Base Line
	/// </summary> 
	[Table("SaleQuoteLineTemplate")]
	[Serializable]
	public class SaleQuoteLineTemplateBase : BusinessObject, VALNEVIK.Huxley.Services.API.Templates.ISAPISaleQuoteLineTemplateBase, IBusinessEntity, IEntity, INotifyPropertyChanged, INotifyPropertyChanging, IEntityServices, VALNEVIK.Huxley.BusinessLayer.API.ILine<SaleQuoteTemplate>, VALNEVIK.Huxley.BusinessLayer.API.ILine, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.ILine>, VALNEVIK.Huxley.API.Core.ICloneable<SaleQuoteLineTemplateBase>, VALNEVIK.Huxley.BusinessLayer.API.IDescriptionLine, VALNEVIK.Huxley.BusinessLayer.API.IOrderedLine
	{

		protected Int32 _RecordID = 0;
		
		private Byte[] _ChangeCtr;
		
		/// <summary>
		/// Discriminator for the type hierarchy; protected so subclass constructors can assign it,
		/// e.g. 9 or 10 in the template subclasses, because the public setter refuses any change.
		/// </summary>
		protected Int32 _Type = 1;
		
		private String _Description;
		
		private Int32 _ParentSaleQuoteTemplateId;
		
		private Int32 _LineNumber = 0;
		
		private SaleQuoteTemplate _SaleQuoteTemplate = null;
		
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Backs ILine.Parent and is independent of _SaleQuoteTemplate; assigning one never updates
		/// the other.
		/// </summary>
		private SaleQuoteTemplate _parent;
		/// <summary>
		/// A single shared instance, so PropertyChanging handlers are never told which property is
		/// changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		[NonSerialized]
		public static IEnumerable<int> SaleQuoteLineTemplateBase_TypeIds = new List<int>() { 1,2,3,4,5,6,7,8,9,10 };
		
		
		private void OnCreated()
		{
			// After this subscription, OnPropertyChangedEvent runs for every PropertyChanged this
			// entity raises.
			this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
		}
		
		/// <summary>
		/// Creates a new instance of the SaleQuoteLineTemplateBase class.
		/// </summary>
		public SaleQuoteLineTemplateBase()
		{
			_SaleQuoteTemplate = null;
			_Type = 1;
			OnCreated();
		}
		
		/// <summary>
		/// Creates a new instance of the SaleQuoteLineTemplateBase class.
		/// </summary>
		/// <param name="lazyLoader">ILazyLoader instance to be used for lazy loading.</param>
		public SaleQuoteLineTemplateBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// _ForceDetectChanges stays null here, so setters skip change detection until
			// SetServices supplies it.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

						/// <summary>
		/// Sets and gets the RecordID field.
		/// </summary>
		[MappedAttribute()]
		[Key()]
		[Column("RecordID")]
		public Int32 RecordID
		{
			get
			{
				return this._RecordID;
			}
			set
			{
				// Assigning an equal value raises no events and triggers no change detection.
				if(this._RecordID != value)
				{
				  	this.SendPropertyChanging();
				 	this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

						/// <summary>
		/// Sets and gets the ChangeCtr field.
		/// </summary>
		[MappedAttribute()]

		[Timestamp()]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get
			{
				return this._ChangeCtr;
			}
			set
			{
				// For arrays, != compares references, so a new array with the same bytes still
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

						/// <summary>
		/// Sets and gets the Type field.
		/// </summary>
		[MappedAttribute()]
		[Column("Type")]
		public Int32 Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				// Assigning the current value is a no-op; any other value throws, e.g. setting 9
				// on a line whose _Type is 1.
				if(_Type != value)
				{
				   throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.DomainValue_InvalidDomainValueform, "Invalid Discriminator Value", new object[] { value });
				}
			}
		}

						/// <summary>
		/// Sets and gets the Description field.
		/// </summary>
		[MappedAttribute()]
		[Column("Description")]
		[StringLength(1000)]
		public String Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if(this._Description != value)
				{
				  	this.SendPropertyChanging();
				 	this._Description = value;
					this.SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

						/// <summary>
		/// Sets and gets the ParentSaleQuoteTemplateId field.
		/// </summary>
		[MappedAttribute()]

		[Column("ParentSaleQuoteTemplateId")]
		public Int32 ParentSaleQuoteTemplateId
		{
			get
			{
				return this._ParentSaleQuoteTemplateId;
			}
			set
			{
				if(this._ParentSaleQuoteTemplateId != value)
				{
				  	// Setting the key directly leaves _SaleQuoteTemplate untouched.
				  	this.SendPropertyChanging();
				 	this._ParentSaleQuoteTemplateId = value;
					this.SendPropertyChanged("ParentSaleQuoteTemplateId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

						/// <summary>
		/// Sets and gets the LineNumber field.
		/// </summary>
		[MappedAttribute()]
		[Column("LineNumber")]
		public Int32 LineNumber
		{
			get
			{
				return this._LineNumber;
			}
			set
			{
				if(this._LineNumber != value)
				{
				  	this.SendPropertyChanging();
				 	this._LineNumber = value;
					this.SendPropertyChanged("LineNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Event raised when a property is changing on this object.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		
		
		/// <summary>
		/// Event raised when a property is changed on this object.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging() 
		{
			if ((this.PropertyChanging != null)) 
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) 
		{
			if ((this.PropertyChanged != null)) 
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Gets the SaleQuoteTemplate object
		/// </summary>
		[MappedAttribute()]
		
		public SaleQuoteTemplate SaleQuoteTemplate
		{
			get 
			{ 
				// Loading is attempted on every read, and the invoker then receives the current
				// value, even when it is null.
				if(_LazyLoader != null) 
				{
					_LazyLoader.Load(this, "SaleQuoteTemplate");
				} 
				if(_LoadInvoker != null) { _LoadInvoker.Invoke(_SaleQuoteTemplate); }
				return _SaleQuoteTemplate; 
			}
			set 
			{ 	
				SaleQuoteTemplate oldValue = this._SaleQuoteTemplate;
				// Compares references, so the parent swap runs only for a different instance, not
				// for an equal one.
				if(!object.ReferenceEquals(oldValue, value))
				{
					this.SendPropertyChanging();
					if(oldValue != null)
					{
						// The field is nulled before the line is removed from the old parent's
						// collection, so it no longer points at that parent while the collection
						// is updated.
						this._SaleQuoteTemplate = null;
						oldValue.SaleQuoteLineTemplate.Remove(this);
					}
					this._SaleQuoteTemplate = value;
					if(value != null)
					{
						value.SaleQuoteLineTemplate.Add(this);
						// The key is copied from the parent's RealId at this moment and written to
						// the field directly, so no separate ParentSaleQuoteTemplateId event is
						// raised.
						this._ParentSaleQuoteTemplateId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ParentSaleQuoteTemplateId=0;
					}
					this.SendPropertyChanged("SaleQuoteTemplate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		// Copy constructor
		protected SaleQuoteLineTemplateBase(SaleQuoteLineTemplateBase source) : this()
		{
		  	// Chaining to this() first sets the defaults and the PropertyChanged subscription
		  	// before the copy runs.
		  	CopyEntity(source);
		}
		

        /// <summary>
        /// Deep-Clones the entire entity.
        /// </summary>
        public virtual VALNEVIK.Huxley.Services.API.Templates.ISAPISaleQuoteLineTemplateBase Clone()
        {
           return new SaleQuoteLineTemplateBase(this);
        }

		int IEntityServices.RealId
		{
			get
			{
					return _RecordID;
			}
		}
	   void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
	   {
			// Only empty slots are filled, and each factory runs only when its slot is empty, so
			// services already present are kept.
			if(_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			if(_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}
			if(_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges();
			}
	   }
		void IEntityServices.ClearServices()
		{
			// After clearing, the SaleQuoteTemplate getter returns the field without loading, and
			// setters skip change detection.
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		void IEntityServices.ForceDetectChanges()
		{
			if(_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}
		void IEntityServices.ResetEntityId()
		{
			// Sets the field directly, so no change events or detection follow.
			_RecordID = 0;
		}
		SaleQuoteLineTemplateBase VALNEVIK.Huxley.API.Core.ICloneable<SaleQuoteLineTemplateBase>.Clone()
		{
			// The cast holds because every Clone shown returns an instance derived from this
			// class.
			return (SaleQuoteLineTemplateBase)this.Clone();
		}
		public override int Id
		{
			get { return this.RecordID; }
		}
		ILine VALNEVIK.Huxley.API.Core.ICloneable<ILine>.Clone()
		{
			return (ILine)this.Clone();
		}
		ILineCollection ILine.Parent
		{
			get
			{
				return Parent;
			}
			set
			{
				// Any value that is not a SaleQuoteTemplate throws InvalidCastException here,
				// while null is accepted.
				Parent = (SaleQuoteTemplate)value;
			}
		}
		
		public SaleQuoteTemplate Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}

	}
}
