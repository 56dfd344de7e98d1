/*
 * Maps a row of the BankFeedRule table. A row holds a name, an integer rule type, a memo, an
 * optional card and category, an active flag, a priority, an apply-to-all-accounts flag and an
 * optional taxable payments reporting flag. Each setter raises PropertyChanging and
 * PropertyChanged and forces change detection only when the value differs. The Card and Category
 * navigations are private and one-directional: their setters copy the related entity's RealId, or
 * null, into the nullable key and touch no collection on the other side. Services come from the
 * two-argument constructor or SetServices and are dropped by ClearServices.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Data.Sql;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable()]
	[Table("BankFeedRule")]
	public class BankFeedRule : VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices
	{
		#region Private Fields

		private int _RecordID;
		private byte[]	_ChangeCtr;
		private string _Name;
		private int _RuleType;
		private string _Memo;
		private int? _CardId;
		private int? _CategoryId;
		private bool _IsActive;
		private int _Priority;
		private bool _ApplyToAllAccounts;
		private bool? _TaxablePaymentsReporting;
		/// <summary>
		/// The navigation fields are excluded from serialization, so a deserialized rule keeps
		/// CardId and CategoryId but has no Card or Category object.
		/// </summary>
		[NonSerialized]
		private Card _Card;
		[NonSerialized]
		private Category _Category;

		[NonSerialized]
		protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;
		#endregion

		/// <summary>
		/// No handler is attached, so PropertyChanged reaches only outside subscribers. Both links
		/// start null, and CardId and CategoryId start null too.
		/// </summary>
		public BankFeedRule()
		{
			_Card = null;
			_Category = null;
		}

		/// <summary>
		/// Only the loader and invoker are set. _ForceDetectChanges stays null, so setters skip
		/// change detection until SetServices supplies it.
		/// </summary>
		public BankFeedRule(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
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

		/// <summary>
		/// StringLength 255 is an annotation only. The setter itself stores a string of any length,
		/// or null.
		/// </summary>
		[MappedAttribute()]
		[StringLength(255)]
		[Column("Name")]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if (_Name != value)
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("RuleType")]
		public int RuleType
		{
			get
			{
				return this._RuleType;
			}
			set
			{
				// Any int is accepted, and no range is checked here.
				if (this._RuleType != value)
				{
					this.SendPropertyChanging();
					this._RuleType = value;
					this.SendPropertyChanged("RuleType");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[StringLength(255)]
		[Column("Memo")]
		public string Memo
		{
			get
			{
				return this._Memo;
			}
			set
			{
				if (_Memo != value)
				{
					this.SendPropertyChanging();
					this._Memo = value;
					this.SendPropertyChanged("Memo");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("CardId")]
		public int? CardId
		{
			get
			{
				return this._CardId;
			}
			set
			{
				// The comparison is lifted on int?, so changing null to 0, or 0 to null, counts as
				// a change and raises events.
				if (this._CardId != value)
				{
					this.SendPropertyChanging();
					this._CardId = value;
					this.SendPropertyChanged("CardId");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("CategoryId")]
		public int? CategoryId
		{
			get
			{
				return this._CategoryId;
			}
			set
			{
				// Writing the key leaves _Category alone, so the key and a loaded Category can
				// disagree until the navigation is reassigned.
				if (this._CategoryId != value)
				{
					this.SendPropertyChanging();
					this._CategoryId = value;
					this.SendPropertyChanged("CategoryId");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("IsActive")]
		public bool IsActive
		{
			get
			{
				return this._IsActive;
			}
			set
			{
				if (this._IsActive != value)
				{
					this.SendPropertyChanging();
					this._IsActive = value;
					this.SendPropertyChanged("IsActive");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("Priority")]
		public int Priority
		{
			get
			{
				return this._Priority;
			}
			set
			{
				if (this._Priority != value)
				{
					this.SendPropertyChanging();
					this._Priority = value;
					this.SendPropertyChanged("Priority");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("ApplyToAllAccounts")]
		public bool ApplyToAllAccounts
		{
			get
			{
				return this._ApplyToAllAccounts;
			}
			set
			{
				if (this._ApplyToAllAccounts != value)
				{
					this.SendPropertyChanging();
					this._ApplyToAllAccounts = value;
					this.SendPropertyChanged("ApplyToAllAccounts");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[Column("TaxablePaymentsReporting")]
		public bool? TaxablePaymentsReporting
		{
			get
			{
				return this._TaxablePaymentsReporting;
			}
			set
			{
				// The comparison is lifted on bool?, so null, false and true are three distinct
				// states. Moving from null to false raises events.
				if (_TaxablePaymentsReporting != value)
				{
					this.SendPropertyChanging();
					this._TaxablePaymentsReporting = value;
					this.SendPropertyChanged("TaxablePaymentsReporting");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		private Card Card
		{
			get
			{
				// Load is requested on every read, naming this navigation. The invoker then gets
				// the field's current value, possibly null.
				if (_LazyLoader != null) _LazyLoader.Load(this, "Card");
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_Card);
				return _Card;
			}
			set
			{
				if (!object.ReferenceEquals(this._Card, value))
				{
					this.SendPropertyChanging();
					this._Card = value;
					// PropertyChanged for Card is raised before _CardId is updated, so a handler
					// reading CardId at that moment still sees the old key. No CardId event is
					// raised at all.
					SendPropertyChanged("Card");
					if (value != null)
					{
						// A card with RecordID 8 sets CardId to 8. An unsaved card gives 0 rather
						// than null.
						_CardId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						// Clearing the link makes CardId null, not 0.
						_CardId = null;
					}

					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		private Category Category
		{
			get
			{
				if (_LazyLoader != null) _LazyLoader.Load(this, "Category");
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_Category);
				return _Category;
			}
			set
			{
				if (!object.ReferenceEquals(this._Category, value))
				{
					this.SendPropertyChanging();
					this._Category = value;
					// As with Card, handlers see the old CategoryId here, and CategoryId itself
					// raises no event.
					SendPropertyChanged("Category");
					if (value != null)
					{
						// A category with RecordID 3 sets CategoryId to 3, and clearing the link
						// sets it to null.
						_CategoryId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_CategoryId = null;
					}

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
		/// Only null services are filled, and each factory is called only then. Services given to
		/// the constructor are kept.
		/// </summary>
		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(Func<global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader,Func<global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker,Func<global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
		{
			if (this._LazyLoader == null) this._LazyLoader = lazyLoader();
			if (this._LoadInvoker == null) this._LoadInvoker = loadInvoker();
			if (this._ForceDetectChanges == null) this._ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// Afterwards, Card and Category return only what the fields hold, and setters force no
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
