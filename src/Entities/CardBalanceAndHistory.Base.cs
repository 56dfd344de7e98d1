///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 2.6
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
///////////////////////////////////////////////////////////////
using System;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>Entity class which represents the entity 'CardBalanceAndHistory'.<br/><br/></summary>
	[Serializable]
	[Table("CardBalanceAndHistory")]
	public partial class CardBalanceAndHistory : BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPICardBalanceAndHistory
	{
		#region Statics
		/// <summary>
		/// Shared by every instance and every setter. It carries an empty name, so a
		/// PropertyChanging subscriber learns that something on the entity is about to change but
		/// not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#endregion

		#region Events

		/// <summary>Will be raised when a property value is about to be changed.</summary>
		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>Will be raised when a property value changed. This subset contains value objects, as well as the PK and FK fields of the entity. The FK subset is required because
		/// FK fields can be updated without the relation object being updated (e.g. you can set EmployeeId, without updating the related Employee object.</summary>
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary> Sends a PropertyChangingEvent, if the event has subscribers.</summary>
		protected virtual void SendPropertyChanging()
		{
			if(PropertyChanging!=null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary> Sends a PropertyChangedEvent, if the event has subscribers.</summary>
		/// <param name="propertyName">Name of the property which changed.</param>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if(PropertyChanged!=null)
			{
				// A new args object carries each property name. Instances built through a
				// constructor have the inherited handler attached by OnCreated, so this call
				// reaches at least that subscriber.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		/// <summary>
		/// Backing fields for the mapped columns. Setters write them only after the equality and
		/// range checks below, while ResetEntityId and the Card setter write _RecordID and _CardId
		/// directly without raising any event.
		/// </summary>
		private int	_RecordID;
		private byte[]	_ChangeCtr;
		private int	_CardId;
		private decimal	_CurrentBalance;
		private decimal	_CurrentBalanceForeign;
		private decimal	_HistoryHighestTransactionAmount;
		private decimal	_HistoryHighestTransactionAmountForeign;
		private decimal	_HistoryHighestBalance;
		private decimal	_HistoryHighestBalanceForeign;
		private int	_HistoryTotalNumberPaid;
		private DateTime?	_HistoryLastTransaction;
		private DateTime?	_HistoryLastPayment;
		private int	_HistoryTotalDaysToPay;
		private Card _Card;
		/// <summary>
		/// The three services are not serialized. A deserialized copy has them null until
		/// IEntityServices.SetServices supplies them, and until then lazy loading and forced change
		/// detection are skipped.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>Initializes a new instance of the <see cref="CardBalanceAndHistory"/> class.</summary>
		public CardBalanceAndHistory()
		{
			this._Card = null;

			OnCreated();
		}

		/// <summary>Initializes a new instance of the <see cref="CardBalanceAndHistory"/> class with lazy loading.</summary>
		public CardBalanceAndHistory( ILazyLoader lazyLoader, ILoadInvoker loadInvoker ) :
			this()
		{
			// Services passed here survive SetServices, which only fills slots that are still
			// null. _ForceDetectChanges is not set here and can only come from SetServices.
			_LazyLoader	= lazyLoader;
			_LoadInvoker = loadInvoker;
		}

        /// <summary> Hooks the property changed event up to the base class handler.</summary>
        private void OnCreated()
        {
            // Attaches the inherited OnPropertyChangedEvent handler, so every SendPropertyChanged
            // also reaches it. The lazy-loading constructor chains to this(), so both constructors
            // attach it.
            PropertyChanged += OnPropertyChangedEvent;
        }

		/// <summary> Gets / sets primary key field 'RecordID'.</summary>
		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				// Assigning the current value does nothing: no events and no change detection.
				// Otherwise every setter follows the same order: Changing event, field write,
				// Changed event with the name, then ForceDetectChanges, which is a no-op while no
				// service is attached.
				if(_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID	= value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets RowVersion field 'changectr'.</summary>
		[MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// Arrays are compared by reference, so assigning a new array with the same bytes
				// still counts as a change and raises both events.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr	= value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'CardId'.</summary>
		[MappedAttribute]
		[Column("CardId")]
		public int CardId
		{
			get { return _CardId; }
			set
			{
				// Setting the id directly changes only the key value; the Card reference and the
				// card's collection are left as they are.
				if(_CardId != value)
				{
					SendPropertyChanging();
					_CardId	= value;
					SendPropertyChanged("CardId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'CurrentBalance'.</summary>
		[MappedAttribute]
		[Column("CurrentBalance")]
		public decimal CurrentBalance
		{
			get { return _CurrentBalance; }
			set
			{
				if(_CurrentBalance != value)
				{
				    // The conversion is only a range check: its result is discarded, and the field
				    // keeps the decimal as given. Precision 19 with scale 6 leaves 13 integer
				    // digits, so 12345678901234 (14 digits) throws, while 1234567890123.5 passes.
				    try
				    {
				        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				    }
				    catch (Exception ex)
				    {
				        // Rethrown as HuxleyDataException with the original as inner exception.
				        // This happens before SendPropertyChanging, so the field keeps its old
				        // value and no event fires.
				        throw new HuxleyDataException(ExceptionCodes.InvalidSqlDecimalValue, ex);
				    }
					SendPropertyChanging();
					_CurrentBalance	= value;
					SendPropertyChanged("CurrentBalance");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'CurrentBalanceForeign'.</summary>
		[MappedAttribute]
		[Column("CurrentBalanceForeign")]
		public decimal CurrentBalanceForeign
		{
			get { return _CurrentBalanceForeign; }
			set
			{
				if(_CurrentBalanceForeign != value)
				{
				    try
				    {
				        // Same 19,6 range check as CurrentBalance, with the same failure
				        // behaviour.
				        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				    }
				    catch (Exception ex)
				    {
				        throw new HuxleyDataException(ExceptionCodes.InvalidSqlDecimalValue, ex);
				    }
					SendPropertyChanging();
					_CurrentBalanceForeign	= value;
					SendPropertyChanged("CurrentBalanceForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'HistoryHighestTransactionAmount'.</summary>
		[MappedAttribute]
		[Column("HistoryHighestTransactionAmount")]
		public decimal HistoryHighestTransactionAmount
		{
			get { return _HistoryHighestTransactionAmount; }
			set
			{
				if(_HistoryHighestTransactionAmount != value)
				{
				    try
				    {
				        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				    }
				    catch (Exception ex)
				    {
				        throw new HuxleyDataException(ExceptionCodes.InvalidSqlDecimalValue, ex);
				    }
					SendPropertyChanging();
					_HistoryHighestTransactionAmount	= value;
					SendPropertyChanged("HistoryHighestTransactionAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'HistoryHighestTransactionAmountForeign'.</summary>
		[MappedAttribute]
		[Column("HistoryHighestTransactionAmountForeign")]
		public decimal HistoryHighestTransactionAmountForeign
		{
			get { return _HistoryHighestTransactionAmountForeign; }
			set
			{
				if(_HistoryHighestTransactionAmountForeign != value)
				{
				    try
				    {
				        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				    }
				    catch (Exception ex)
				    {
				        throw new HuxleyDataException(ExceptionCodes.InvalidSqlDecimalValue, ex);
				    }
					SendPropertyChanging();
					_HistoryHighestTransactionAmountForeign	= value;
					SendPropertyChanged("HistoryHighestTransactionAmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'HistoryHighestBalance'.</summary>
		[MappedAttribute]
		[Column("HistoryHighestBalance")]
		public decimal HistoryHighestBalance
		{
			get { return _HistoryHighestBalance; }
			set
			{
				if(_HistoryHighestBalance != value)
				{
				    try
				    {
				        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				    }
				    catch (Exception ex)
				    {
				        throw new HuxleyDataException(ExceptionCodes.InvalidSqlDecimalValue, ex);
				    }
					SendPropertyChanging();
					_HistoryHighestBalance	= value;
					SendPropertyChanged("HistoryHighestBalance");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'HistoryHighestBalanceForeign'.</summary>
		[MappedAttribute]
		[Column("HistoryHighestBalanceForeign")]
		public decimal HistoryHighestBalanceForeign
		{
			get { return _HistoryHighestBalanceForeign; }
			set
			{
				if(_HistoryHighestBalanceForeign != value)
				{
				    try
				    {
				        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				    }
				    catch (Exception ex)
				    {
				        throw new HuxleyDataException(ExceptionCodes.InvalidSqlDecimalValue, ex);
				    }
					SendPropertyChanging();
					_HistoryHighestBalanceForeign	= value;
					SendPropertyChanged("HistoryHighestBalanceForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'HistoryTotalNumberPaid'.</summary>
		[MappedAttribute]
		[Column("HistoryTotalNumberPaid")]
		public int HistoryTotalNumberPaid
		{
			get { return _HistoryTotalNumberPaid; }
			set
			{
				// Counts have no range check; any int is accepted.
				if(_HistoryTotalNumberPaid != value)
				{
					SendPropertyChanging();
					_HistoryTotalNumberPaid	= value;
					SendPropertyChanged("HistoryTotalNumberPaid");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'HistoryLastTransaction'.</summary>
		[MappedAttribute]
		[Column("HistoryLastTransaction", TypeName = "datetime")]
		public DateTime? HistoryLastTransaction
		{
			get { return _HistoryLastTransaction; }
			set
			{
				if(_HistoryLastTransaction != value)
				{
				    // Null is accepted and clears the value. A non-null value outside the
				    // SqlDateTime range, such as default(DateTime), is rejected before any event
				    // fires, matching the datetime column type.
				    if (value.HasValue && 
                          ( (value.Value < (DateTime)SqlDateTime.MinValue ) || 
                            (value.Value > (DateTime)SqlDateTime.MaxValue ) ))
				    {
				        // The rejected value is passed along with the exception.
				        throw new HuxleyDataException(ExceptionCodes.InvalidSqlDecimalValue, "Invalid Date", value);
				    }
					SendPropertyChanging();
					_HistoryLastTransaction	= value;
					SendPropertyChanged("HistoryLastTransaction");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'HistoryLastPayment'.</summary>
		[MappedAttribute]
		[Column("HistoryLastPayment", TypeName = "datetime")]
		public DateTime? HistoryLastPayment
		{
			get { return _HistoryLastPayment; }
			set
			{
				if(_HistoryLastPayment != value)
				{
				    // Same SqlDateTime range rule as HistoryLastTransaction.
				    if (value.HasValue && 
                          ( (value.Value < (DateTime)SqlDateTime.MinValue ) || 
                            (value.Value > (DateTime)SqlDateTime.MaxValue ) ))
				    {
				        throw new HuxleyDataException(ExceptionCodes.InvalidSqlDecimalValue, "Invalid Date", value);
				    }
					SendPropertyChanging();
					_HistoryLastPayment	= value;
					SendPropertyChanged("HistoryLastPayment");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'HistoryTotalDaysToPay'.</summary>
		[MappedAttribute]
		[Column("HistoryTotalDaysToPay")]
		public int HistoryTotalDaysToPay
		{
			get { return _HistoryTotalDaysToPay; }
			set
			{
				if(_HistoryTotalDaysToPay != value)
				{
					SendPropertyChanging();
					_HistoryTotalDaysToPay	= value;
					SendPropertyChanged("HistoryTotalDaysToPay");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary><para>Gets or sets the Card object of which this entity is a child of via the relation 'FK_CardBalanceAndHistory_Card'.</para>
		/// <para/>
		/// </summary>
		[MappedAttribute]
		public Card Card
		{
			get
			{
				// Each read asks the lazy loader to load the Card navigation, then hands the
				// current reference to the load invoker. Both are skipped when the service is
				// null, so without services this returns whatever _Card already holds.
				_LazyLoader?.Load(this, "Card");
				_LoadInvoker?.Invoke(_Card);
				return _Card;
			}
			set
			{
			    // Compared by reference, so assigning a different Card object with the same id
			    // still unlinks and relinks.
			    var entity = _Card;
				if(ReferenceEquals(entity, value)==false)
				{
					SendPropertyChanging();
					if(entity != null)
					{
						// The field is cleared before the old card's collection drops this entity,
						// so during that call this entity's field already holds no card.
						this._Card = null;
						entity.CardBalanceAndHistory.Remove(this);
					}
					_Card = value;
					if(value != null)
					{
						// The new card's collection gains this entity, keeping both sides of the
						// relation in step. CardId is then written straight to the field from the
						// card's RealId, so only the Card event fires, not a CardId one; a RealId
						// of 0 leaves CardId 0.
						value.CardBalanceAndHistory.Add(this);
						_CardId	= ((IEntityServices)value).RealId;
					}
                    else
                    {
                        // Null unlinks the card and resets CardId to 0.
                        _CardId = default(int);
                    }
					SendPropertyChanged("Card");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    /// <summary>
	    /// Returns the key straight from the field.
	    /// </summary>
	    int IEntityServices.RealId
	    {
            get { return _RecordID; }
	    }

	    /// <summary>
	    /// Each factory is called only for a slot that is still null, so services from the
	    /// lazy-loading constructor or an earlier call are kept. To replace them, call
	    /// ClearServices first.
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

	    /// <summary>
	    /// Afterwards lazy loading, load invocation and forced change detection all do nothing
	    /// until SetServices runs again.
	    /// </summary>
	    void IEntityServices.ClearServices()
	    {
	        _LazyLoader = null;
	        _LoadInvoker = null;
	        _ForceDetectChanges = null;
	    }

	    /// <summary>
	    /// Called by every setter after a real change; does nothing when no service is attached.
	    /// </summary>
	    void IEntityServices.ForceDetectChanges()
	    {
	        if (_ForceDetectChanges != null)
	        {
	            _ForceDetectChanges.ForceDetectChanges();
	        }
	    }

	    /// <summary>
	    /// Zeroes the key directly, raising no events and skipping change detection; the Card link
	    /// and CardId stay as they are.
	    /// </summary>
	    void IEntityServices.ResetEntityId()
	    {
	        _RecordID = 0;
	    }

		#region Included Code

		#endregion
	}
}
