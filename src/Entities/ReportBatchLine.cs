/*
 * Maps a ReportBatchLine table row to an entity with the same change-notifying setters and
 * optional, non-serialized services as its batch. The ReportBatch navigation setter keeps both
 * sides consistent: it removes the line from the old batch's collection, adds it to the new one
 * and copies the new batch's key into BatchId. Parent is a separate plain field used through the
 * ILine interface and is not tied to the ReportBatch navigation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.ComponentModel;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{

	/// <summary>
	/// There are no comments for VALNEVIK.Huxley.BusinessLayer.Entities.ReportBatchLine in the schema.
	/// </summary>
	[Serializable]
	[Table("ReportBatchLine")]
	public class ReportBatchLine : BusinessObject
		,IBusinessEntity
		,INotifyPropertyChanging
		,INotifyPropertyChanged
		,IEntityServices
		,VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatchLine
		,VALNEVIK.Huxley.API.Entities.IReportBatchLine
		,VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatchLine>
		,VALNEVIK.Huxley.BusinessLayer.API.ILine<ReportBatch>
		,VALNEVIK.Huxley.BusinessLayer.API.ILine
		,VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.ILine>
	{
		private int _RecordID;
		private Byte[] _ChangeCtr;
		private int _BatchId;
		private string _ReportTypeName;
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// Backing field for the navigation; the setter writes it before touching either batch's
		/// collection.
		/// </summary>
		private ReportBatch _ReportBatch;


		[NonSerialized()]
		protected ILazyLoader _LazyLoader;

		[NonSerialized()]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized()]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Set only through Parent; nothing here links it to _ReportBatch or BatchId, so the two
		/// can point to different batches.
		/// </summary>
		private ReportBatch _parent;

		private void OnCreated()
		{
			this.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
		}

		public ReportBatchLine() : base() 
		{
			_ReportBatch = null;
			OnCreated();
		}

		/// <summary>
		/// Chains to the parameterless constructor, so the change handler is subscribed before the
		/// services are stored.
		/// </summary>
		public ReportBatchLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

	    /// <summary>
	    /// There are no comments for RecordID in the schema.
	    /// </summary>
		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				if(_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    /// <summary>
	    /// There are no comments for ChangeCtr in the schema.
	    /// </summary>
		[MappedAttribute]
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
				// Array references are compared, so identical bytes in a new array still count as
				// a change.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    /// <summary>
	    /// There are no comments for BatchId in the schema.
	    /// </summary>
		[MappedAttribute]
		[Column("BatchId")]
		public int BatchId
		{
			get
			{
				return _BatchId;
			}
			set
			{
				// Setting BatchId alone does not change the ReportBatch navigation; the navigation
				// setter, in turn, writes _BatchId without raising a BatchId event.
				if(_BatchId != value)
				{
					SendPropertyChanging();
					_BatchId = value;
					SendPropertyChanged("BatchId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    /// <summary>
	    /// There are no comments for ReportTypeName in the schema.
	    /// </summary>
		[MappedAttribute]
		[StringLength(255)]
		[Column("ReportTypeName")]
		public string ReportTypeName
		{
			get
			{
				return _ReportTypeName;
			}
			set
			{
				if(_ReportTypeName != value)
				{
					SendPropertyChanging();
					_ReportTypeName = value;
					SendPropertyChanged("ReportTypeName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    /// <summary>
	    /// There are no comments for ReportBatch in the schema.
	    /// </summary>
		[MappedAttribute]
		public ReportBatch ReportBatch
		{
			get
			{
				// Each read asks the lazy loader to load the navigation by name, then hands the
				// field to the load invoker.
				if(_LazyLoader != null)
				{
					_LazyLoader.Load(this, "ReportBatch");
				}

				if(_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_ReportBatch);
				}

				return _ReportBatch;
			}
			set
			{
				var originalItem = _ReportBatch;
				// ReferenceEquals decides whether anything changes, so reassigning the same batch
				// object does nothing.
				if(ReferenceEquals(originalItem, value) == false)
				{
					SendPropertyChanging();
					if(originalItem != null)
					{
						// Cleared before Remove so that, if the removal runs ReportBatch's detach
						// callback and it assigns null here, this setter sees no change and
						// returns instead of recursing.
						_ReportBatch = null;
						originalItem.ReportBatchLine.Remove(this);
					}
					// Likewise the field holds the new batch before Add, so an attach callback
					// assigning that same batch is a no-op. Reading ReportBatchLine on either
					// batch goes through its getter and may trigger lazy loading.
					_ReportBatch = value;
					if(value != null)
					{
						value.ReportBatchLine.Add(this);
						// Takes the batch's RealId, its record key: a batch with RecordID 42 gives
						// BatchId 42, a batch not yet keyed gives 0, and clearing the navigation
						// resets it to 0.
						_BatchId = ((IEntityServices)value).RealId;
					}
					else
					{
						_BatchId = default(int);
					}
					SendPropertyChanged("ReportBatch");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		int IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}

		[field:NonSerializedAttribute]
		public event PropertyChangingEventHandler PropertyChanging;

		[field:NonSerializedAttribute]
		public event PropertyChangedEventHandler PropertyChanged;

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

		/// <summary>
		/// Only missing services are filled, so constructor-supplied ones are kept and each factory
		/// runs only when needed.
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
		/// Writes the key directly, without change events or forced change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}

		/// <summary>
		/// Copy only calls CopyEntity; a line has no facet to rebuild.
		/// </summary>
		protected ReportBatchLine(ReportBatchLine source) : this()
		{
			Copy(source);
		}

		public override int Id
		{
			get
			{
				return RecordID;
			}
		}

		public VALNEVIK.Huxley.Services.API.Entities.ISAPIReportBatchLine Clone() { return new ReportBatchLine(this); }
		protected void Copy(ReportBatchLine reportBatchLine)
		{
			this.CopyEntity(reportBatchLine);
		}

		/// <summary>
		/// The cast holds because ReportBatchLine implements ILine.
		/// </summary>
		VALNEVIK.Huxley.BusinessLayer.API.ILine VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.ILine>.Clone() { return (VALNEVIK.Huxley.BusinessLayer.API.ILine)this.Clone(); }

		/// <summary>
		/// The interface setter casts to ReportBatch: null passes, and any other ILineCollection
		/// type throws InvalidCastException.
		/// </summary>
		VALNEVIK.Huxley.BusinessLayer.API.ILineCollection VALNEVIK.Huxley.BusinessLayer.API.ILine.Parent { get { return this.Parent; } set { this.Parent = (ReportBatch)value; } }
		public ReportBatch Parent { get { return _parent; } set { _parent = value; } }
	}
}
