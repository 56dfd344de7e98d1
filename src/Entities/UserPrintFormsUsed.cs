/*
 * Maps one row of the UserPrintFormsUsed table for Entity Framework Core: an integer key, a
 * timestamp column and four plain columns. Every property setter runs the same sequence. It skips
 * an unchanged value, raises PropertyChanging, stores the value, raises PropertyChanged with the
 * property name, then asks the injected change-detection service to run. The services arrive
 * through the two-argument constructor or IEntityServices.SetServices, and ClearServices drops
 * them. While no change-detection service is set, setters still notify listeners but trigger no
 * detection.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.ComponentModel;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.Utilities.Context;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Microsoft.EntityFrameworkCore.Internal;
	using System.Data.SqlTypes;

	[Serializable]

	[Table("UserPrintFormsUsed")]
	public class UserPrintFormsUsed : IBusinessEntity
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		private int _UserRecordId;
		private Int16 _OSIndex;
		private Int16 _PrintFormIndex;
		private Int16 _PrintFormUsed;

		/// <summary>
		/// The services are NonSerialized, so a serialized copy carries none of them; after
		/// deserialization they stay null until SetServices supplies them.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		
		
		public UserPrintFormsUsed()
		
		{
			
		}

		/// <summary>
		/// Only the lazy loader and load invoker are taken here. The change-detection service stays
		/// null, so setters notify listeners but trigger no detection until SetServices runs.
		/// </summary>
		public UserPrintFormsUsed(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}


		
		[MappedAttribute()]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			
			get
			{
			
				return this._RecordID;
			}
			set
			{
				// The equality guard means assigning the current value raises no events and no
				// change detection.
				if (this._RecordID != value)
				{
					// Changing is raised before the field is written, so a handler reading the
					// property still sees the old value; Changed follows once the new one is
					// stored.
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		[MappedAttribute()]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			
			get
			{
			
				return this._ChangeCtr;
			}
			set
			{
				// Byte arrays compare by reference here, so assigning a new array with the same
				// bytes still counts as a change and raises both events.
				if (this._ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		[MappedAttribute()]
		
		[Column("UserRecordId")]
		public int UserRecordId
		{
			
			get
			{
			
				return this._UserRecordId;
			}
			set
			{
				if (this._UserRecordId != value)
				{
					this.SendPropertyChanging();
					this._UserRecordId = value;
					this.SendPropertyChanged("UserRecordId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		[MappedAttribute()]
		
		[Column("OSIndex")]
		public Int16 OSIndex
		{
			
			get
			{
			
				return this._OSIndex;
			}
			set
			{
				if (this._OSIndex != value)
				{
					this.SendPropertyChanging();
					this._OSIndex = value;
					this.SendPropertyChanged("OSIndex");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		[MappedAttribute()]
		
		[Column("PrintFormIndex")]
		public Int16 PrintFormIndex
		{
			
			get
			{
			
				return this._PrintFormIndex;
			}
			set
			{
				if (this._PrintFormIndex != value)
				{
					this.SendPropertyChanging();
					this._PrintFormIndex = value;
					this.SendPropertyChanged("PrintFormIndex");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		[MappedAttribute()]
		
		[Column("PrintFormUsed")]
		public Int16 PrintFormUsed
		{
			
			get
			{
			
				return this._PrintFormUsed;
			}
			set
			{
				if (this._PrintFormUsed != value)
				{
					this.SendPropertyChanging();
					this._PrintFormUsed = value;
					this.SendPropertyChanged("PrintFormUsed");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		
		/// <summary>
		/// Exposes the key through the interface so another entity can copy it into a foreign key,
		/// as the UserProperty.User setter does with its user.
		/// </summary>
		int IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}
		
		#region UI support (Change notification)
		
		[field: NonSerialized()]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// All changing notifications share one static argument object that names no property.
		/// </summary>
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
		#endregion

		
		/// <summary>
		/// Each factory is invoked only when its slot is still null, so services given to the
		/// constructor or by an earlier call are kept, and that factory is not called.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if (this._LazyLoader == null)
			{
				this._LazyLoader = lazyLoader();
			}
			if (this._LoadInvoker == null)
			{
				this._LoadInvoker = loadInvoker();
			}
			if (this._ForceDetectChanges == null)
			{
				this._ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// After this, setters still raise events but ForceDetectChanges does nothing, and a later
		/// SetServices fills every slot again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (this._ForceDetectChanges != null)
			{
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Writes the backing field directly, so resetting the key to 0 raises no notification and
		/// triggers no change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			this._RecordID = 0;
		}


		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
	}

	
}
#pragma warning restore 1591
