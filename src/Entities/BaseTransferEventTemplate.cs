/*
 * Maps a transfer-event template's stored amounts and optional card to database columns, raising
 * change notifications on every real change. The amount setters reject values that do not fit a
 * precision-19, scale-6 decimal. The card navigation and its CardId column are kept in step. The
 * interface Amount is a wrapper built lazily around GetAmount and rebuilt after deserialization.
 * Static helpers total finance lines in local or foreign currency.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.Validation;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class BaseTransferEventTemplate : BusinessEventTemplate, ISAPIBaseTransferEventTemplate, IBaseTransferEventTemplate, ITransferEvent
	{
		/// <summary>
		/// The parameterless constructor sets _Type to 3, the first id listed here.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> BaseTransferEventTemplate_TypeIds = new List<int> { 3, 4, 5, 6, 7, 8, 9 };

		private decimal? _Amount;
		[Mapped]
		[Column("Amount")]
		public decimal? Amount
		{
			get => _Amount;
			set
			{
				// Assigning an equal value raises no notifications and marks nothing changed.
				if (_Amount != value)
				{
					if (value != null)
					{
						try
						{
							// Used only as a check: a value with more than 13 digits before the
							// decimal point fails, and the converted result is discarded, so the
							// stored value keeps its own scale.
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception exception)
						{
							// More friendly message
							throw new HuxleyDataException(ExceptionCodes.ProtectedProperty, exception);
						}
					}
					SendPropertyChanging();
					_Amount = value;
					SendPropertyChanged(nameof(Amount));
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		private decimal? _AmountForeign;
		[Mapped]
		[Column("AmountForeign")]
		public decimal? AmountForeign
		{
			get => _AmountForeign;
			set
			{
				if (_AmountForeign != value)
				{
					if (value != null)
					{
						try
						{
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception exception)
						{
							// More friendly message
							throw new HuxleyDataException(ExceptionCodes.ProtectedProperty, exception);
						}
					}
					SendPropertyChanging();
					_AmountForeign = value;
					SendPropertyChanged(nameof(AmountForeign));
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		private int? _CardId;
		[Mapped]
		[Column("CardId")]
		public int? CardId
		{
			get => _CardId;
			set
			{
				if (_CardId != value)
				{
					SendPropertyChanging();
					_CardId = value;
					SendPropertyChanged(nameof(CardId));
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[NonSerialized]
		private Card _Card;
		[Mapped]
		private Card Card
		{
			get
			{
				// The lazy loader may fill _Card from the store before it is returned, and the
				// load invoker is then given the loaded card.
				_LazyLoader?.Load(this, nameof(Card));
				_LoadInvoker?.Invoke(_Card);
				return _Card;
			}
			set
			{
				if (_Card != value)
				{
					SendPropertyChanging();
					_Card = value;
					SendPropertyChanged(nameof(Card));
					if (value != null)
					{
						// Writes the backing field directly, so CardId follows the card's RealId
						// without raising its own change notifications.
						_CardId = ((IEntityServices) value).RealId;
					}
					else
					{
						_CardId = null;
					}
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		IAmount IBaseTransferEventTemplate.Amount
		{
			get
			{
				// Built on first use because _amount is not serialized.
				if (_amount == null)
				{
					InitializeAmount();
				}
				return _amount;
			}
		}

		private void InitializeAmount()
		{
			// The wrapper is handed the GetAmount method, so overrides of GetAmount shape the
			// value it is built on.
			_amount = new Amount(GetAmount);
		}

		[OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
		{
			// Restores the non-serialized wrapper after deserialization.
			InitializeAmount();
		}

		[NonSerialized]
		private IAmount _amount;

		IAmount ITransferEvent.Amount => ((IBaseTransferEventTemplate) this).Amount;

		protected virtual decimal GetAmount()
		{
			// Reads the stored local-currency amount; a missing amount counts as zero.
			return _Amount.GetValueOrDefault();
		}

		protected virtual decimal GetAmountForeign()
		{
			return _amount.Value;
		}

		protected static decimal GetExclusiveAmountTotal(IEnumerable<IFinanceLine> financeLines)
		{
			// An empty sequence sums to 0.
			return financeLines.Sum(l => l.Amount.ValueInLocalCurrency);
		}

		protected static decimal GetExclusiveAmountForeignTotal(IEnumerable<IFinanceLine> financeLines)
		{
			return financeLines.Sum(l => l.Amount.Value);
		}

		public BaseTransferEventTemplate()
		{
			_Card = default(Card);
			_Type = 3;
		}

		public BaseTransferEventTemplate
			(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
	}
}
