using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes; // used by SqlDateTime
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>Entity class which represents the entity 'CustomReport'.<br/><br/></summary>
	[Serializable, Table( "CustomReport" )]
	public class CustomReport : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject

		, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPICustomReport, VALNEVIK.Huxley.API.Entities.ICustomReport, VALNEVIK.Huxley.API.Core.IAggregateRoot, VALNEVIK.Huxley.API.Core.IBusinessObject, VALNEVIK.Huxley.API.Core.IDomainObject, System.IEquatable<VALNEVIK.Huxley.API.Core.IDomainObject>, VALNEVIK.Huxley.API.Core.INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, VALNEVIK.Huxley.API.Core.IRowVersion, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.Services.API.Entities.ISAPICustomReport>
	{
		/// <summary>
		/// All PropertyChanging events share this single args object with an empty name, so
		/// listeners cannot tell which property is changing.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

#pragma warning disable CS0169 // For compatibilty with mapping generated code
		private 	int _RecordID;
		private 	byte[] _ChangeCtr;
		private 	string _ReportName;
		private 	string _Description;
		private 	byte[] _ReportData;
		private 	int? _ReportType;
		private 	int? _CreatedBy;
		private 	DateTime? _CreatedDate;
		private 	int? _ModifiedBy;
		/// <summary>
		/// The user navigators are left out of serialization, so after deserialization only the
		/// CreatedBy and ModifiedBy ids remain.
		/// </summary>
		[NonSerialized]
		private 	User _User;
		[NonSerialized]
		private 	User _ModifiedByUser;
#pragma warning restore CS0169

        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
		/// <summary>Initializes a new instance of the <see cref="CustomReport"/> class.</summary>
		public CustomReport()
        {
			// Unlike CustomListValue, this constructor does not subscribe to PropertyChanged.
			this._User=null;
			this._ModifiedByUser=null;
		}

        public CustomReport(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
		
		#region Class Property Declarations
		/// <summary>Represents the RecordID property of the CustomReport Entity<br/><br/></summary>
		/// <remarks>Mapped to column: CustomReport.RecordID<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): int, 0, 0, 10, False , True, True, False<br/>Property type characteristics (type, precision, scale, nullable): System.Int32, 0, 10, False</remarks>
		[MappedAttribute, Key, Column("RecordID")]
		public int RecordID { get { return _RecordID; } set { if( _RecordID != value ) { this.SendPropertyChanging();_RecordID = value; this.SendPropertyChanged("RecordID"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the ChangeCtr property of the CustomReport Entity<br/><br/>Concurrency Control Information</summary>
		/// <remarks>Mapped to column: CustomReport.ChangeCtr<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): timestamp, 0, 0, 8, False , False, True, False<br/>Property type characteristics (type, precision, scale, nullable): System.Byte[], 0, 0, False</remarks>
		[MappedAttribute, Timestamp, Column("ChangeCtr")]
		public byte[] ChangeCtr { get { return _ChangeCtr; } set { if( _ChangeCtr != value ) { this.SendPropertyChanging();_ChangeCtr = value; this.SendPropertyChanged("ChangeCtr"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the ReportName property of the CustomReport Entity<br/><br/></summary>
        /// <remarks>Mapped to column: CustomReport.ReportName<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): nvarchar, 0, 0, 255, False , False, False, False<br/>Property type characteristics (type, precision, scale, nullable): System.String, 0, 0, False</remarks>
		[MappedAttribute, StringLength(255), Column("ReportName")]
		public string ReportName { get { return _ReportName; } set { if( _ReportName != value ) { this.SendPropertyChanging();_ReportName = value; this.SendPropertyChanged("ReportName"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the Description property of the CustomReport Entity<br/><br/></summary>
        /// <remarks>Mapped to column: CustomReport.Description<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): nvarchar, 0, 0, 255, True , False, False, False<br/>Property type characteristics (type, precision, scale, nullable): System.String, 0, 0, False</remarks>
		[MappedAttribute, StringLength(255), Column("Description")]
		public string Description { get { return _Description; } set { if( _Description != value ) { this.SendPropertyChanging();_Description = value; this.SendPropertyChanged("Description"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the ReportData property of the CustomReport Entity<br/><br/></summary>
		/// <remarks>Mapped to column: CustomReport.ReportData<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): varbinary, 0, 0, 2147483647, False , False, False, False<br/>Property type characteristics (type, precision, scale, nullable): System.Byte[], 0, 0, False</remarks>
		[MappedAttribute, Column("ReportData")]
		public byte[] ReportData { get { return _ReportData; } set { if( _ReportData != value ) { this.SendPropertyChanging();_ReportData = value; this.SendPropertyChanged("ReportData"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the ReportType property of the CustomReport Entity<br/><br/></summary>
		/// <remarks>Mapped to column: CustomReport.ReportType<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): int, 0, 0, 10, True , False, False, False<br/>Property type characteristics (type, precision, scale, nullable): System.Int32, 0, 10, True</remarks>
		[MappedAttribute, Column("ReportType")]
		public int? ReportType { get { return _ReportType; } set { if( _ReportType != value ) { this.SendPropertyChanging();_ReportType = value; this.SendPropertyChanged("ReportType"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the CreatedBy property of the CustomReport Entity<br/><br/></summary>
		/// <remarks>Mapped to column: CustomReport.CreatedBy<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): int, 0, 0, 10, True , False, False, True<br/>Property type characteristics (type, precision, scale, nullable): System.Int32, 0, 10, True</remarks>
		[MappedAttribute, Column("CreatedBy")]
		public int? CreatedBy { get { return _CreatedBy; } set { if( _CreatedBy != value ) { this.SendPropertyChanging();_CreatedBy = value; this.SendPropertyChanged("CreatedBy"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the CreatedDate property of the CustomReport Entity<br/><br/></summary>
		/// <remarks>Mapped to column: CustomReport.CreatedDate<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): datetime, 23, 3, 8, True , False, False, False<br/>Property type characteristics (type, precision, scale, nullable): System.DateTime, 0, 3, True</remarks>
		[MappedAttribute, Column("CreatedDate", TypeName="datetime")]
		public DateTime? CreatedDate { get { return _CreatedDate; } set { if( _CreatedDate != value ) { if ( value.HasValue && ( value.Value.CompareTo((DateTime)SqlDateTime.MinValue) < 0 || value.Value.CompareTo((DateTime)SqlDateTime.MaxValue) > 0 ) )
							{
								throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.UpdateFailedInvalidDatetimeType, "Invalid Date", value);
							}
							this.SendPropertyChanging();_CreatedDate = value; this.SendPropertyChanged("CreatedDate"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the ModifiedBy property of the CustomReport Entity<br/><br/></summary>
		/// <remarks>Mapped to column: CustomReport.ModifiedBy<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): int, 0, 0, 10, True , False, False, True<br/>Property type characteristics (type, precision, scale, nullable): System.Int32, 0, 10, True</remarks>
		[MappedAttribute, Column("ModifiedBy")]
		public int? ModifiedBy { get { return _ModifiedBy; } set { if( _ModifiedBy != value ) { this.SendPropertyChanging();_ModifiedBy = value; this.SendPropertyChanged("ModifiedBy"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the navigator which is mapped onto the association 'FK_CustomReport_User'.<br/></summary>
		[MappedAttribute]
		private Huxley.BusinessLayer.Entities.User User
		{
            get
            {
                // The getter loads the creator on demand; the property is private, so only this
                // class and the mapping read it.
                _LazyLoader?.Load(this, "User");
                _LoadInvoker?.Invoke(_User);

                return _User;
            }
			set
            {
				var previousValue = this._User;
				// Equality here is by reference, so assigning a different instance that stands for
				// the same user still raises events and rewrites CreatedBy.
				if(!object.ReferenceEquals(previousValue, value))
				{
					this.SendPropertyChanging();
					this._User = value;
					// PropertyChanged is raised before _CreatedBy is updated, so a handler that
					// reads CreatedBy at that moment still sees the old id.
					this.SendPropertyChanged("User");
					if( value!=null)
							_CreatedBy = ((IEntityServices)value).RealId;
					else
						_CreatedBy = default(int?);
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Represents the navigator which is mapped onto the association 'FK_CustomReport_ModifiedByUser'.<br/></summary>
		[MappedAttribute]
		private Huxley.BusinessLayer.Entities.User ModifiedByUser
		{
            get
            {
                _LazyLoader?.Load(this, "ModifiedByUser");
                _LoadInvoker?.Invoke(_ModifiedByUser);

                return _ModifiedByUser;
            }
			set
            {
				// This follows the same order as User: events are raised first, then ModifiedBy is
				// rewritten from the user's RealId without its own event.
				var previousValue = this._ModifiedByUser;
				if(!object.ReferenceEquals(previousValue, value))
				{
					this.SendPropertyChanging();
					this._ModifiedByUser = value;
					this.SendPropertyChanged("ModifiedByUser");
					if( value!=null)
							_ModifiedBy = ((IEntityServices)value).RealId;
					else
						_ModifiedBy = default(int?);
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion
		#region INotifyPropertyChanged Members

		/// <summary>
		/// eventhandler stub for INotifyPropertyChanging which is Send when a property is changed through it's property setter.
		/// </summary>
		[field:NonSerialized]
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;


		/// <summary>
		/// eventhandler stub for INotifyPropertyChanged which is Send when a property is changed through it's property setter.
		/// </summary>
		[field:NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


		/// <summary>
		/// Raises the PropertyChanging event. 
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if(this.PropertyChanging != null)
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Raises the PropertyChanged event. 
		/// </summary>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if(this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		
		int IEntityServices.RealId { get { return _RecordID; } }

        /// <summary>
        /// A service that is already set is kept, and the factory for that slot is not called.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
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

        /// <summary>
        /// Without services this call does nothing, so edits made to a detached entity are only
        /// tracked through the change events.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// Zeroing the key bypasses the setter, so no events are raised.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        /// <summary>
        /// The navigators start as null, and CopyEntity supplies the copied values.
        /// </summary>
        protected CustomReport(CustomReport source) : this()
        {
            this.CopyEntity(source);
        }

        public ISAPICustomReport Clone()
        {
            return new CustomReport(this);
        }

        public override int Id
        {
            get { return RecordID; }
        }
    }
}
