/*
 * Defines the header kind of purchase order line, type 2, adding nothing beyond the line base.
 * Construction runs the base constructor, sets the type and subscribes the change handler. The
 * copy constructor copies the source with CopyEntity. CreateFromDynamic creates an empty header
 * line and hands it to the line base routine to fill from a dynamic object.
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
	public partial class PurchaseOrderHeaderLine : PurchaseOrderLineBase, ISAPIPurchaseOrderHeaderLine
	{


		[System.NonSerialized]
		public static Int32 PurchaseOrderHeaderLine_TypeId = 2;


		private void OnCreated()
		{
			this.PropertyChanged += OnPropertyChangedEvent;
		}


		public PurchaseOrderHeaderLine() : base()
		{
			// Set after the base constructor, so 2 is the type a new header line starts with.
			_Type = 2;
			OnCreated();
		}

		public PurchaseOrderHeaderLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// Assigned after this(), so OnCreated has already run without them.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#region Copy Constructors
		protected PurchaseOrderHeaderLine(PurchaseOrderHeaderLine source) : this()		{
			this.CopyEntity(source);
		}


		public override ISAPIPurchaseOrderLineBase Clone()
		{ 
			return new PurchaseOrderHeaderLine(this);
		}


		public static PurchaseOrderHeaderLine CreateFromDynamic(dynamic dynamicOrderLine)
		{
			var entity = new PurchaseOrderHeaderLine();
			// The instance is already a type 2 header line when the line base routine fills it.
			PurchaseOrderLineBase.CreateFromDynamic(entity, dynamicOrderLine);
			return entity;
		}
		#endregion
	}
}
