/*
 * Maps a PayrollLeave table row that holds only an integer key and a row-version counter. Each
 * setter ignores an unchanged value; otherwise it raises PropertyChanging, stores the value,
 * raises PropertyChanged and calls the attached change-detection service. Services are supplied by
 * the constructor or SetServices and removed by ClearServices.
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
	[Table("PayrollLeave")]
	public class PayrollLeave : IBusinessEntity
	{
		#region Class Implementation 

		/// <summary>
		/// Shared by every PropertyChanging raise; its empty property name means listeners never
		/// learn which property changes.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		int _RecordID;
		byte[] _ChangeCtr;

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

		public PayrollLeave()
		{

		}
		/// <summary>
		/// This constructor can be used when dependency injection is in effect.
		/// </summary>
		/// <param name="lazyLoader">The lazy loader to use</param>
		/// <param name="loadInvoker">The load invoker to use</param>
		public PayrollLeave(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// The change-detection service is not injected here and stays null until SetServices
			// supplies it.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
			
		}
	


		[Mapped]
		[Key]
		[System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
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
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		/// <summary>
		/// EF Core treats this [Timestamp] column as the concurrency token. The setter's !=
		/// compares references, so a fresh array with equal bytes still counts as a change.
		/// </summary>
		[Mapped]
		[Timestamp]
		[System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
		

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
			// Fills only empty service slots, so a loader or invoker set by the constructor
			// survives this call.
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
		/// <summary>
		/// After this call, setters no longer trigger change detection.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		void IEntityServices.ForceDetectChanges()
		{
			// Without an attached service, this call silently does nothing.
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}
		void IEntityServices.ResetEntityId()
		{
			// Resets the key to 0 without raising events or triggering change detection.
			_RecordID = default(int);
		}
		int IEntityServices.RealId
		{
			get
			{
				return this._RecordID;
			}
		}
		#endregion
	}
}
