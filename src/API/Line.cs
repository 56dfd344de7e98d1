/*
 * Declares the contracts shared by document lines: named data properties, lines that know their
 * parent collection, numbered and described lines, multi-currency settings, and collections
 * exposing their lines as an entity tracking collection. Generic variants re-declare Parent and
 * Lines with new to give typed access, while the non-generic members keep the base types.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    public interface IDataPropertyBase : ICloneable<IDataPropertyBase>
    {
        string Name { get; }
    }

    public interface IDataProperty<T> : IDataPropertyBase
    {
        T Value { get; }
    }

    public interface ILine : ICloneable<ILine>
    {
        ILineCollection Parent { get; set; }
    }

    public interface ILine<TCollection> : ILine
        where TCollection : ILineCollection
    {
        new TCollection Parent { get; set; }
    }

    public interface IOrderedLine : ILine, ICloneable<ILine>
    {
        int LineNumber { get; set; }
    }

    public interface IDescriptionLine : IDomainObject
    {
        string Description { get; set; }
    }

    public interface IMultiCurrencyEnabled
    {
        int? ForeignCurrencyId { get; set; }

        string ForeignCurrencyCode { get; set; }

        decimal? CurrencyExchangeRate { get; set; }
    }

    public interface ILineCollection
    {
        IEntityTrackingCollection Lines { get; }
    }

    /// <summary>
    /// TSAPILine must derive from TLine, and TLineImplementation must be a class implementing
    /// TSAPILine. These three parameters feed the typed Lines collection.
    /// </summary>
    public interface ILineCollection<TLine, TSAPILine, TLineImplementation> : ILineCollection
        where TSAPILine : TLine, ICloneable<TSAPILine>
        where TLineImplementation : class, TSAPILine
    {
        new EntityTrackingCollection<TLine, TSAPILine, TLineImplementation> Lines { get; }
    }
}
