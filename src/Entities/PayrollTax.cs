/*
 * Maps a PayrollTax table row that holds only its integer key, RecordID. The key setter raises
 * PropertyChanging and PropertyChanged around the store, then triggers change detection, and skips
 * all of this when the value is unchanged. Loader, invoker and change-detection services come from
 * the constructor or SetServices and are dropped by ClearServices.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable()]
	[Table("PayrollTax")]
	public class PayrollTax : IBusinessEntity
	{
		#region Class Implementation 

		/// <summary>
		/// Shared by every PropertyChanging raise; its empty property name never identifies the
		/// changing property.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		int _RecordID;

		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		#region ILazyLoader support
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		#endregion
		#region ILoadInvoker support
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		#endregion
		#region Services support
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		#endregion
		#endregion
		/// <summary>
		/// Default constructor.
		///           /// </summary>

		public PayrollTax()
		{

		}
		/// <summary>
		/// This constructor can be used when dependency injection is in effect.
		/// </summary>
		/// <param name="lazyLoader">The lazy loader to use</param>
		/// <param name="loadInvoker">The load invoker to use</param>
		public PayrollTax(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// The change-detection service is not injected here; it stays null until SetServices
			// provides one.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
			
		}
	

	#region Primitive Properties


		[Mapped]
		[Key]
		[System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				// Assigning the current key raises nothing. With no change-detection service
				// attached, the last call in this block does nothing.
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

		#endregion

		#region INotifyPropertyChanging Members

		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		#endregion

		#region INotifyPropertyChanged Members

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

    	#region ILazyLoad and IForceDetectChanges implementation

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each factory is invoked only when its slot is null, so constructor-injected services
			// are kept.
			if (_LazyLoader == null)
			{
				_LazyLoader = lazyLoader.Invoke();
			}
			if (_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker.Invoke();
			}
			if (_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges.Invoke();
			}
		}
		void IEntityServices.ClearServices()
		{
			// After this, key changes no longer trigger change detection.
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
		void IEntityServices.ResetEntityId()
		{
			// Sets the key to 0 without raising events or triggering change detection.
			_RecordID = default(int);
		}
		int IEntityServices.RealId
		{
			get
			{
				// Reads the field directly, so it always matches RecordID.
				return this._RecordID;
			}
		}
		#endregion
	}
}
