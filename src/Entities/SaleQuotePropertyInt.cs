/*
 * Holds one named integer value of a sale quote as a typed property entity stored in the ValueInt
 * column. Value forwards to ValueInt. Its setter returns early on an unchanged value. Otherwise it
 * calls SendPropertyChanging, writes the field, then calls SendPropertyChanged and
 * ForceDetectChanges. The copy constructor and Clone rely on CopyEntity, and CreateFromDynamic
 * fills the base fields before the integer.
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
public class SaleQuotePropertyInt : SaleQuoteProperty, IDataProperty<int>
{
    public SaleQuotePropertyInt() : base() => this._Type = 1;

    /// <summary>
    /// Chains to the parameterless constructor, so _Type is set before the loader and invoker are
    /// stored.
    /// </summary>
    public SaleQuotePropertyInt(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
        this._LazyLoader = lazyLoader;
        this._LoadInvoker = loadInvoker;
    }

    private int _ValueInt;

    [MappedAttribute]
    [Column("ValueInt")]
    public int ValueInt
    {
        get => this._ValueInt;
        set
        {
            if (this._ValueInt == value)
                return;
            
            this.SendPropertyChanging();
            this._ValueInt = value;
            this.SendPropertyChanged("ValueInt");
            (this as IEntityServices).ForceDetectChanges();
        }
    }

    [NonSerialized]
    public static int SaleQuotePropertyInt_TypeId = 1;

    public SaleQuotePropertyInt(string name, int value) : this() {
        this.Name = name;
        this.Value = value;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="other">Object to copy from</param>
    public SaleQuotePropertyInt(SaleQuotePropertyInt other) : this()
    {
        this.CopyEntity(other);
    }

    public int Value
    {
        get
        {
            return ValueInt;
        }
        set
        {
            ValueInt = value;
        }
    }

    public override SaleQuoteProperty Clone()
    {
        return new SaleQuotePropertyInt(this);
    }

    public static SaleQuoteProperty CreateFromDynamic(dynamic eventProperty)
    {
        SaleQuotePropertyInt ret = new SaleQuotePropertyInt();
        ret = SaleQuoteProperty.CreateFromDynamic(eventProperty, ret);

        // The base call runs first so the shared fields are filled. This assignment then bypasses
        // the setter and raises no notifications.
        ret._ValueInt = eventProperty.ValueInt;
        return ret;
    }
}
