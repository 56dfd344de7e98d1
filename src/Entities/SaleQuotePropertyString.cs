/*
 * Holds one named text value of a sale quote as a typed property entity stored in the ValueString
 * column. Value forwards to ValueString, whose setter returns early on an equal string and
 * otherwise brackets the write with change notifications before ForceDetectChanges.
 * CreateFromDynamic fills the base fields, then assigns ValueString directly to the field.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.ValidationFramework;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

[Serializable]
public class SaleQuotePropertyString : SaleQuoteProperty, IDataProperty<string>
{
    public SaleQuotePropertyString() : base() => this._Type = 2;

    public SaleQuotePropertyString(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
        this._LazyLoader = lazyLoader;
        this._LoadInvoker = loadInvoker;
    }

    private string _ValueString;

    /// <summary>
    /// StringLength declares a 255-character maximum, which EF Core also uses as the column length.
    /// The setter itself does not check length.
    /// </summary>
    [MappedAttribute]
    [StringLength(0xFF)]
    [Column("ValueString")]
    public string ValueString
    {
        get => this._ValueString;
        set
        {
            // String == compares contents, and two nulls count as equal, so assigning null over
            // null returns early.
            if (this._ValueString == value)
                return;
            
            this.SendPropertyChanging();
            this._ValueString = value;
            this.SendPropertyChanged("ValueString");
            (this as IEntityServices).ForceDetectChanges();
        }
    }

    [NonSerialized]
    public static int SaleQuotePropertyString_TypeId = 2;

    public SaleQuotePropertyString(string name, string value) : this() {
        this.Name = name;
        this.Value = value;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="other">Object to copy from</param>
    public SaleQuotePropertyString(SaleQuotePropertyString other) : this()
    {
        this.CopyEntity(other);
    }

    public string Value
    {
        get
        {
            return ValueString;
        }
        set
        {
            ValueString = value;
        }
    }

    public override SaleQuoteProperty Clone()
    {
        return new SaleQuotePropertyString(this);
    }

    public static SaleQuoteProperty CreateFromDynamic(dynamic eventProperty)
    {
        SaleQuotePropertyString ret = new SaleQuotePropertyString();
        ret = SaleQuoteProperty.CreateFromDynamic(eventProperty, ret);

        ret._ValueString = eventProperty.ValueString;
        return ret;
    }
}
