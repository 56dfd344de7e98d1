/*
 * Keeps a transfer-money event template reference on a create-from-template action, as the
 * EventTemplateId column and as a lazily loaded private navigation property, and routes the base
 * TemplateId through that column. Assigning the navigation property also rewrites EventTemplateId
 * from the template's RealId, whereas assigning the id does not touch the navigation field.
 * Cloning goes through a protected constructor that applies the parameterless defaults before
 * CopyEntity.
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
    /// The CreateTransferMoneyEventFromTemplateAction Entity
    /// </summary>
    [Serializable]
    public class CreateTransferMoneyEventFromTemplateAction : CreateFromTemplateAction, ISAPICreateTransferMoneyFromTemplateAction
    {
		
		[NonSerialized]
		public static IEnumerable<int> CreateTransferMoneyEventFromTemplateAction_TypeIds = new List<int> { 19, 20 };

		private int _EventTemplateId;

		[NonSerialized]
		private TransferMoneyEventTemplate _TransferMoneyEventTemplate;

		public CreateTransferMoneyEventFromTemplateAction()
        {
            _TransferMoneyEventTemplate = null;
            // Defaults the type to 19, the first of the two values in
            // CreateTransferMoneyEventFromTemplateAction_TypeIds.
            _Type = 19;
        }
        /// <summary>
        /// Constructs an instance of the CreateTransferMoneyEventFromTemplateAction Entity
        /// </summary>
        /* Used by EF to create instances of the entity */
        public CreateTransferMoneyEventFromTemplateAction(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // Both loaders are used with null-conditional calls, so an instance built without them
            // still works and its navigation getter returns only what the field holds.
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

		
		
		#region Public and Internal Properties
		
		///<summary>
        ///Reference name is EventTemplateIdSource
        ///</summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("EventTemplateId")]
        public int EventTemplateId {
        	get {
        		
				return this._EventTemplateId;
        	}
			set {
			    // Assigning the current value is a no-op: no notifications and no forced change
			    // detection.
			    if (this._EventTemplateId != value)
			    {
                    this.SendPropertyChanging();
			        this._EventTemplateId = value;
                    this.SendPropertyChanged(nameof(EventTemplateId));
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
        }
		
		///<summary>
        ///Reference name is TransferMoneyEventTemplate
        ///</summary>
        [Mapped]
        private TransferMoneyEventTemplate TransferMoneyEventTemplate {
        	get {
				// The lazy load must come before the field is returned, otherwise a tracked entity
				// would hand back null until loaded elsewhere.
				this._LazyLoader?.Load((object) this, "TransferMoneyEventTemplate");
		       this._LoadInvoker?.Invoke(this._TransferMoneyEventTemplate);
				
				return this._TransferMoneyEventTemplate;
        	}
			set {
        		if (this._TransferMoneyEventTemplate != value)
                {
                    this.SendPropertyChanging();
                    this._TransferMoneyEventTemplate = value;
                    this.SendPropertyChanged(nameof(TransferMoneyEventTemplate));
                    if (value != null)
		            {
		                // Bypasses the EventTemplateId setter; a template whose RealId is 7 sets
		                // the id to 7, and null sets it to 0.
		                this._EventTemplateId = ((IEntityServices)value).RealId;
                    }
                    else
		            {
		                this._EventTemplateId = 0;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
        }

		public override int TemplateId {
		    // Reading or writing TemplateId goes through EventTemplateId, so the same
		    // notifications and change detection apply.
		    get => this.EventTemplateId;
		    set => this.EventTemplateId = value;
		}

		#endregion
		
			
		#region ICloneable<ISAPICreateTransferMoneyFromTemplateAction> Implementation

		protected CreateTransferMoneyEventFromTemplateAction(CreateTransferMoneyEventFromTemplateAction source) : this()
		{
			// Chains to this() first, so values copied by CopyEntity replace the type 19 default.
			CopyEntity(source);
		}

		public ISAPICreateTransferMoneyFromTemplateAction Clone()
		{
			return new CreateTransferMoneyEventFromTemplateAction(this);
		}

		#endregion
		
    }
}
