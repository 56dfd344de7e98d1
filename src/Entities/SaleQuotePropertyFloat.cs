/*
 * Holds one named double value of a sale quote as a typed property entity stored in the ValueFloat
 * column. Value forwards to ValueFloat. Its setter skips unchanged values and otherwise calls
 * SendPropertyChanging, writes the field, then calls SendPropertyChanged and ForceDetectChanges in
 * that order. CreateFromDynamic lets the base fill the shared fields first and then copies
 * ValueFloat straight into the field.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.ValidationFramework;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

[Serializable]
public class SaleQuotePropertyFloat : SaleQuoteProperty, IDataProperty<double>
{
    /// <summary>
    /// Sets the same type code that SaleQuotePropertyFloat_TypeId holds.
    /// </summary>
    public SaleQuotePropertyFloat() : base() => this._Type = 3;

    public SaleQuotePropertyFloat(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
        this._LazyLoader = lazyLoader;
        this._LoadInvoker = loadInvoker;
    }

    private double _ValueFloat;

    [MappedAttribute]
    [Column("ValueFloat")]
    public double ValueFloat
    {
        get => this._ValueFloat;
        set
        {
            // Uses double equality. NaN never equals itself, so setting NaN over NaN still raises
            // notifications. Because 0.0 and -0.0 compare equal, switching only the sign of zero
            // is ignored.
            if (this._ValueFloat == value)
                return;
            
            this.SendPropertyChanging();
            this._ValueFloat = value;
            this.SendPropertyChanged("ValueFloat");
            (this as IEntityServices).ForceDetectChanges();
        }
    }

    [NonSerialized]
    public static int SaleQuotePropertyFloat_TypeId = 3;

    public SaleQuotePropertyFloat(string name, double value) : this() {
        this.Name = name;
        this.Value = value;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="other">Object to copy from</param>
    public SaleQuotePropertyFloat(SaleQuotePropertyFloat other) : this()
    {
        this.CopyEntity(other);
    }

    public double Value
    {
        get
        {
            return ValueFloat;
        }
        set
        {
            ValueFloat = value;
        }
    }

    public override SaleQuoteProperty Clone()
    {
        return new SaleQuotePropertyFloat(this);
    }

    public static SaleQuoteProperty CreateFromDynamic(dynamic eventProperty)
    {
        SaleQuotePropertyFloat ret = new SaleQuotePropertyFloat();
        ret = SaleQuoteProperty.CreateFromDynamic(eventProperty, ret);

        ret._ValueFloat = eventProperty.ValueFloat;
        return ret;
    }
}
