/*
 * Maps a row of the BankFeedRecordSuggestionDismissal table, linking one bank feed transaction to
 * one business event and recording the UTC time of the dismissal. Each setter raises
 * PropertyChanging and PropertyChanged and forces change detection only when the value differs.
 * DismissedAtUtc also rejects dates outside the range SqlDateTime can hold. Navigation setters
 * keep the related entity's BankFeedRecordSuggestionDismissal collection and the foreign key field
 * in step, and getters run the lazy loader and load invoker first. Services come from the
 * two-argument constructor or SetServices and are dropped by ClearServices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Data.Sql;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable()]
	[Table("BankFeedRecordSuggestionDismissal")]
	public class BankFeedRecordSuggestionDismissal : VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices
	{
		#region Private Fields

		private int _RecordID;
		private byte[]	_ChangeCtr;
		private int _BankFeedTransactionId;
		private int _BusinessEventId;
		private DateTime _DismissedAtUtc;

		private BankFeedTransaction _BankFeedTransaction;
		private BusinessEvent _BusinessEvent;

		[NonSerialized]
		protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;
		#endregion

		/// <summary>
		/// No handler is attached here, so PropertyChanged reaches only outside subscribers.
		/// Foreign keys start at 0 and DismissedAtUtc at DateTime.MinValue.
		/// </summary>
		public BankFeedRecordSuggestionDismissal()
		{
			_BankFeedTransaction = null;
			_BusinessEvent = null;
		}

		/// <summary>
		/// Only the loader and invoker are set. _ForceDetectChanges stays null, so setters skip
		/// change detection until SetServices supplies it.
		/// </summary>
		public BankFeedRecordSuggestionDismissal(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#region Properties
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
				if (_RecordID != value)
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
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
				// Compares array references, so a new array with identical bytes still counts as a
				// change.
				if (_ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("BankFeedTransactionId")]
		public int BankFeedTransactionId
		{
			get
			{
				return this._BankFeedTransactionId;
			}
			set
			{
				// Writing the key does not touch _BankFeedTransaction, so key and navigation can
				// disagree until the navigation is reassigned.
				if (this._BankFeedTransactionId != value)
				{
					this.SendPropertyChanging();
					this._BankFeedTransactionId = value;
					this.SendPropertyChanged("BankFeedTransactionId");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("BusinessEventId")]
		public int BusinessEventId
		{
			get
			{
				return this._BusinessEventId;
			}
			set
			{
				if (this._BusinessEventId != value)
				{
					this.SendPropertyChanging();
					this._BusinessEventId = value;
					this.SendPropertyChanged("BusinessEventId");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("DismissedAtUtc",TypeName="datetime")]
		public DateTime DismissedAtUtc
		{
			get
			{
				return this._DismissedAtUtc;
			}
			set
			{
				// Check for SQL overflow - greater than last full day of 9999, less than start of 1753
				if (this._DismissedAtUtc != value)
				{
					// Bounds are SqlDateTime.MinValue (1 January 1753) and SqlDateTime.MaxValue
					// (end of 31 December 9999). For example, 1 January 1700 throws before
					// anything is stored or raised. The check runs only on a real change, so the
					// starting DateTime.MinValue is never rejected by itself.
					if (value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
					{
						throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.SpecifiedDateOverFlowsSqlSmallDateTime, @"Invalid Date", value);
					}

					this.SendPropertyChanging();
					this._DismissedAtUtc = value;
					this.SendPropertyChanged("DismissedAtUtc");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		public BankFeedTransaction BankFeedTransaction
		{
			get
			{
				// Load is requested on every read, naming this navigation. The invoker then gets
				// the field's current value, possibly null.
				if (_LazyLoader != null) _LazyLoader.Load(this, "BankFeedTransaction");
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_BankFeedTransaction);
				return _BankFeedTransaction;
			}
			set
			{
				var previous = _BankFeedTransaction;
				if (!object.ReferenceEquals(previous,value))
				{
					SendPropertyChanging();
					if (previous != null)
					{
						// Nulling the field before Remove means a callback that sets this property
						// to null finds previous and value both null and returns without
						// recursing.
						_BankFeedTransaction = null;
						previous.BankFeedRecordSuggestionDismissal.Remove(this);
					}

					// The new link is stored before Add runs, so a callback from Add assigning the
					// same transaction is a no-op.
					_BankFeedTransaction = value;
					if (value != null)
					{
						value.BankFeedRecordSuggestionDismissal.Add(this);
						// Copies the transaction's RealId. RecordID 57 gives key 57, and an
						// unsaved transaction gives 0. No BankFeedTransactionId event is raised
						// for this write.
						_BankFeedTransactionId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_BankFeedTransactionId = 0;
					}

					SendPropertyChanged("BankFeedTransaction");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		public BusinessEvent BusinessEvent
		{
			get
			{
				if (_LazyLoader != null) _LazyLoader.Load(this, "BusinessEvent");
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_BusinessEvent);
				return _BusinessEvent;
			}
			set
			{
				var previous = _BusinessEvent;
				if (!object.ReferenceEquals(previous,value))
				{
					SendPropertyChanging();
					if (previous != null)
					{
						_BusinessEvent = null;
						previous.BankFeedRecordSuggestionDismissal.Remove(this);
					}

					_BusinessEvent = value;
					if (value != null)
					{
						value.BankFeedRecordSuggestionDismissal.Add(this);
						// A business event with RecordID 12 sets the key to 12. Clearing the link
						// sets the key to 0.
						_BusinessEventId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_BusinessEventId = 0;
					}

					SendPropertyChanged("BusinessEvent");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion

		#region interface IEntityServices
		int VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
		{
			get { return _RecordID; }

		}

		#endregion

		#region INotifyPropertyChanged, INotifyPropertyChanging Members

		/// <summary>
		/// One shared argument object serves every PropertyChanging event, so handlers cannot tell
		/// which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		[field: NonSerialized()]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;


		protected virtual void SendPropertyChanging()
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion


		/// <summary>
		/// Only null services are filled, and each factory is called only then. Services passed to
		/// the constructor are kept.
		/// </summary>
		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(Func<global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader,Func<global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker,Func<global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
		{
			if (this._LazyLoader == null) this._LazyLoader = lazyLoader();
			if (this._LoadInvoker == null) this._LoadInvoker = loadInvoker();
			if (this._ForceDetectChanges == null) this._ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// Afterwards, getters return only the fields' current contents and setters force no
		/// detection.
		/// </summary>
		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
		{
			if (this._ForceDetectChanges != null) this._ForceDetectChanges.ForceDetectChanges();
		}
		/// <summary>
		/// Writes the field directly, so no events fire and no detection is forced.
		/// </summary>
		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
		{
			this._RecordID = 0;
		}
	}
}
