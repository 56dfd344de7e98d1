/*
 * Declares an inventory event subtype with no members of its own; constructing it only writes 2
 * into the inherited _Type discriminator.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Services.API.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class InventoryAdjustQuantityEvent : NonFinancialInventoryEvent
	{
		[NonSerialized]
		public static int InventoryAdjustQuantityEvent_TypeId = 2;
		public InventoryAdjustQuantityEvent()
		{
			_Type = 2;
		}
		/// <summary>
		/// Chains to the parameterless constructor first, so the discriminator is set before the
		/// two lazy-loading hooks are stored.
		/// </summary>
		public InventoryAdjustQuantityEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
	}
}
