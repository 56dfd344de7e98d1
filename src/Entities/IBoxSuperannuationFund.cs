/*
 * Represents one row of the IBoxSuperannuationFund table as an Entity Framework Core entity that
 * is also exposed as ISAPIIBoxSuperannuationFund. Each mapped setter does nothing when the value
 * is unchanged. Otherwise it raises PropertyChanging, stores the value, raises PropertyChanged and
 * then asks the attached change-detection service to rescan. The lazy loader, load invoker and
 * change-detection service live in non-serialized fields. The constructor or SetServices fills
 * them and ClearServices drops them; while none is attached, change detection is skipped. Clone
 * builds a new instance through the copy constructor, which hooks up the change handler before
 * copying.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable()]
	[Table("IBoxSuperannuationFund")]
	public class IBoxSuperannuationFund : BusinessObject, IBusinessEntity, Services.API.PayrollAU.Entities.ISAPIIBoxSuperannuationFund
	{
		private Int32 _RecordID;
		private Byte[] _ChangeCtr;
		private String _Description;
		private String _IBoxKey;
		private Boolean _IsActive;
		[NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		
		/// <summary>
		/// Shared by every instance so raising PropertyChanging allocates nothing; its property
		/// name is empty, so PropertyChanging listeners cannot tell which property is about to
		/// change.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
				
		/// <summary>
		/// Subscribes OnPropertyChangedEvent to this object's own PropertyChanged event, so every
		/// change made through a setter also reaches that handler; all three constructors funnel
		/// through here.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
		}
		public IBoxSuperannuationFund()
		{
			OnCreated();
		}
		/// <summary>
		/// Only two services are passed in; _ForceDetectChanges stays null until SetServices
		/// supplies it.
		/// </summary>
		public IBoxSuperannuationFund(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this ()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		[MappedAttribute()]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[Timestamp()]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// != on byte arrays compares references, so assigning a new array with identical
				// bytes still counts as a change and raises both events.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("Description")]
		public string Description
		{
			get { return _Description; }
			set
			{
				if (_Description != value)
				{
					SendPropertyChanging();
					_Description = value;
					SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IBoxKey")]
		public string IBoxKey
		{
			get { return _IBoxKey; }
			set
			{
				if (_IBoxKey != value)
				{
					SendPropertyChanging();
					_IBoxKey = value;
					SendPropertyChanged("IBoxKey");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[Column("IsActive")]
		public bool IsActive
		{
			get { return _IsActive; }
			set
			{
				if (_IsActive != value)
				{
					SendPropertyChanging();
					_IsActive = value;
					SendPropertyChanged("IsActive");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		int IEntityServices.RealId => _RecordID;
		
		[field: NonSerialized]
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		[field: NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()

		{
			if ((this.PropertyChanging != null))

			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		protected virtual void SendPropertyChanged(String propertyName)

		{
			if ((this.PropertyChanged != null))

			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		/// <summary>
		/// Each factory is invoked only while its field is still null, so services already supplied
		/// by the constructor are kept and repeated calls replace nothing.
		/// </summary>
		void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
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
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
        }
		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}
		/// <summary>
		/// Writes the field directly, so no change events fire and change detection is not
		/// triggered.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}
		public override int Id { get { return RecordID; } }
    
        /// <summary>
        /// Chains to this() first so the PropertyChanged subscription exists before CopyEntity
        /// runs.
        /// </summary>
        protected IBoxSuperannuationFund(IBoxSuperannuationFund source) // copy constructor
            : this()
        {
            Copy(source);
        }
        
        protected void Copy(IBoxSuperannuationFund other)
		{
			CopyEntity(other);
		}
        
        public Services.API.PayrollAU.Entities.ISAPIIBoxSuperannuationFund Clone()
        {
            return new IBoxSuperannuationFund(this);
        }
    }
}
