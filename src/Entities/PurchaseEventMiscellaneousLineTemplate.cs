using VALNEVIK.Huxley.API;
using System.Data.SqlTypes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
/// <summary>
/// Important as cannot reuse MiscellaneousLine as a) already inherits BusinessEventLine - to have another would break subclasses
/// 											   b) If a PurchaseEventSearch is returned the client would have to know what to cast it to - SaleEventSearch OR PurchaseEventSearch - which may have the same properties
/// 												  so the client can get confused - and even if they do choose the right one they would have to pick the right call from the client library - and theree may be more
/// 												  than one component doing the inquiring and therefore only one call can be specified ... The client has to be dumb about polymoprhism in the API sense and that is what we are doing
/// </summary>
[System.Serializable]
public class PurchaseEventMiscellaneousLineTemplate: PurchaseEventFinancialLineTemplate, VALNEVIK.Huxley.Services.API.Templates.ISAPIPurchaseEventMiscellaneousLineTemplate
{
	/// <summary>
	/// Template type code 27; it is among the codes listed in
	/// PurchaseEventLineTemplateBase_TypeIds.
	/// </summary>
	[System.NonSerialized()] public static int PurchaseEventMiscellaneousLineTemplate_TypeId = 27;
	
	#region Constructors
	
	/// <summary>
	/// Sets type 27 after the base constructors have set their own codes.
	/// </summary>
	public PurchaseEventMiscellaneousLineTemplate()
			: base()
	{
			//Note
			//Type set on base constructor but only one level deep
			_Type = PurchaseEventMiscellaneousLineTemplate.PurchaseEventMiscellaneousLineTemplate_TypeId;
	}
    public PurchaseEventMiscellaneousLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this() {
        _LazyLoader = lazyLoader;
        _LoadInvoker = loadInvoker;
    }
	/// <summary>
	/// Copy constructor behind Clone; it runs the default constructor first so type 27 is set
	/// before Copy.
	/// </summary>
	protected PurchaseEventMiscellaneousLineTemplate(PurchaseEventMiscellaneousLineTemplate other)
			: this()
	{
			Copy(other);
	}

	#endregion
	
	#region Clone

	/// <summary>
	/// Returns a copy of this template through the protected copy constructor.
	/// </summary>
	public override ISAPIPurchaseEventLineTemplateBase Clone()
	{
			return new PurchaseEventMiscellaneousLineTemplate(this);
	}

	#endregion
	
}

}
