/*
 * Defines the freight kind of purchase order financial line, tagged with type 6, which adds no
 * fields of its own. Its constructor runs the financial line constructor, overwrites the type and
 * registers the change handler. Clone and CreateFromDynamic both build new lines that start from
 * that state, and CreateFromDynamic fills its line through the shared financial line routine.
 */
using System;
using System.Data.SqlTypes;
using DateTime = System.DateTime;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;

using VALNEVIK.Huxley.BusinessLayer.Entities;

using VALNEVIK.Huxley.BusinessLayer.Utilities;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.API.Entities.Lines;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public partial class PurchaseOrderFreightLine : PurchaseOrderFinancialLine, ISAPIPurchaseOrderFreightLine
	{


		[System.NonSerialized]
		public static Int32 PurchaseOrderFreightLine_TypeId = 6;


		private void OnCreated()
		{
			this.PropertyChanged += OnPropertyChangedEvent;
		}


		public PurchaseOrderFreightLine() : base()
		{
			// Set after the base constructor has run, so a new freight line starts as type 6.
			_Type = 6;
			OnCreated();
		}

		public PurchaseOrderFreightLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#region Copy Constructors
		protected PurchaseOrderFreightLine(PurchaseOrderFreightLine source) : this()		{
			// Copies with Copy rather than the CopyEntity used by the template classes.
			this.Copy(source);
		}


		public override ISAPIPurchaseOrderLineBase Clone()
		{ 
			return new PurchaseOrderFreightLine(this);
		}


		public static PurchaseOrderFreightLine CreateFromDynamic(dynamic dynamicOrderLine)
		{
			var entity = new PurchaseOrderFreightLine();
			// The concrete line is created first, so it is already type 6 when the shared
			// financial line routine fills it from the dynamic object.
			PurchaseOrderFinancialLine.CreateFromDynamic(entity, dynamicOrderLine);
			return entity;
		}
		#endregion
	}
}
