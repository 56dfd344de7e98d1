/*
 * A header line in a sale event, set apart from other sale-event lines only by its type id of 20.
 * It adds cloning and construction from a dynamic source on top of DraftSaleEventLineBase.
 */
using VALNEVIK.Huxley.Services.API.Entities;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  [Serializable]
  public class DraftSaleEventHeaderLine : DraftSaleEventLineBase, ISAPIDraftSaleEventHeaderLine
  {

    [NonSerialized]
    public static int DraftSaleEventHeaderLine_TypeId = 20;

    #region Constructors

    protected DraftSaleEventHeaderLine(DraftSaleEventHeaderLine other)
            : this()
    {
      this.Copy(other);
    }

    #endregion

    public override global::VALNEVIK.Huxley.Services.API.Entities.ISAPIDraftSaleEventLineBase Clone()
    {
      // Cloning goes through the copy constructor, which runs the default constructor and then
      // copies the source's fields.
      return new DraftSaleEventHeaderLine(this);
    }

    internal static DraftSaleEventHeaderLine CreateFromDynamic(dynamic draftEntityLine)
    {
      DraftSaleEventHeaderLine newSaleEventHeaderLine = new DraftSaleEventHeaderLine();
      // Fields are read from the dynamic source at run time, so a missing member only shows up
      // when this runs.
      DraftSaleEventLineBase.CreateFromDynamic(newSaleEventHeaderLine, draftEntityLine);
      return newSaleEventHeaderLine;
    }

    public DraftSaleEventHeaderLine()
    {
      _Type = 20;
    }

		
    public DraftSaleEventHeaderLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
      : this()
    {
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
    }

  }
}
