using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
/// <summary>
/// Consolidated LegalEntity TaxCodes.
/// </summary>
[Serializable()]
[Table("ConsolidatedTaxCode")]
public class ConsolidatedTaxCode : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged , IEntityServices, ISAPIConsolidatedTaxCode
{

		#region Private Fields

		private Int32 _RecordID;
		private Byte[] _ChangeCtr;
		private Int32? _TaxCodeOwnerRecordId;
		private Int32? _TaxCodeElementRecordId;
		private Int32 _SeqNum;


 		private TaxCode _TaxCode;
 		private TaxCode _TaxCodeOwnerRecord;
 		 
		#endregion

		#region Ctors

		
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		
		public ConsolidatedTaxCode() {
			_TaxCode = null;
			_TaxCodeOwnerRecord = null;
		}
		
		public ConsolidatedTaxCode(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Columns

			
		/// <summary>
		/// DB and entity column name: RecordID, Type: Int32
		/// </summary>
		[Mapped]
		[Key]
		[Column("RecordID")]
		public Int32 RecordID 
		{ 
			get 
			{
				return _RecordID;
			}
		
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
		
		/// <summary>
		/// DB and Entity column name: ChangeCtr, Type: Byte[]
		/// </summary>
		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr 
		{ 
			get 
			{
				return _ChangeCtr;
			}
		
			set 
			{ 
				// Arrays are compared by reference, so assigning a new array with identical bytes
				// still counts as a change and raises the events.
				if (_ChangeCtr != value) 
				{ 
					SendPropertyChanging(); 
					_ChangeCtr = value;  
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
					
				} 
			} 
		}
		
	
		/// <summary>
		/// DB and entity column name: TaxCodeOwnerRecordId, Type: Int32?
		/// </summary>
		[Mapped]
		[Column("TaxCodeOwnerRecordId")]
		public Int32? TaxCodeOwnerRecordId 
		{ 
			get 
			{
				return _TaxCodeOwnerRecordId;
			}
		
			set 
			{ 
				if (_TaxCodeOwnerRecordId != value) 
				{ 
					SendPropertyChanging(); 
					_TaxCodeOwnerRecordId = value;  
					SendPropertyChanged("TaxCodeOwnerRecordId");
					((IEntityServices)this).ForceDetectChanges();
					
				} 
			} 
		}
		
	
		/// <summary>
		/// DB and entity column name: TaxCodeElementRecordId, Type: Int32?
		/// </summary>
		[Mapped]
		[Column("TaxCodeElementRecordId")]
		public Int32? TaxCodeElementRecordId 
		{ 
			get 
			{
				return _TaxCodeElementRecordId;
			}
		
			set 
			{ 
				if (_TaxCodeElementRecordId != value) 
				{ 
					SendPropertyChanging(); 
					_TaxCodeElementRecordId = value;  
					SendPropertyChanged("TaxCodeElementRecordId");
					((IEntityServices)this).ForceDetectChanges();
					
				} 
			} 
		}
		
	
		/// <summary>
		/// DB and entity column name: SeqNum, Type: Int32
		/// </summary>
		[Mapped]
		[Column("SeqNum")]
		public Int32 SeqNum 
		{ 
			get 
			{
				return _SeqNum;
			}
		
			set 
			{ 
				if (_SeqNum != value) 
				{ 
					SendPropertyChanging(); 
					_SeqNum = value;  
					SendPropertyChanged("SeqNum");
					((IEntityServices)this).ForceDetectChanges();
					
				} 
			} 
		}
		
	

		#endregion

		
 		#region Navigation properties 
 		
 		/// <summary>
 		/// When lazy loading is enabled property will automatically load it's value from database on first access.
 		/// Otherwise property would be populated with related object only as a result of calling Include() method.
 		/// See http://msdn.microsoft.com/en-us/data/jj574232.aspx for more information.
 		/// </summary>
 		[Mapped]
  		public TaxCode TaxCode 
 		{ 
 			get
 			{
 				// Loading is attempted on every read; the loader and invoker are both optional,
 				// and with neither set this returns whatever is already in the field, possibly
 				// null.
 				_LazyLoader?.Load(this, "TaxCode");
 				_LoadInvoker?.Invoke(_TaxCode);
 				return _TaxCode;
 			}
 			
 			set
 			{
 				TaxCode tmpOldParent = _TaxCode;
 				if(tmpOldParent!=value)
 				{
					SendPropertyChanging();
 					if (tmpOldParent != null)
 					{
 						_TaxCode = null;	// to avoid loops
 						// The backing field is cleared before the old parent's collection is
 						// touched, so any re-entry into this setter sees no old parent and cannot
 						// recurse back into Remove.
 						tmpOldParent.ConsolidatedTaxCode.Remove(this);
 					}
 					_TaxCode = value;
 					if (value != null)
 					{
						value.ConsolidatedTaxCode.Add(this);
 						// The foreign key is written to the field directly, so no separate change
 						// event is raised for TaxCodeElementRecordId; it takes the parent's RealId
 						// at this moment, which is 0 for a parent without an assigned RecordID.
 						_TaxCodeElementRecordId = ((IEntityServices)value).RealId;
 					}
 					else
 					{
 						_TaxCodeElementRecordId = default(Int32?);
 					}
 					SendPropertyChanged("TaxCode");
					((IEntityServices)this).ForceDetectChanges();

 				}
 			}
 		} 			

 		
 		/// <summary>
 		/// When lazy loading is enabled property will automatically load it's value from database on first access.
 		/// Otherwise property would be populated with related object only as a result of calling Include() method.
 		/// See http://msdn.microsoft.com/en-us/data/jj574232.aspx for more information.
 		/// </summary>
 		[Mapped]
  		public TaxCode TaxCodeOwnerRecord 
 		{ 
 			get
 			{
 				_LazyLoader?.Load(this, "TaxCodeOwnerRecord");
 				_LoadInvoker?.Invoke(_TaxCodeOwnerRecord);
 				return _TaxCodeOwnerRecord;
 			}
 			
 			set
 			{
 				TaxCode tmpOldParent = _TaxCodeOwnerRecord;
 				if(tmpOldParent!=value)
 				{
					SendPropertyChanging();
 					if (tmpOldParent != null)
 					{
 						_TaxCodeOwnerRecord = null;	// to avoid loops
 						// The owner relation is kept in a different collection on TaxCode than the
 						// element relation, so the same TaxCode can be both owner and element of
 						// one row without the two links colliding.
 						tmpOldParent.ConsoliDatedTaxCode_Owner_TaxCode.Remove(this);
 					}
 					_TaxCodeOwnerRecord = value;
 					if (value != null)
 					{
						value.ConsoliDatedTaxCode_Owner_TaxCode.Add(this);
 						// As with TaxCode, the owner key follows the parent's RealId at assignment
 						// time and is not refreshed if the parent's id changes later.
 						_TaxCodeOwnerRecordId = ((IEntityServices)value).RealId;
 					}
 					else
 					{
 						_TaxCodeOwnerRecordId = default(Int32?);
 					}
 					SendPropertyChanged("TaxCodeOwnerRecord");
					((IEntityServices)this).ForceDetectChanges();

 				}
 			}
 		} 			

 		#endregion
 		
	#region IBusinessEntity Members

		Int32 IEntityServices.RealId
		{
			get { return _RecordID; }
		}
		
		#endregion

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		[field:NonSerialized] 
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Occurs when a property value has been changed.
		/// </summary>
		[field:NonSerialized] 
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the PropertyChanging event without reflection.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{ 			
			// A single cached empty-name argument is passed for every property, so handlers cannot
			// tell which property is about to change.
			if ((PropertyChanging != null))
			{ 
				PropertyChanging(this, emptyChangingEventArgs); 
			} 
		}

		/// <summary>
		/// Raises the PropertyChanged event with the specified property name without using reflection.
		/// </summary>
		/// <param name="propertyName">Name of the changed property</param>
		protected virtual void SendPropertyChanged(String propertyName)
		{ 
			if ((PropertyChanged != null))
			{ 
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); 
			} 			
		}

		///<summary>
		///Stores cached instance of empty changing event arguments.
		///</summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#endregion


		#region IEntityServices

		/// <summary>
		/// Each service is created only when its field is still null, so calling this again never
		/// replaces services already set; the factories are not invoked for fields already filled.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if(_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			
			if(_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}
			
			if(_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// After clearing, property setters still raise change events, but ForceDetectChanges does
		/// nothing and navigation getters no longer load.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if(_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Only the key is reset; foreign keys, SeqNum and ChangeCtr are kept, so the entity can be
		/// stored again as a new row that carries the same links.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = default(Int32);

		}

		#endregion



                #region Clone

		/// <summary>
		/// Copying is left to CopyEntity; the navigation fields begin as null from the
		/// parameterless constructor.
		/// </summary>
		protected ConsolidatedTaxCode(ConsolidatedTaxCode source) : this()
		{
			CopyEntity(source);
		}
		#endregion
			public override int Id
		{
			get
			{
				return RecordID;
			}
		}
		#region ISAPIConsolidatedTaxCode Members 
		public ITaxCode TaxCodeElement
		{ 
			get { return TaxCode; }
			// The cast throws InvalidCastException if the value is an ITaxCode that is not a
			// TaxCode; null passes and clears the link.
			set { TaxCode = (TaxCode)value;}
		}
		
		public Int32? TaxCodeElementId
		{ 
			get { return TaxCodeElementRecordId; }
			set { TaxCodeElementRecordId = value;}
		}
		
		public Int32? TaxCodeOwnerId
		{ 
			get { return TaxCodeOwnerRecordId; }
			set { TaxCodeOwnerRecordId = value;}
		}
		
		public ITaxCode TaxCodeOwner
		{ 
			get { return TaxCodeOwnerRecord as ITaxCode; }
			set { TaxCodeOwnerRecord = (TaxCode)value;}
		}
		
	
		#endregion
		#region IClonable
		
				public ISAPIConsolidatedTaxCode Clone()
		{
			return new ConsolidatedTaxCode(this);
		}
		
		#endregion
		/// <summary>
		/// Fields are assigned directly, so no change events fire and no change detection is
		/// forced; members missing from the dynamic object or of the wrong type fail at run time.
		/// </summary>
		public static ConsolidatedTaxCode CreateFromDynamic(dynamic ctc)
		{
			var res = new ConsolidatedTaxCode
			{
				_RecordID = ctc.RecordID,
				_ChangeCtr = ctc.ChangeCtr,
				_TaxCodeOwnerRecordId = ctc.TaxCodeOwnerRecordId,
				_TaxCodeElementRecordId = ctc.TaxCodeElementRecordId,
				_SeqNum = ctc.SeqNum
			};
			return res;
		}

		/// <summary>
		/// Sets the navigation field without updating TaxCodeElementRecordId, adding this row to
		/// the TaxCode's collection or raising events, so the key and the reference can disagree.
		/// </summary>
		public void InjectTaxCode(TaxCode tc)
		{
			_TaxCode = tc;
		}

	}
}
