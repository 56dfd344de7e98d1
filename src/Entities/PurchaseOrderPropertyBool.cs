/*
 * Bool-valued purchase order property: it fixes the discriminator at 4, stores the value in the
 * ValueBool column, exposes it as Value for IDataProperty<bool>, and supplies the Clone override
 * and a CreateFromDynamic overload.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable()]
	public class PurchaseOrderPropertyBool : PurchaseOrderProperty,  VALNEVIK.Huxley.BusinessLayer.API.IDataProperty<bool>
	{
		
		
		private bool _ValueBool;
						

		/// <summary>
		/// Mirrors the discriminator the constructor writes into _Type.
		/// </summary>
		[NonSerialized]
		public static int PurchaseOrderPropertyBool_TypeId = 4;
		public PurchaseOrderPropertyBool() : base()
		{
			// Runs after the base constructor has set 6 and overwrites it with this subtype's
			// value.
			_Type = 4;
		}
		
		public PurchaseOrderPropertyBool(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
				
		[Mapped]
		[Column("ValueBool")]
		public bool ValueBool
		{
			get => _ValueBool;
			set
			{
				if (_ValueBool != value)
				{
					SendPropertyChanging();
					_ValueBool = value;
					SendPropertyChanged("ValueBool");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		public PurchaseOrderPropertyBool(string name, bool value)
			: this()
		{
			// Both assignments go through setters and raise change events; change detection does
			// nothing yet because no services are set.
			this.Name = name;
			this.Value = value;
		}

        public PurchaseOrderPropertyBool(PurchaseOrderPropertyBool other)
            : this()
        {
            this.CopyEntity(other);
        }


        public bool Value
        {
            get { return this.ValueBool; }
            set { this.ValueBool = value; }
        }

        public override PurchaseOrderProperty Clone()
        {
            return new PurchaseOrderPropertyBool(this);
        }

        public static PurchaseOrderProperty CreateFromDynamic(dynamic eventProperty, PurchaseOrder order)
        {
            // The base helper copies the shared columns, then the bool column is written directly,
            // so no events fire.
            var prop = new PurchaseOrderPropertyBool();
            prop = CreateFromDynamic(eventProperty, prop, order);            
            prop._ValueBool = eventProperty.ValueBool;            
            
            return prop;       
        }
                        

	}
}
