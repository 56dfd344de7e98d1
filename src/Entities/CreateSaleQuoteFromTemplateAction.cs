/*
 * Keeps a sale-quote template reference on a create-from-template action, both as a raw column
 * value and as a lazily loaded private navigation property, and maps the base class's TemplateId
 * onto that column. Setting the navigation property rewrites the id from the template's RealId,
 * but setting the id alone leaves the navigation field as it is. Both setters notify and force
 * change detection only when the value really differs.
 */
using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
/// <summary>
    /// The CreateSaleQuoteFromTemplateAction Entity
    /// </summary>
    [Serializable]
    public class CreateSaleQuoteFromTemplateAction : CreateFromTemplateAction, ISAPICreateSaleQuoteFromTemplateAction
    {
		
		[NonSerialized]
		public static IEnumerable<int> CreateSaleQuoteFromTemplateAction_TypeIds = new List<int> { 3, 4 };

		private int _SaleQuoteTemplateId;

		[NonSerialized]
		private SaleQuoteTemplate _SaleQuoteTemplate;

		public CreateSaleQuoteFromTemplateAction()
        {
            _SaleQuoteTemplate = null;
            // Defaults the type to 3, the first entry of
            // CreateSaleQuoteFromTemplateAction_TypeIds.
            _Type = 3;
        }
        /// <summary>
        /// Constructs an instance of the CreateSaleQuoteFromTemplateAction Entity
        /// </summary>
        /* Used by EF to create instances of the entity */
        public CreateSaleQuoteFromTemplateAction(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // this() runs first, so the defaults are set before the loaders are stored; either
            // loader may be null, and the getter then just returns the field.
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

		
		
		#region Public and Internal Properties
		
		///<summary>
        ///Reference name is SaleQuoteTemplateIdSource
        ///</summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("SaleQuoteTemplateId")]
        public int SaleQuoteTemplateId {
        	get {
        		
				return this._SaleQuoteTemplateId;
        	}
			set {
			    if (this._SaleQuoteTemplateId != value)
			    {
                    this.SendPropertyChanging();
			        this._SaleQuoteTemplateId = value;
                    this.SendPropertyChanged(nameof(SaleQuoteTemplateId));
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
        }
		
		///<summary>
        ///Reference name is SaleQuoteTemplate
        ///</summary>
        [Mapped]
        private SaleQuoteTemplate SaleQuoteTemplate {
        	get {
				// Loading happens before the field is read so a tracked instance fills
				// _SaleQuoteTemplate on first access; the invoker then receives the template,
				// which may still be null.
				this._LazyLoader?.Load((object) this, "SaleQuoteTemplate");
		       this._LoadInvoker?.Invoke(this._SaleQuoteTemplate);
				
				return this._SaleQuoteTemplate;
        	}
			set {
        		if (this._SaleQuoteTemplate != value)
                {
                    this.SendPropertyChanging();
                    this._SaleQuoteTemplate = value;
                    this.SendPropertyChanged(nameof(SaleQuoteTemplate));
                    if (value != null)
		            {
		                // Written to the field rather than through SaleQuoteTemplateId, so no
		                // separate id notification fires; a template with RealId 42 sets the id to
		                // 42, and null resets it to 0.
		                this._SaleQuoteTemplateId = ((IEntityServices)value).RealId;
                    }
                    else
		            {
		                this._SaleQuoteTemplateId = 0;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
        }

		public override int TemplateId {
		    get => this.SaleQuoteTemplateId;
		    set => this.SaleQuoteTemplateId = value;
		}

		#endregion
		
			
		#region ICloneable<ISAPICreateSaleQuoteFromTemplateAction> Implementation

		protected CreateSaleQuoteFromTemplateAction(CreateSaleQuoteFromTemplateAction source) : this()
		{
			// Runs after the defaults, so whatever CopyEntity takes from source overrides the
			// default type and null template.
			CopyEntity(source);
		}

		public ISAPICreateSaleQuoteFromTemplateAction Clone()
		{
			return new CreateSaleQuoteFromTemplateAction(this);
		}

		#endregion
		
    }
}
