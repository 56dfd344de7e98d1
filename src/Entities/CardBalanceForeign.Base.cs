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
	/// <summary>Entity class which represents the entity 'CardBalanceForeign'.<br/><br/></summary>
	[Serializable]
	[Table("CardBalanceForeign")]
	public partial class CardBalanceForeign : BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPICardBalanceForeign
	{
		#region Statics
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
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		private int	_RecordID;
		private byte[]	_ChangeCtr;
		private int	_CardId;
		private int	_ForeignCurrencyId;
		private decimal	_CurrentBalanceLocal;
		private decimal	_CurrentBalanceForeign;
		private decimal	_ConversionOpeningBalanceForeign;
		private Card _Card;
		[NonSerialized]
		private Currency _Currency;
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>Initializes a new instance of the <see cref="CardBalanceForeign"/> class.</summary>
		public CardBalanceForeign()
		{
			// Both references start empty; they are filled either by assignment or by lazy
			// loading.
			this._Card = null;
			this._Currency = null;

			OnCreated();
		}

		/// <summary>Initializes a new instance of the <see cref="CardBalanceForeign"/> class with lazy loading.</summary>
		public CardBalanceForeign( ILazyLoader lazyLoader, ILoadInvoker loadInvoker ) :
			this()
		{
			_LazyLoader	= lazyLoader;
			_LoadInvoker = loadInvoker;
		}

        /// <summary> Hooks the property changed event up to the base class handler.</summary>
        private void OnCreated()
        {
            // Subscribing here means the base class hears about every property change raised by
            // this entity.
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
				if(_CardId != value)
				{
					SendPropertyChanging();
					_CardId	= value;
					SendPropertyChanged("CardId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'ForeignCurrencyId'.</summary>
		[MappedAttribute]
		[Column("ForeignCurrencyId")]
		public int ForeignCurrencyId
		{
			get { return _ForeignCurrencyId; }
			set
			{
				if(_ForeignCurrencyId != value)
				{
					SendPropertyChanging();
					_ForeignCurrencyId	= value;
					SendPropertyChanged("ForeignCurrencyId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary> Gets / sets field 'CurrentBalanceLocal'.</summary>
		[MappedAttribute]
		[Column("CurrentBalanceLocal")]
		public decimal CurrentBalanceLocal
		{
			get { return _CurrentBalanceLocal; }
			set
			{
				if(_CurrentBalanceLocal != value)
				{
				    try
				    {
				        // Local and foreign amounts here are checked against decimal(19,3), not
				        // the (19,6) used on the balance-history entity; the value is still stored
				        // unrounded.
				        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception ex)
				    {
				        throw new HuxleyDataException(ExceptionCodes.InvalidSqlDecimalValue, ex);
				    }
					SendPropertyChanging();
					_CurrentBalanceLocal	= value;
					SendPropertyChanged("CurrentBalanceLocal");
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
				        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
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
		/// <summary> Gets / sets field 'ConversionOpeningBalanceForeign'.</summary>
		[MappedAttribute]
		[Column("ConversionOpeningBalanceForeign")]
		public decimal ConversionOpeningBalanceForeign
		{
			get { return _ConversionOpeningBalanceForeign; }
			set
			{
				if(_ConversionOpeningBalanceForeign != value)
				{
				    try
				    {
				        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception ex)
				    {
				        throw new HuxleyDataException(ExceptionCodes.InvalidSqlDecimalValue, ex);
				    }
					SendPropertyChanging();
					_ConversionOpeningBalanceForeign	= value;
					SendPropertyChanged("ConversionOpeningBalanceForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary><para>Gets or sets the Card object of which this entity is a child of via the relation 'FK_CardBalanceForeign_Card'.</para>
		/// <para/>
		/// </summary>
		[MappedAttribute]
		public Card Card
		{
			get
			{
				_LazyLoader?.Load(this, "Card");
				_LoadInvoker?.Invoke(_Card);
				return _Card;
			}
			set
			{
			    var entity = _Card;
				// Reference comparison: reassigning the same card does nothing.
				if(ReferenceEquals(entity, value)==false)
				{
					SendPropertyChanging();
					if(entity != null)
					{
						// The reference is cleared before removing from the old card's collection,
						// so the old link is gone before the collection changes.
						this._Card = null;
						entity.CardBalanceForeign.Remove(this);
					}
					_Card = value;
					if(value != null)
					{
						value.CardBalanceForeign.Add(this);
						// The key is taken from the card; a card that is not yet saved may give 0.
						_CardId	= ((IEntityServices)value).RealId;
					}
                    else
                    {
                        _CardId = default(int);
                    }
					SendPropertyChanged("Card");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary><para>Gets or sets the Currency object of which this entity is a child of via the relation 'FK_CardBalanceForeign_ForeignCurrency'.</para>
		/// <para/>
		/// </summary>
		[MappedAttribute]
		private Currency Currency
		{
			get
			{
				_LazyLoader?.Load(this, "Currency");
				_LoadInvoker?.Invoke(_Currency);
				return _Currency;
			}
			set
			{
				// Unlike Card, no back collection is kept in step for the currency.
				if(ReferenceEquals(_Currency, value)==false)
				{
					SendPropertyChanging();
					_Currency = value;
					// Unlike the Card setter, the changed event here fires before the currency key
					// is updated, so listeners still see the old ForeignCurrencyId.
					SendPropertyChanged("Currency");
					if(value != null)
					{
						_ForeignCurrencyId	= ((IEntityServices)value).RealId;
					}
                    else
                    {
                        // Clearing the currency resets its key to 0.
                        _ForeignCurrencyId = default(int);
                    }
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    int IEntityServices.RealId
	    {
            get { return _RecordID; }
	    }

	    /// <summary>
	    /// A service is only filled where it is still null, so one passed to the constructor is
	    /// kept.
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

	    void IEntityServices.ForceDetectChanges()
	    {
	        if (_ForceDetectChanges != null)
	        {
	            _ForceDetectChanges.ForceDetectChanges();
	        }
	    }

	    void IEntityServices.ResetEntityId()
	    {
	        // Writes the field directly, so no change events are raised.
	        _RecordID = 0;
	    }

		#region Included Code

		#endregion
	}
}
