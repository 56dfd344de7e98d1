/*
 * Defines the persisted purchase quote line template row, mapped to the PurchaseQuoteLineTemplate
 * table. Each mapped setter that accepts a change raises PropertyChanging, stores the value,
 * raises PropertyChanged and then asks the injected change detector to run. Type is a
 * discriminator: constructors set the field, and the setter rejects any other value. The
 * PurchaseQuoteTemplate navigation keeps the template's line collection and the foreign key id in
 * step. Loader, invoker and change-detection services come from the constructor or SetServices and
 * can be dropped with ClearServices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("PurchaseQuoteLineTemplate")]
	public class PurchaseQuoteLineTemplateBase : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ILine<PurchaseQuoteTemplate>, IDescriptionLine, ILine
	, ICloneable<ILine>
	, ICloneable<PurchaseQuoteLineTemplateBase>
	, IOrderedLine
	, ISAPIPurchaseQuoteLineTemplateBase
	, IPurchaseQuoteLineTemplateBase

	{
		protected Int32 _RecordID;
		/// <summary>
		/// One shared instance with an empty property name, so PropertyChanging never says which
		/// property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private Byte[] _ChangeCtr;
		protected Int32 _Type;
		private String _Description;
		private Int32 _ParentPurchaseQuoteTemplateId;
		private Int32 _LineNumber;
		private PurchaseQuoteTemplate _PurchaseQuoteTemplate;
		/// <summary>
		/// The service fields are not serialized, so a deserialized line has no services until
		/// SetServices runs.
		/// </summary>
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;
		/// <summary>
		/// This field is separate from _PurchaseQuoteTemplate, and setting either one leaves the
		/// other unchanged.
		/// </summary>
		private PurchaseQuoteTemplate _parent;

		#region Constructor
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}
		public PurchaseQuoteLineTemplateBase()
		{
			this._PurchaseQuoteTemplate = null;
			// The default discriminator is 1. Subclasses overwrite the field directly after this
			// runs, because the Type setter throws on any different value.
			this._Type = 1;
			OnCreated();
		}
		/// <summary>
		/// This constructor does not set _ForceDetectChanges, so setters skip forced change
		/// detection until SetServices supplies it.
		/// </summary>
		public PurchaseQuoteLineTemplateBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		[Mapped]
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
				// Assigning the current value returns early, so no events fire and no change
				// detection runs.
				if (this._RecordID != value)
				{
					SendPropertyChanging();
					this._RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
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
				// This compares array references, not contents, so a new array holding the same
				// bytes still counts as a change.
				if (this._ChangeCtr != value)
				{
					SendPropertyChanging();
					this._ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Type")]
		public Int32 Type
		{
			get
			{
				return this._Type;
			}
			// The setter never stores anything. Assigning the current discriminator does nothing,
			// and any other value throws.
			set
			{
				if (this._Type != value)
				{
					throw new HuxleyDataException(ExceptionCodes.DiscriminatorValueInvalid, "Invalid Discriminator Value", new Object[] { value });
				}
			}
		}

		[Mapped]
		[StringLength(1000)]
		[Column("Description")]
		public String Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if (this._Description != value)
				{
					SendPropertyChanging();
					this._Description = value;
					SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ParentPurchaseQuoteTemplateId")]
		public Int32 ParentPurchaseQuoteTemplateId
		{
			get
			{
				return this._ParentPurchaseQuoteTemplateId;
			}
			set
			{
				if (this._ParentPurchaseQuoteTemplateId != value)
				{
					SendPropertyChanging();
					this._ParentPurchaseQuoteTemplateId = value;
					SendPropertyChanged("ParentPurchaseQuoteTemplateId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("LineNumber")]
		public Int32 LineNumber
		{
			get
			{
				return this._LineNumber;
			}
			set
			{
				if (this._LineNumber != value)
				{
					SendPropertyChanging();
					this._LineNumber = value;
					SendPropertyChanged("LineNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public PurchaseQuoteTemplate PurchaseQuoteTemplate
		{
			get
			{
				// Every read asks the lazy loader to load the navigation first, then passes the
				// current value to the load invoker.
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "PurchaseQuoteTemplate");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(this._PurchaseQuoteTemplate);
				}
				return this._PurchaseQuoteTemplate;
			}
			set
			{
				// Clearing the field before Remove means this line no longer points at the old
				// template while Remove runs.
				PurchaseQuoteTemplate previous = this._PurchaseQuoteTemplate;
				if (!Object.ReferenceEquals(previous, value))
				{
					SendPropertyChanging();
					if (previous != null)
					{
						this._PurchaseQuoteTemplate = null;
						previous.PurchaseQuoteLineTemplate.Remove(this);
					}
					this._PurchaseQuoteTemplate = value;
					if (value != null)
					{
						value.PurchaseQuoteLineTemplate.Add(this);
						// The foreign key field is written directly, without its own change
						// events. For example, a template whose RecordID is 42 sets it to 42.
						this._ParentPurchaseQuoteTemplateId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Assigning null resets the foreign key to 0.
						this._ParentPurchaseQuoteTemplateId = 0;
					}
					SendPropertyChanged("PurchaseQuoteTemplate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// The discriminator values 1 to 9 for this family, including 8 and 9, which the
		/// miscellaneous and professional templates use.
		/// </summary>
		[NonSerialized]
		public static System.Collections.Generic.IEnumerable<Int32> PurchaseQuoteLineTemplateBase_TypeIds = new List<Int32> { 1, 2, 3, 4, 5, 6, 7, 8, 9};


		#region Event handlers

		#pragma warning disable 67
		/// <summary>
		/// The event fields are not serialized, so subscribers are not carried along with the
		/// entity.
		/// </summary>
		[field: NonSerialized()]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;
		#pragma warning restore 67

		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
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

		#region IEntityServices
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each factory is called only when its service is still null, so a loader passed to
			// the constructor is kept.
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
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		void IEntityServices.ForceDetectChanges()
		{
			// Without a detector this does nothing, so property changes are then only seen by
			// event subscribers.
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}
		int IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}
		/// <summary>
		/// This writes the field directly and bypasses the RecordID setter, so no events or change
		/// detection occur.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}
		#endregion

		#region Copy / Clone
		/// <summary>
		/// Chaining to this() sets the discriminator and subscribes the handler before CopyEntity
		/// copies the source.
		/// </summary>
		protected PurchaseQuoteLineTemplateBase(PurchaseQuoteLineTemplateBase source) : this()
		{
			CopyEntity(source);
		}
		/// <summary>
		/// Subclasses override this to return their own type, so both explicit Clone
		/// implementations below return the most derived copy through a cast.
		/// </summary>
		public virtual ISAPIPurchaseQuoteLineTemplateBase Clone()
		{
			return new PurchaseQuoteLineTemplateBase(this);
		}
		PurchaseQuoteLineTemplateBase ICloneable<PurchaseQuoteLineTemplateBase>.Clone()
		{
			return (PurchaseQuoteLineTemplateBase)Clone();
		}
		#endregion

		public override Int32 Id
		{
			get
			{
				return RecordID;
			}
		}

		#region ILine
		ILine ICloneable<ILine>.Clone()
		{
			return (ILine)Clone();
		}
		/// <summary>
		/// Assigning an ILineCollection that is not a PurchaseQuoteTemplate throws
		/// InvalidCastException, and null passes through.
		/// </summary>
		ILineCollection ILine.Parent
		{
			get
			{
				return Parent;
			}
			set
			{
				Parent = (PurchaseQuoteTemplate)value;
			}
		}
		public PurchaseQuoteTemplate Parent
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
		#endregion

	}
}
