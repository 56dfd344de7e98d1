using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.ValidationFramework;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region ORM Generated Code

	/// <summary>
	/// POCO class for object 'EmployeeTerminationDetails'.<br/><br/>
	/// </summary>
	[Serializable]
	[Table("EmployeeTerminationDetails")]
	public class EmployeeTerminationDetails : DatabaseEntityBase, IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, global::VALNEVIK.Huxley.API.Core.ICloneable<EmployeeTerminationDetails>
	{
		private int _RecordId;
		private byte[] _ChangeCtr;
		/// <summary>
		/// Kept within SqlDateTime range by the setter. The default value DateTime.MinValue is
		/// already outside that range.
		/// </summary>
		private DateTime _TerminationDate;
		private string _TerminatedBy;
		private int _TerminationMethod;
		private string _TerminationReason;
		private int? _CessationCode;
		private ICollection<EmployeePayrollDetails> _EmployeePayrollDetails;
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;

		public EmployeeTerminationDetails() : base()
		{
			// The collection calls attach/detach on add/remove, which keeps the child's
			// back-reference matching membership.
			_EmployeePayrollDetails = new NotifyingHashSet<EmployeePayrollDetails>(this, attach_EmployeePayrollDetails, detach_EmployeePayrollDetails);
		}

		public EmployeeTerminationDetails(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Maps to database column: EmployeeTerminationDetails.RecordId.<br/>
		/// Setting property does not cause entity to become dirty, but does cause dependent objects to become dirty if this property is the 'key' that the dependent object uses in a join.
		/// </summary>
		[Mapped]
		[Key]
		[Column("RecordId")]
		public int RecordId
		{
			get { return _RecordId; }
			set
			{
				if (_RecordId != value)
				{
					SendPropertyChanging();
					_RecordId = value;
					SendPropertyChanged("RecordId");
					((IEntityServices) this).ForceDetectChanges(); // must still force an update because base.Id isn't virtual -- we will need to do this everytime that property is deemed to be the actual pk of the table as reflected in [Key].
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeeTerminationDetails.ChangeCtr.<br/>
		/// </summary>
		[Mapped, Timestamp]
		[Column("ChangeCtr")]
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
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeeTerminationDetails.TerminationDate.<br/>
		/// Allows Nullable: NO<br/>
		/// Database Type: datetime
		/// </summary>
		[Mapped]
		[Column("TerminationDate", TypeName = "datetime")]
		public DateTime TerminationDate
		{
			get { return _TerminationDate; }
			set
			{
				if (_TerminationDate != value)
				{
					// The SQL datetime column covers less than DateTime does. The check runs only
					// when the value changes, so setting default(DateTime) on a new entity also
					// goes through it and throws.
					if(value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
					{
						throw new HuxleyDataException(ExceptionCodes.INVALID_DATETIME, "Invalid Date", value);
					}

					SendPropertyChanging();
					_TerminationDate = value;
					SendPropertyChanged("TerminationDate");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeeTerminationDetails.TerminatedBy.<br/>
		/// </summary>
		[Mapped, StringLength(255)]
		[Column("TerminatedBy")]
		public string TerminatedBy
		{
			get { return _TerminatedBy; }
			set
			{
				if (_TerminatedBy != value)
				{
					SendPropertyChanging();
					_TerminatedBy = value;
					SendPropertyChanged("TerminatedBy");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeeTerminationDetails.TerminationMethod.<br/>
		/// </summary>
		[Mapped]
		[Column("TerminationMethod")]
		public int TerminationMethod
		{
			get { return _TerminationMethod; }
			set
			{
				if (_TerminationMethod != value)
				{
					SendPropertyChanging();
					_TerminationMethod = value;
					SendPropertyChanged("TerminationMethod");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeeTerminationDetails.TerminationReason.<br/>
		/// </summary>
		[Mapped, StringLength(255)]
		[Column("TerminationReason")]
		public string TerminationReason
		{
			get { return _TerminationReason; }
			set
			{
				if (_TerminationReason != value)
				{
					SendPropertyChanging();
					_TerminationReason = value;
					SendPropertyChanged("TerminationReason");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeeTerminationDetails.CessationCode.<br/>
		/// </summary>
		[Mapped]
		[Column("CessationCode")]
		public int? CessationCode
		{
			get { return _CessationCode; }
			set
			{
                if(_CessationCode != value)
				{
					SendPropertyChanging();
					_CessationCode = value;
					SendPropertyChanged("CessationCode");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeeTerminationDetails.EmployeePayrollDetails.<br/>
		/// Direction:<br/>
		/// Source: EmployeeTerminationDetails
		/// --------1--<br/>
		/// Target: EmployeePayrollDetails
		/// Bidirectional: YES
		/// </summary>
		[Mapped]
		public ICollection<EmployeePayrollDetails> EmployeePayrollDetails
		{
			get
			{
				_LazyLoader?.Load(this, "EmployeePayrollDetails");
				_LoadInvoker?.Invoke(_EmployeePayrollDetails);
				return _EmployeePayrollDetails;
			}
			set
			{
				// Replaces the whole collection. A set that is not a NotifyingHashSet gets no
				// attach/detach hooks, so its children's back-references are not kept up to date.
				_EmployeePayrollDetails = value;
				(value as NotifyingHashSet<EmployeePayrollDetails>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges(); // Force a PropertyChanged event, as we are using internal entity changing that does not trigger the IEntityServices methods.
			}
		}

		int IEntityServices.RealId
		{
			get { return _RecordId; }
		}

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if(PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Attach/Detach

		/// <summary>
		/// Sends PropertyChanging for this parent and then points the child here. The child's own
		/// setter handles its foreign key.
		/// </summary>
		private void attach_EmployeePayrollDetails(EmployeePayrollDetails entity)
		{
			SendPropertyChanging();
			entity.EmployeeTerminationDetails = this;
		}

		/// <summary>
		/// Detaching nulls the child's reference but does not delete the child.
		/// </summary>
		private void detach_EmployeePayrollDetails(EmployeePayrollDetails entity)
		{
			SendPropertyChanging();
			entity.EmployeeTerminationDetails = null;
		}

		#endregion

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if(_LazyLoader == null)
				_LazyLoader = lazyLoader();
			if(_LoadInvoker == null)
				_LoadInvoker = loadInvoker();
			if(_ForceDetectChanges == null)
				_ForceDetectChanges = forceDetectChanges();
		}

		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			_ForceDetectChanges?.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			_RecordId = default(int);//zero out the id.
		}

		/// <summary>
		/// The year that the ETP had been introduced.
		/// </summary>
		public static readonly int EtpCodeYearOfIntroduction = 2013;

		#endregion

		#region Non- ORM Generated Code

        /// <summary>
        /// Termination method defaults to NotProvided, and the other details are left null.
        /// </summary>
        public EmployeeTerminationDetails(DateTime terminationDate) : this(terminationDate, null, EmployeeTerminationMethod.NotProvided, null)
        {
        }

        /// <summary>
		/// Initializes a new instance of EmployeeTerminationDetails, with the specified termination date.
		/// </summary>
        public EmployeeTerminationDetails(DateTime terminationDate, string terminatedBy, EmployeeTerminationMethod terminationMethod, string terminationReason) : this()
		{				
            // Set through the property, so a date outside SqlDateTime range makes construction
            // throw.
            this.TerminationDate = terminationDate;
            this.TerminatedBy = terminatedBy;
            this.TerminationMethod = (int)terminationMethod;
			this.TerminationReason = terminationReason;
		}	

		protected EmployeeTerminationDetails(EmployeeTerminationDetails source) : this()
		{
			Copy(source);
		}

		/// <summary>
		/// Copies values through the base CopyEntity. Services are not copied, so a clone starts
		/// with no loader.
		/// </summary>
		protected void Copy(EmployeeTerminationDetails other)
		{
			base.CopyEntity(other);
		}

        public EmployeeTerminationDetails Clone()
		{
			return new EmployeeTerminationDetails(this);
		}

		#endregion
		private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}
