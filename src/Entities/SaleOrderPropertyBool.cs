/*
 * Defines the boolean-valued sale order property, stored in the ValueBool column and tagged with
 * its own discriminator in Type. Value is the IDataProperty view of ValueBool, so writes through
 * it follow the base setter order of events and change detection. New instances come from the
 * name/value constructor, from Clone through the copy constructor, or from a dynamic source
 * through the base helper.
 */
using System;
using System.Transactions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Attributes;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	
	public class SaleOrderPropertyBool : SaleOrderProperty, IDataProperty<bool>
	{
		#region Fields

		[NonSerialized]
		public static int SaleOrderPropertyBool_TypeId = SaleOrderPropertyType.SaleOrderPropertyBool;

		private bool _ValueBool;
		#endregion

        #region ctor

		public SaleOrderPropertyBool()
		{
			// Runs after the base constructor and overwrites the base discriminator directly,
			// because the Type setter would throw.
			this._Type = SaleOrderPropertyType.SaleOrderPropertyBool;
			
		}

		public SaleOrderPropertyBool(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
		}

        #endregion

		#region Properties
		
		[MappedAttribute()]
		[Column("ValueBool")]
		public bool ValueBool
		{
			get
			{
				return this._ValueBool;
			}
			set
			{
				if ((this._ValueBool != value)) 
				{
					this.SendPropertyChanging();
					this._ValueBool = value;
					this.SendPropertyChanged("ValueBool");
					this.As<IEntityServices>().ForceDetectChanges();
				}
			}
		}

		#endregion

		#region Public Constructors

		public SaleOrderPropertyBool(string name, bool value) : this()
		{
			this.Name = name;
			// Goes through the Name and Value setters, but a new instance has no subscribers or
			// services yet, so in practice only the fields change.
			this.Value = value;
		}

		public SaleOrderPropertyBool(SaleOrderPropertyBool other) : this()
		{
			this.CopyEntity(other);
		}

		#endregion

		#region IDataProperty Members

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

		#endregion

		public override SaleOrderProperty Clone()
		{
			return new SaleOrderPropertyBool(this);
		}

        #region IDynamicPropertySupport

        public static SaleOrderProperty CreateFromDynamic(dynamic eventProperty, SaleOrder order)
        {
            SaleOrderPropertyBool prop = new SaleOrderPropertyBool();
            // The argument is dynamic, so this call is bound at runtime and its result is
            // converted back to SaleOrderPropertyBool when assigned.
            prop = SaleOrderProperty.CreateFromDynamic(eventProperty, prop, order);
            // The base helper does not set the boolean value, so it is copied here, also without
            // change events.
            prop._ValueBool = eventProperty.ValueBool;
            return prop;
        }

        #endregion
	}
}
