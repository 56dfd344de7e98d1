/*
 * Defines the freight kind of purchase order financial line template, type 6, with no fields
 * beyond the financial template. Constructing it first runs the financial template constructor,
 * which sets type 4 and zero Amount. This constructor then replaces the type with 6 and registers
 * its change handler.
 */
using System;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Entities.Lines;


using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public partial class PurchaseOrderFreightLineTemplate : PurchaseOrderFinancialLineTemplate, ISAPIPurchaseOrderFreightLineTemplate
	{


		[System.NonSerialized]
		public static Int32 PurchaseOrderFreightLineTemplate_TypeId = 6;


		private void OnCreated()
		{
			this.PropertyChanged += OnPropertyChangedEvent;
		}


		public PurchaseOrderFreightLineTemplate() : base()
		{
			// Replaces the 4 set by the base constructor; 6 is one of the codes in the base
			// class's template type list.
			_Type = 6;
			OnCreated();
		}

		public PurchaseOrderFreightLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#region Copy Constructors
		protected PurchaseOrderFreightLineTemplate(PurchaseOrderFreightLineTemplate source) : this()
		{
			// Clone relies on this to give an independent copy of the same type.
			this.CopyEntity(source);
		}


		public override ISAPIPurchaseOrderLineTemplateBase Clone()
		{ 
			return new PurchaseOrderFreightLineTemplate(this);
		}
		#endregion

	}
}
