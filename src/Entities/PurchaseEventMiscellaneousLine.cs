using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
/// <summary>
/// Important as cannot reuse MiscellaneousLine as a) already inherits BusinessEventLine - to have another would break subclasses
/// 											   b) If a PurchaseEventSearch is returned the client would have to know what to cast it to - SalesEventSearch OR PurchaseEventSearch - which may have the same properties
/// 												  so the client can get confused - and even if they do choose the right one they would have to pick the right call from the client library - and theree may be more
/// 												  than one component doing the inquiring and therefore only one call can be specified ... The client has to be dumb about polymoprhism in the API sense and that is what we are doing
/// </summary>
[System.Serializable]
public class PurchaseEventMiscellaneousLine: PurchaseEventFinancialLine
			, VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventMiscellaneousLine
{
	/// <summary>
	/// Purchase line type code 40; it is among the codes listed in PurchaseEventLineBase_TypeIds.
	/// </summary>
	[System.NonSerialized()] public static int PurchaseEventMiscellaneousLine_TypeId = 40;
	
	#region Constructors
	
	/// <summary>
	/// Sets its own type code after the base constructors run, so 40 replaces the codes set by
	/// those constructors.
	/// </summary>
	public PurchaseEventMiscellaneousLine()
			: base()
	{
			//Note
			//Type set on base constructor but only one level deep
			_Type = PurchaseEventMiscellaneousLine.PurchaseEventMiscellaneousLine_TypeId;
			// The property change handler is attached once per instance here, and the lazy-loading
			// and copy constructors both get it through this().
			OnCreated();
	}

    public PurchaseEventMiscellaneousLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this() {
        _LazyLoader = lazyLoader;
        _LoadInvoker = loadInvoker;
    }

	/// <summary>
	/// Copy constructor behind Clone; the new line gets the handler and type 40 before the values
	/// are copied.
	/// </summary>
	protected PurchaseEventMiscellaneousLine(PurchaseEventMiscellaneousLine other)
			: this()
	{
			Copy(other);
	}

	#endregion

	private void OnCreated()
	{
			PropertyChanged += OnPropertyChangedEvent;
	}
	
	#region Clone

	public override VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventLineBase Clone()
	{
			return new PurchaseEventMiscellaneousLine(this);
	}

	#endregion
	
	/// <summary>
	/// Builds a new line and fills it from loosely typed data through the shared financial line
	/// code.
	/// </summary>
	internal static PurchaseEventMiscellaneousLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction) {
        PurchaseEventMiscellaneousLine newPurchaseEventMiscellaneousLine = new PurchaseEventMiscellaneousLine();

        PurchaseEventFinancialLine.CreateFromDynamic(newPurchaseEventMiscellaneousLine, businessEventLine, taxTransaction);

        return newPurchaseEventMiscellaneousLine;
    }
}

}
