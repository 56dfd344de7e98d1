/*
 * Purchase event line template base that keeps its link to the owning PurchaseEventTemplate
 * consistent in both directions. Assigning BusinessEventTemplate moves the line between templates'
 * BusinessEventLineTemplate collections and copies the new template's RealId into
 * BusinessEventTemplateId, while a null template clears the id. Setters act only on a real change:
 * they wrap the write in change notifications and then force change detection. The typed clone
 * copies through CopyEntity, while the public virtual Clone throws NotSupportedException unless a
 * derived template overrides it.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
[System.Serializable]
public class PurchaseEventLineTemplateBase: BusinessEventLineTemplate
									,VALNEVIK.Huxley.BusinessLayer.API.ILine<VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEventTemplate>
									,VALNEVIK.Huxley.API.Core.ICloneable<PurchaseEventLineTemplateBase>
									,VALNEVIK.Huxley.Services.API.Templates.ISAPIPurchaseEventLineTemplateBase
									,VALNEVIK.Huxley.BusinessLayer.API.IDescriptionLine
									,VALNEVIK.Huxley.BusinessLayer.API.IOrderedLine
{
	/// <summary>
	/// Type codes listed for purchase line templates; compared with the event line set it has 27
	/// and 29 but not 32, 40, 42, 67 or 84.
	/// </summary>
	[System.NonSerialized()] public static IEnumerable<int> PurchaseEventLineTemplateBase_TypeIds = new List<int>() { 10, 11, 13, 14, 15, 16, 27, 29, 31 };

	private int? _BusinessEventTemplateId;
	private VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEventTemplate _BusinessEventTemplate;
	
#region Constructors
public PurchaseEventLineTemplateBase(): base() {
			_BusinessEventTemplate = null;
			_Type = 10;
 
}

public PurchaseEventLineTemplateBase(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
	}

#endregion

#region Properties

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("BusinessEventTemplateId")]
		public int? BusinessEventTemplateId
		{
			get { return _BusinessEventTemplateId; } 
			set
			{
				// Unchanged values skip the notifications and the forced change detection.
				if (_BusinessEventTemplateId != value)
				{
 this.SendPropertyChanging();
					_BusinessEventTemplateId = value;
					
					
 this.SendPropertyChanged("BusinessEventTemplateId");
					
											((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		[MappedAttribute()]
		public VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEventTemplate BusinessEventTemplate
		{
			// Loads the navigation on first access when a lazy loader was injected; otherwise the
			// getter returns the field as it stands.
			get { 			_LazyLoader?.Load(this, "BusinessEventTemplate");
			_LoadInvoker?.Invoke(_BusinessEventTemplate); return _BusinessEventTemplate; } 
			set
			{
				if (_BusinessEventTemplate != value)
				{
										VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEventTemplate  _oldValue = _BusinessEventTemplate;
					 this.SendPropertyChanging();
					if (_oldValue != null)
					{
												 // Cleared before the old template's collection
												 // removes this line, so the line never points at a
												 // template whose collection no longer holds it.
												 _BusinessEventTemplate = null ;
						
						 _oldValue.BusinessEventLineTemplate.Remove(this);
					}
					_BusinessEventTemplate = value;
					if (value != null)
					{   
					 value.BusinessEventLineTemplate.Add(this);
					// Written straight to the field, so only BusinessEventTemplate is reported as
					// changed.
					_BusinessEventTemplateId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)(value)).RealId;
					}
				else
					{
					_BusinessEventTemplateId = null;
					}
 
 this.SendPropertyChanged("BusinessEventTemplate");
					
											((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

#endregion

		#region Protected/Internal Constructors
		
		protected PurchaseEventLineTemplateBase(PurchaseEventLineTemplateBase source)
			: this() 
		{
			// Starts from the default state, with type 10 and no template, and CopyEntity then
			// fills it from source.
			CopyEntity(source);
		}

		#endregion

		#region Copy
		
		protected void Copy(PurchaseEventLineTemplateBase other)
		{
			base.Copy(other);
		}

		#endregion Copy
		
		public virtual VALNEVIK.Huxley.Services.API.Templates.ISAPIPurchaseEventLineTemplateBase Clone() { throw new System.NotSupportedException(); }
		PurchaseEventLineTemplateBase VALNEVIK.Huxley.API.Core.ICloneable<PurchaseEventLineTemplateBase>.Clone() 
		{
			return new PurchaseEventLineTemplateBase(this);
		}	
		VALNEVIK.Huxley.BusinessLayer.API.ILine VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.ILine>.Clone() 
		{
			// Goes through the virtual Clone, so the result comes from a derived override; on this
			// class itself the call throws NotSupportedException.
			return (VALNEVIK.Huxley.BusinessLayer.API.ILine)Clone();
		}	
		
		VALNEVIK.Huxley.BusinessLayer.API.ILineCollection VALNEVIK.Huxley.BusinessLayer.API.ILine.Parent
		{
			get { return this.Parent; }
			// A non-null collection that is not a PurchaseEventTemplate throws
			// InvalidCastException; Parent does not touch BusinessEventTemplate or its id.
			set { this.Parent = (VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEventTemplate)value; }
		}
		
		public PurchaseEventTemplate Parent { get; set; }
}

}
