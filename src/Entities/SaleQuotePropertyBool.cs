/*
 * Holds a boolean property of a sale quote. Its constructors set the discriminator Type to 4, and
 * the flag is stored in the ValueBool column, which Value also exposes for IDataProperty<bool>.
 * Copies come from Clone through the copy constructor and from a dynamic source through
 * CreateFromDynamic.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using System;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.API.Core;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore.Infrastructure;

	[Serializable]
    public class SaleQuotePropertyBool : SaleQuoteProperty , VALNEVIK.Huxley.BusinessLayer.API.IDataProperty<bool> {
		private bool _ValueBool;

 		public SaleQuotePropertyBool() 
			 
		{
			// Datasource Default Init
			_Type = 4;
		}

		public SaleQuotePropertyBool(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() 
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		// __GenCodeStart

		[MappedAttribute]
        [Column("ValueBool")]
		public bool ValueBool
		{
			get
			{
				return _ValueBool;
			}
			set
			{
				if(_ValueBool != value)
				{
					SendPropertyChanging();
					_ValueBool = value;
					SendPropertyChanged("ValueBool");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
		}		

		// __GenCodeEnd

        public SaleQuotePropertyBool(string name, bool value) : this()
        {
            // Both assignments go through the setters, so each raises change events and asks for
            // change detection, which does nothing until services are set.
            this.Name = name;
            this.Value = value;
        }

        public SaleQuotePropertyBool(SaleQuotePropertyBool other) : this()
        {
            CopyEntity(other);
        }

        public bool Value
        {
            get
            {
				return this.ValueBool;
            }
            set
            {
				this.ValueBool = value;
            }
        }

		public override SaleQuoteProperty Clone()
		{
			// Uses the copy constructor, so the result has the same runtime type as this entity.
			return new SaleQuotePropertyBool(this);
	    }

        public static SaleQuoteProperty CreateFromDynamic(dynamic eventProperty)
        {
			SaleQuotePropertyBool prop = new SaleQuotePropertyBool();
			// The base helper fills the shared columns into this new instance and returns it, so
			// the cast back cannot fail; ValueBool is then written directly without events.
			prop = (SaleQuotePropertyBool) CreateFromDynamic(eventProperty, prop);
			prop._ValueBool = eventProperty.ValueBool;
	        return prop;
        }

		[NonSerialized]
		public static int SaleQuotePropertyBool_TypeId = 4;
    }
}
