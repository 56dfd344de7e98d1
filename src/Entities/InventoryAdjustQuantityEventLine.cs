/*
 * Declares an inventory event line subtype that adds no members and only writes 2 into the
 * inherited _Type discriminator when constructed.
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
	public class InventoryAdjustQuantityEventLine : NonFinancialInventoryEventLine
	{
		[NonSerialized]
		public static int InventoryAdjustQuantityEventLine_TypeId = 2;
		public InventoryAdjustQuantityEventLine()
		{
			_Type = 2;
		}
		/// <summary>
		/// Runs the parameterless constructor first so _Type is set, then stores the lazy loader
		/// and load invoker on the inherited fields.
		/// </summary>
		public InventoryAdjustQuantityEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
	}
}
