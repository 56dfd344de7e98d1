/*
 * Represents one row of the LinkedDocument table, holding a document Guid, a
 * BusinessEventLifecycleUID, an optional UID and a LastModified time. Its column properties follow
 * the same routine as Licence: skip equal values, raise PropertyChanging with an empty name,
 * store, raise PropertyChanged with the name, then request detection from an injected service.
 * Services arrive through the constructor or SetServices and are removed by ClearServices. It has
 * no base class and, unlike Licence, subscribes nothing to its own events when constructed.
 */
#pragma warning disable 1591

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	using System;
	
	[global::System.ComponentModel.DataAnnotations.Schema.Table(@"LinkedDocument")]
	[global::System.SerializableAttribute()]
	public class LinkedDocument : global::VALNEVIK.Huxley.Utilities.Context.IBusinessEntity
	{
		#region Primitive Properties
	    
        /// <summary>
        /// Primary key backing field, read by RealId and zeroed directly by ResetEntityId without
        /// events.
        /// </summary>
        int _RecordID;
        [global::System.ComponentModel.DataAnnotations.KeyAttribute()]
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"RecordID")]
        [MappedAttribute()]
        public int RecordID 
        {
            get { return _RecordID; }
            set 
            {
                if (_RecordID != value)
                {
	                SendPropertyChanging();
	                _RecordID = value;
	                SendPropertyChanged(nameof(RecordID));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// [Timestamp] row version. The != test compares array references, so an equal-content
        /// array still triggers notifications.
        /// </summary>
        byte[] _ChangeCtr;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"ChangeCtr")]
        [MappedAttribute()]
        [global::System.ComponentModel.DataAnnotations.TimestampAttribute()]
        public byte[] ChangeCtr 
        {
            get { return _ChangeCtr; }
            set 
            {
                if (_ChangeCtr != value)
                {
	                SendPropertyChanging();
	                _ChangeCtr = value;
	                SendPropertyChanged(nameof(ChangeCtr));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Non-nullable, so a new instance starts at Guid.Empty, and assigning Guid.Empty to it
        /// raises nothing.
        /// </summary>
        System.Guid _BusinessEventLifecycleUID;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"BusinessEventLifecycleUID")]
        [MappedAttribute()]
        public System.Guid BusinessEventLifecycleUID 
        {
            get { return _BusinessEventLifecycleUID; }
            set 
            {
                if (_BusinessEventLifecycleUID != value)
                {
	                SendPropertyChanging();
	                _BusinessEventLifecycleUID = value;
	                SendPropertyChanged(nameof(BusinessEventLifecycleUID));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        System.Guid _DocumentID;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"DocumentID")]
        [MappedAttribute()]
        public System.Guid DocumentID 
        {
            get { return _DocumentID; }
            set 
            {
                if (_DocumentID != value)
                {
	                SendPropertyChanging();
	                _DocumentID = value;
	                SendPropertyChanged(nameof(DocumentID));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Nullable: two nulls compare equal and raise nothing.
        /// </summary>
        System.Nullable<System.Guid> _UID;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"UID")]
        [MappedAttribute()]
        public System.Nullable<System.Guid> UID 
        {
            get { return _UID; }
            set 
            {
                if (_UID != value)
                {
	                SendPropertyChanging();
	                _UID = value;
	                SendPropertyChanged(nameof(UID));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        System.DateTime _LastModified;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"LastModified", TypeName = @"datetime")]
        [MappedAttribute()]
        public System.DateTime LastModified 
        {
            get { return _LastModified; }
            set 
            {
                // Because the range test is inside the change test, assigning default(DateTime) to
                // a new instance is skipped rather than rejected.
                if (_LastModified != value)
                {
	                // Compares against SqlDateTime's bounds converted to DateTime.
	                // DateTime.MinValue, for example, throws before any event fires, leaving the
	                // field unchanged.
	                if ((value < global::System.Data.SqlTypes.SqlDateTime.MinValue.Value) || (value > global::System.Data.SqlTypes.SqlDateTime.MaxValue.Value))
	                    throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.InvalidDate, "Invalid Date", value);
	                    
	                SendPropertyChanging();
	                _LastModified = value;
	                SendPropertyChanged(nameof(LastModified));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Returns the backing field directly, bypassing the RecordID getter.
        /// </summary>
        int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId 
        {
            get { return _RecordID; }
        }
        
		#endregion
		#region Notify Property Changed
        
        /// <summary>
        /// NonSerialized on the generated delegate field keeps subscribers out of serialized state.
        /// </summary>
        [field: global::System.NonSerializedAttribute()]
        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        [field: global::System.NonSerializedAttribute()]
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Shared args with an empty name: PropertyChanging listeners never learn which property is
        /// changing.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(string.Empty);
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

		#region Foreign Properties
		#endregion
		#region Constructors
        /// <summary>
        /// Unlike Licence, nothing is subscribed here, so PropertyChanged has only external
        /// handlers.
        /// </summary>
        public LinkedDocument()
        {
        }
        /// <summary>
        /// The services stored here survive SetServices, which fills only null fields. The change
        /// detector stays null until SetServices supplies it.
        /// </summary>
        public LinkedDocument(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion
		#region Serialization
		#endregion
		#region Services
        [global::System.NonSerializedAttribute()]
        protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [global::System.NonSerializedAttribute()]
        protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
        [global::System.NonSerializedAttribute()]
        protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;
        
        /// <summary>
        /// A factory is called only for a field that is still null; existing services are never
        /// replaced.
        /// </summary>
        void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(Func<global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker, Func<global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();
            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();
            if( _ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// Afterwards, setters still raise events, but detection requests become no-ops.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }
        
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }        
        
        /// <summary>
        /// Direct field write: no events and no change detection.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
        {
            // Primary key
            _RecordID = 0;
        }
        
		#endregion
	}
}
#pragma warning restore 1591
