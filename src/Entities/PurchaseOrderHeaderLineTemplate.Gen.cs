/*
 * Defines the header kind of purchase order line template, type 2, with no fields of its own
 * beyond the template base. Its constructors set the type and subscribe the change handler. Clone
 * returns a separate copy of the same type through the protected copy constructor.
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
	public partial class PurchaseOrderHeaderLineTemplate : PurchaseOrderLineTemplateBase, ISAPIPurchaseOrderHeaderLineTemplate
	{


		[System.NonSerialized]
		public static Int32 PurchaseOrderHeaderLineTemplate_TypeId = 2;


		private void OnCreated()
		{
			this.PropertyChanged += OnPropertyChangedEvent;
		}


		public PurchaseOrderHeaderLineTemplate() : base()
		{
			// Set after the base constructor, so 2 is the type a new header template starts with.
			_Type = 2;
			OnCreated();
		}

		public PurchaseOrderHeaderLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#region Copy Constructors
		protected PurchaseOrderHeaderLineTemplate(PurchaseOrderHeaderLineTemplate source) : this()
		{
			// Starts from a default header template, then CopyEntity fills it from the source.
			this.CopyEntity(source);
		}


		public override ISAPIPurchaseOrderLineTemplateBase Clone()
		{ 
			return new PurchaseOrderHeaderLineTemplate(this);
		}
		#endregion

	}
}
