/*
 * Maps a row of the BankFeedJournalLine table, which ties one bank feed transaction to one journal
 * line and carries an integer matching type. A scalar setter does nothing when the value is
 * unchanged. Otherwise it raises PropertyChanging, stores the value, raises PropertyChanged and
 * then asks the injected change detector to detect changes. Navigation getters run the lazy loader
 * and load invoker before returning the field. Navigation setters keep the other side's
 * BankFeedJournalLine collection and the matching foreign key field in step. Services arrive
 * through the two-argument constructor or SetServices, and ClearServices drops them, after which
 * loading and change detection are skipped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Data.Sql;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable()]
	[Table("BankFeedJournalLine")]
	public class BankFeedJournalLine : Huxley.BusinessLayer.Core.BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices, ISAPIBankFeedJournalLine
	{
		#region Private Fields

		private int _RecordID;
		private byte[]	_ChangeCtr;
		private int _BankFeedTransactionId;
		private int _JournalLineId;
		private int _MatchingType;

		/// <summary>
		/// Backing fields for the navigation properties. The setters read these fields directly, so
		/// changing a link never triggers a lazy load.
		/// </summary>
		private BankFeedTransaction _BankFeedTransaction;
		private JournalLine _JournalLine;

		/// <summary>
		/// Injected services. Each stays null until supplied, and every use is guarded, so a null
		/// service just skips that step.
		/// </summary>
		[NonSerialized]
		protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;
		#endregion

		/// <summary>
		/// Routes this entity's own PropertyChanged notifications to OnPropertyChangedEvent, so
		/// every SendPropertyChanged call below also reaches that handler.
		/// </summary>
		private void OnCreated()
		{
			this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
		}

		/// <summary>
		/// Both constructors pass through here, so every constructed instance has the
		/// OnPropertyChangedEvent subscription. Foreign keys start at 0 and links at null.
		/// </summary>
		public BankFeedJournalLine()
		{
			_BankFeedTransaction = null;
			_JournalLine = null;
			this.OnCreated();
		}

		/// <summary>
		/// Only the lazy loader and load invoker are set here. _ForceDetectChanges stays null, so
		/// setters raise events but skip change detection until SetServices supplies it.
		/// </summary>
		public BankFeedJournalLine(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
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
				// Assigning the current value raises no events and forces no detection.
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
				// Compares array references, not contents, so a new array holding the same bytes
				// still counts as a change.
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
				// Setting the key directly leaves _BankFeedTransaction untouched, so the key and a
				// loaded navigation can disagree until the navigation is reassigned or reloaded.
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
		[Column("JournalLineId")]
		public int JournalLineId
		{
			get
			{
				return this._JournalLineId;
			}
			set
			{
				if (this._JournalLineId != value)
				{
					this.SendPropertyChanging();
					this._JournalLineId = value;
					this.SendPropertyChanged("JournalLineId");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("MatchingType")]
		public int MatchingType
		{
			get
			{
				return this._MatchingType;
			}
			set
			{
				if (this._MatchingType != value)
				{
					this.SendPropertyChanging();
					this._MatchingType = value;
					this.SendPropertyChanged("MatchingType");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		public BankFeedTransaction BankFeedTransaction
		{
			get
			{
				// Load is requested on every read, naming this property as the navigation. The
				// invoker then receives whatever the field holds, which may be null.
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
						// The field is nulled before removal from the old transaction's
						// collection. If that removal calls back into this setter with null,
						// previous and value are both null, so the call returns without recursing.
						_BankFeedTransaction = null;
						previous.BankFeedJournalLine.Remove(this);
					}

					// The field holds the new transaction before Add runs. A callback from Add
					// that assigns this same transaction therefore finds it already set and does
					// nothing.
					_BankFeedTransaction = value;
					if (value != null)
					{
						value.BankFeedJournalLine.Add(this);
						// Copies the related entity's RealId. For example, a transaction with
						// RecordID 57 sets the key to 57, and an unsaved one leaves it at 0. The
						// field is written directly, so no BankFeedTransactionId event is raised.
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
		public JournalLine JournalLine
		{
			get
			{
				if (_LazyLoader != null) _LazyLoader.Load(this, "JournalLine");
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_JournalLine);
				return _JournalLine;
			}
			set
			{
				var previous = _JournalLine;
				if (!object.ReferenceEquals(previous,value))
				{
					SendPropertyChanging();
					if (previous != null)
					{
						_JournalLine = null;
						previous.BankFeedJournalLine.Remove(this);
					}

					_JournalLine = value;
					if (value != null)
					{
						value.BankFeedJournalLine.Add(this);
						_JournalLineId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_JournalLineId = 0;
					}

					SendPropertyChanged("JournalLine");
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
		/// One shared argument object is reused for every PropertyChanging event, so handlers are
		/// not told which property is about to change.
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
		/// Fills only services that are still null and calls each factory only when it is needed.
		/// Services already set, for instance by the constructor, are kept.
		/// </summary>
		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(Func<global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader,Func<global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker,Func<global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
		{
			if (this._LazyLoader == null) this._LazyLoader = lazyLoader();
			if (this._LoadInvoker == null) this._LoadInvoker = loadInvoker();
			if (this._ForceDetectChanges == null) this._ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// After this call, navigation getters return only what the fields already hold, and
		/// setters no longer force change detection.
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
		/// Writes the field directly, so no change events fire and no detection is forced.
		/// </summary>
		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
		{
			this._RecordID = 0;
		}
		#region IHasId

		/// <summary>
		/// Gets the ID of the entity.
		/// </summary>
		public override int Id
		{
			get { return RecordID; }
		}

		#endregion

		#region Cloning

		/// <summary>
		/// Initializes a new instance of the <see cref="BankFeedJournalLine"/> class.
		/// This is a copying constructor used for cloning. 
		/// </summary>
		/// <param name="source">The BankFeedJournalLine we're cloning.</param>
		protected BankFeedJournalLine(BankFeedJournalLine source) : this()
		{
			// Related entities are cloned and attached through the interface setters. These run
			// the typed setters, so this copy is added to each clone's BankFeedJournalLine
			// collection and the clone's RealId goes into the key. Reading the source's
			// navigations may lazily load them first.
			CopyEntity(source);
			if (source != null && source.JournalLine != null) ((ISAPIBankFeedJournalLine)this).JournalLine = source.JournalLine.Clone();
			if (source != null && source.BankFeedTransaction != null) ((ISAPIBankFeedJournalLine)this).BankFeedTransaction = source.BankFeedTransaction.Clone();

		}

		public ISAPIBankFeedJournalLine Clone()
		{
			return new BankFeedJournalLine(this);
		}

		#endregion

		#region ISAPIBankFeedJournalLine Members
		/// <summary>
		/// The setter casts to JournalLine. Any other ISAPIJournalLine implementation throws
		/// InvalidCastException, while null clears the link.
		/// </summary>
		ISAPIJournalLine ISAPIBankFeedJournalLine.JournalLine 
		{
			get 
			{
				return this.JournalLine;
			}

			set 
			{
				this.JournalLine = (JournalLine)value;
			}
		}

		ISAPIBankFeedTransaction ISAPIBankFeedJournalLine.BankFeedTransaction 
		{
			get 
			{
				return this.BankFeedTransaction;
			}

			set 
			{
				this.BankFeedTransaction = (BankFeedTransaction)value;
			}
		}

		#endregion
	}
}
