/*
 * Holds one ChangeNotification row: a change type, the affected table name and record id, a row
 * version, a change source and a timestamp. Each setter returns early on an equal value. Otherwise
 * it raises PropertyChanging, assigns the field, raises PropertyChanged with the name, then runs
 * the injected change-detection service. Timestamp is the only property checked before assignment.
 * The class has no navigation properties, so the stored lazy loader and load invoker are only held
 * for the IEntityServices contract. It has no base class and no creation hook, so a new instance
 * starts with every field at its default.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.ValidationFramework;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>Entity class which represents the entity 'ChangeNotification'.<br/><br/></summary>
	[Serializable]
	[System.ComponentModel.DataAnnotations.Schema.Table("ChangeNotification")]  
	public class ChangeNotification: IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
	{
		/// <summary>
		/// Primary key, returned as RealId and zeroed directly by ResetEntityId.
		/// </summary>
		private int _CID;
		private DateTime _Timestamp;
		private string _ChangeType;
		private string _TableName;
		private int _RecID;
		/// <summary>
		/// Row-version bytes, compared by reference in the setter.
		/// </summary>
		private byte[] _ChgCtr;
		private string _ChangeSource;
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// A shared instance with an empty name. Every PropertyChanging event from this class
		/// carries it.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

			 	/// <summary>Property mapped on the database table field: 'CID'<br/>DB Eqiv. Field Type:'int'</summary>
		[MappedAttribute]
		[Key]
		[Column("CID")]
		public int CID {
			get { return _CID; } 
			set {
				if(_CID != value)
				{
					this.SendPropertyChanging();
					_CID = value;
					this.SendPropertyChanged("CID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Timestamp'<br/>DB Eqiv. Field Type:'datetime'</summary>
		[MappedAttribute]
		[Column("Timestamp", TypeName = "datetime")]
		public DateTime Timestamp {
			get { return _Timestamp; } 
			set {
				if(_Timestamp != value)
				{
                    // A value outside SqlDateTime's range throws before any event. The
                    // parameterless constructor leaves the field at default(DateTime), which this
                    // check would reject if it were assigned.
                    if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
						throw new HuxleyDataException(Huxley.API.ExceptionCodes.DataConflictException, "Invalid Date", value);
    				this.SendPropertyChanging();
					_Timestamp = value;
					this.SendPropertyChanged("Timestamp");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'ChangeType'<br/>DB Eqiv. Field Type:'varchar(50)'</summary>
		[MappedAttribute]
		[StringLength(50)]
		[Column("ChangeType")]
		public string ChangeType {
			get { return _ChangeType; } 
			set {
				// String != compares contents, so assigning equal text is a no-op. The
				// 50-character limit is only an attribute and is not checked here.
				if(_ChangeType != value)
				{
					this.SendPropertyChanging();
					_ChangeType = value;
					this.SendPropertyChanged("ChangeType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'TableName'<br/>DB Eqiv. Field Type:'varchar(50)'</summary>
		[MappedAttribute]
		[StringLength(50)]
		[Column("TableName")]
		public string TableName {
			get { return _TableName; } 
			set {
				// Same content comparison. Length is left to whatever reads the StringLength
				// attribute.
				if(_TableName != value)
				{
					this.SendPropertyChanging();
					_TableName = value;
					this.SendPropertyChanged("TableName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'RecID'<br/>DB Eqiv. Field Type:'int'</summary>
		[MappedAttribute]
		[Column("RecID")]
		public int RecID {
			get { return _RecID; } 
			set {
				if(_RecID != value)
				{
					this.SendPropertyChanging();
					_RecID = value;
					this.SendPropertyChanged("RecID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'ChgCtr'<br/>DB Eqiv. Field Type:'timestamp'</summary>
		[MappedAttribute]
		[Timestamp]
		[Column("ChgCtr")]
		public byte[] ChgCtr {
			get { return _ChgCtr; } 
			set {
				// A different array with identical bytes still counts as a change, because the
				// test is by reference.
				if(_ChgCtr != value)
				{
					this.SendPropertyChanging();
					_ChgCtr = value;
					this.SendPropertyChanged("ChgCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'ChangeSource'<br/>DB Eqiv. Field Type:'nvarchar(128)'</summary>
		[MappedAttribute]
		[StringLength(128)]
		[Column("ChangeSource")]
		public string ChangeSource {
			get { return _ChangeSource; } 
			set {
				// The 128-character limit is likewise declared, not enforced in the setter.
				if(_ChangeSource != value)
				{
					this.SendPropertyChanging();
					_ChangeSource = value;
					this.SendPropertyChanged("ChangeSource");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 

		#region IEntityServices Members

		/// <summary>
		/// Returns the CID key as this entity's identity.
		/// </summary>
		int IEntityServices.RealId
		{
			 get { return _CID; }
		}
		#endregion

		#region INotifyPropertyChanging

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		#endregion

		#region INotifyPropertyChanged

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

        #region IEntityServices implementation
        /// <summary>
        /// Fills only services that are still null. Instances built with the two-argument
        /// constructor keep their loader and invoker.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if(_LazyLoader == null) _LazyLoader = lazyLoader();
			if(_LoadInvoker == null) _LoadInvoker = loadInvoker();
			if(_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// After this call, setters still raise events but no longer force change detection.
		/// </summary>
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

		/// <summary>
		/// Writes the key field directly, with no events and no change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_CID = 0; 
		}
        #endregion		

		/// <summary>Empty CTor</summary>

		public ChangeNotification() : base()
		{
		}
		/// <summary>CTor</summary>
		/// <param name="lazyLoader">LazyLoader implementation for this type.</param>
		/// <param name="loadInvoker">Load invoker.</param>
		public ChangeNotification(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// Only the loader and invoker are taken here. _ForceDetectChanges remains null until
			// SetServices runs.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

	}
}
