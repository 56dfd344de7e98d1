/*
 * Marks an inventory adjustment event template subtype by stamping its type id; everything else
 * comes from BusinessEventTemplate.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class InventoryAdjustmentEventTemplate : BusinessEventTemplate
	{
		[NonSerialized]
		public static int InventoryAdjustmentEventTemplate_TypeId = 11;
		public InventoryAdjustmentEventTemplate()
		{
			this._Type = InventoryAdjustmentEventTemplate_TypeId;
		}

		public InventoryAdjustmentEventTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			// Stores the lazy-loading services after this() has already set the type id.
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}
	}
}
