/*
 * Holds one named date-and-time value of a sale quote as a typed property entity mapped to a SQL
 * datetime column. Value forwards to ValueDateTime, whose setter ignores unchanged values, rejects
 * out-of-range dates and then wraps the field write in change notifications. Clone uses the copy
 * constructor, which calls CopyEntity. CreateFromDynamic lets the base fill the shared fields and
 * then writes the date field directly.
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
public class SaleQuotePropertyDateTime : SaleQuoteProperty, IDataProperty<DateTime>
{
    public SaleQuotePropertyDateTime() : base() => this._Type = 5;

    public SaleQuotePropertyDateTime(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
        this._LazyLoader = lazyLoader;
        this._LoadInvoker = loadInvoker;
    }

    private DateTime _ValueDateTime;

    [MappedAttribute]
    [Column("ValueDateTime", TypeName = "datetime")]
    public DateTime ValueDateTime
    {
        get => this._ValueDateTime;
        set
        {
            // The equality test runs first, so an unchanged value never reaches the range check.
            // SqlDateTime spans 1753-01-01 to 9999-12-31, so DateTime.MinValue (year 1), for
            // example, throws HuxleyDataException with InvalidDateValue.
            if (this._ValueDateTime == value)
                return;
            // check a valid date
            if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                throw new HuxleyDataException(ExceptionCodes.InvalidDateValue, "Invalid Date", (object)value);
            
            this.SendPropertyChanging();
            this._ValueDateTime = value;
            this.SendPropertyChanged("ValueDateTime");
            (this as IEntityServices).ForceDetectChanges();
        }
    }

    [NonSerialized]
    public static int SaleQuotePropertyDateTime_TypeId = 5;

    /// <summary>
    /// Value goes through the checked setter, so an out-of-range date makes this constructor throw.
    /// </summary>
    public SaleQuotePropertyDateTime(string name, DateTime value) : this() {
        this.Name = name;
        this.Value = value;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="other">Object to copy from</param>
    public SaleQuotePropertyDateTime(SaleQuotePropertyDateTime other) : this()
    {
        this.CopyEntity(other);
    }

    public DateTime Value
    {
        get
        {
            return ValueDateTime;
        }
        set
        {
            ValueDateTime = value;
        }
    }

    public override SaleQuoteProperty Clone()
    {
        return new SaleQuotePropertyDateTime(this);
    }

    public static SaleQuoteProperty CreateFromDynamic(dynamic eventProperty)
    {
        SaleQuotePropertyDateTime ret = new SaleQuotePropertyDateTime();
        ret = SaleQuoteProperty.CreateFromDynamic(eventProperty, ret);

        // Writes the backing field directly, so this date skips both the range check and the
        // setter's notifications.
        ret._ValueDateTime = eventProperty.ValueDateTime;
        return ret;
    }
}
