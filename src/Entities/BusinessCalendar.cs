/*
 * Maps one row of the BusinessCalendar table: a record key, a timestamp concurrency counter, an
 * optional import record reference, a year and a holidays byte array. Setters skip unchanged
 * values, raise PropertyChanging and PropertyChanged around the assignment, then force change
 * detection through the IEntityServices implementation. The loader and change-detection services
 * arrive either through the constructor or through SetServices, and ClearServices drops them
 * again.
 */
#pragma warning restore
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.ComponentModel;
	using System.Data.SqlTypes;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq.Expressions;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.ChangeTracking;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using Microsoft.EntityFrameworkCore.Metadata;
	using API;
	using Utilities;
	using VALNEVIK.Huxley.Utilities.Context;

	[Serializable()]
	[System.ComponentModel.DataAnnotations.Schema.Table("BusinessCalendar")]
	public class BusinessCalendar : IBusinessEntity
	{
		public BusinessCalendar()
		{
		}

		/// <summary>
		/// Only the lazy loader and load invoker come in here. The change-detection service stays
		/// null until SetServices supplies it, so setters called before then skip forced detection.
		/// </summary>
		public BusinessCalendar(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			:this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;

		}


		private int _RecordID;
		private Byte[] _ChangeCtr;
		private Int32? _ImpDatesAlphaFileRecordId;
		private Int16 _Year;
		private Byte[] _Holidays;
		[NonSerialized()]
		protected ILazyLoader _LazyLoader;
		[NonSerialized()]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized()]
		protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// One shared args instance with an empty property name, so PropertyChanging never
        /// allocates but also never says which property is changing, unlike PropertyChanged.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Key]
		[System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				if (this._RecordID != value)
				{
					SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");

                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Marked as a timestamp, so Entity Framework Core treats it as a database-generated
		/// concurrency token.
		/// </summary>
		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Timestamp]
		[System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// Byte arrays compare by reference here, so assigning a new array with the same
				// contents still counts as a change and raises events.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");

                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("ImpDatesAlphaFileRecordId")]
		public Int32? ImpDatesAlphaFileRecordId
		{
			get
			{
				return _ImpDatesAlphaFileRecordId;
			}
			set
			{
				if (_ImpDatesAlphaFileRecordId != value)
				{
					SendPropertyChanging();
					this._ImpDatesAlphaFileRecordId = value;
					this.SendPropertyChanged("ImpDatesAlphaFileRecordId");

                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("Year")]
		public Int16 Year
		{
			get
			{
				return _Year;
			}
			set
			{
				if (this._Year != value)
				{
					SendPropertyChanging();
					this._Year = value;
					this.SendPropertyChanged("Year");

                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("Holidays")]
		public Byte[] Holidays
		{
			get
			{
				return _Holidays;
			}
			set
			{
				if (_Holidays != value)
				{
					SendPropertyChanging();
					this._Holidays = value;
					this.SendPropertyChanged("Holidays");

                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		#region Implementation of IEntityServices

		// These explicit implementations are so that we don't need to use reflection to access these methods. Which would be slower.

		int IEntityServices.RealId => _RecordID;

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;


        protected virtual void SendPropertyChanging()
        {
            PropertyChanging?.Invoke(this, emptyChangingEventArgs);
    }

    

		protected virtual void SendPropertyChanged(String propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		
		
		/// <summary>
		/// Fills each service only when it is still null, so services passed to the constructor are
		/// kept and the factory for that service is not invoked.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if (this._LazyLoader == null)
				this._LazyLoader = lazyLoader();
			if (this._LoadInvoker == null)
				this._LoadInvoker = loadInvoker();
			if (this._ForceDetectChanges == null)
				this._ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// After clearing, forced change detection becomes a no-op, because ForceDetectChanges uses
		/// null-conditional access until SetServices runs again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			this._ForceDetectChanges?.ForceDetectChanges();
		}


		/// <summary>
		/// Writes the field directly and bypasses the RecordID setter, so zeroing the key raises no
		/// notifications and triggers no change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}

		#endregion
	}
}
