/*
 * A financial line subtype that adds no fields. Its constructors only set _Type to 9, matching
 * SaleQuoteRoundingLine_TypeId, and can optionally store a loader and an invoker.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

[Serializable]
public class SaleQuoteRoundingLine : SaleQuoteFinancialLine
{
    public SaleQuoteRoundingLine() : base() => this._Type = 9;

    public SaleQuoteRoundingLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
        this._LazyLoader = lazyLoader;
        this._LoadInvoker = loadInvoker;
    }

    [NonSerialized]
    public static int SaleQuoteRoundingLine_TypeId = 9;
}
