/*
 * Represents one line of an inventory move. It stamps its type id, starts with a zero unit count,
 * reverses by flipping the sign, and maps the base's nullable fields onto explicit
 * IInventoryBasedEventLine members.
 */
using System;
using VALNEVIK.Huxley.API;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Common;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class InventoryMoveEventLine : NonFinancialInventoryEventLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryMoveEventLine, IInventoryMoveEventLine, IInventoryBasedEventLine
	{
		[NonSerialized]
		public static int InventoryMoveEventLine_TypeId = 3;
		private void OnCreated()
		{
			decimal initialUnitCount = default(decimal);
			// New lines start at 0 rather than null, so the non-nullable interface UnitCount can
			// be read right away.
			UnitCount = initialUnitCount;
		}

		public InventoryMoveEventLine()
		{
			this._Type = InventoryMoveEventLine_TypeId;
			this.OnCreated();
		}

		public InventoryMoveEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		protected InventoryMoveEventLine(InventoryMoveEventLine source)
			: this()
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

		public VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryMoveEventLine Clone()
		{
			return new InventoryMoveEventLine(this);
		}

		protected void Copy(InventoryMoveEventLine other)
		{
			CopyEntity(other);
		}

		/// <summary>
		/// Flips the sign of UnitCount through the INonFinancialInventoryEventLine members, so 5
		/// becomes -5 and a second call restores 5.
		/// </summary>
		public override void Reverse()
		{
			((INonFinancialInventoryEventLine)this).UnitCount = ((INonFinancialInventoryEventLine)this).UnitCount * decimal.MinusOne;
		}

		int? IInventoryBasedEventLine.LocationId
		{
			get
			{
				return LocationId;
			}
			set
			{
				// Requires a value: assigning null throws at value.Value before LocationId is
				// touched.
				LocationId = value.Value;
			}
		}

		int? IInventoryBasedEventLine.ItemId
		{
			get
			{
				return ItemId;
			}
			set
			{
				// Same rule as LocationId: a null assignment throws before ItemId changes.
				ItemId = value.Value;
			}
		}

		decimal IInventoryBasedEventLine.UnitCount
		{
			get
			{
				if (UnitCount.HasValue)
				{
					return UnitCount.Value;
				}
				// Reading a null count through this interface throws a data exception instead of
				// returning 0.
				throw new HuxleyDataException(ExceptionCodes.NullBOFieldError, "IInventoryBasedEventLine UnitCount should not be null");
			}
			set
			{
				UnitCount = value;
			}
		}
	}
}
