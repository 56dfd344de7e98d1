/*
 * The template counterpart of the sale event line. It ties a template line to its
 * SaleEventTemplate, keeping the BusinessEventTemplate reference, the BusinessEventTemplateId key
 * and the template's BusinessEventLineTemplate collection aligned. Setters do nothing when the
 * value is unchanged; otherwise they notify before and after the change and then force change
 * detection. Copying runs the base class copy and then CopyEntity. The interface clones route
 * through the virtual Clone, so overrides decide the concrete type. Parent is a plain reference
 * kept apart from BusinessEventTemplate.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.ServiceModel;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.BusinessLayer.API;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{

    [Serializable]
    public partial class SaleEventLineTemplateBase : BusinessEventLineTemplate, ILine<SaleEventTemplate>, ILine, ICloneable<ILine>, ICloneable<SaleEventLineTemplateBase>, ISaleEventLineTemplateBase, ISAPISaleEventLineTemplateBase, IDescriptionLine, IOrderedLine
    {
        /// <summary>
        /// 26 matches SaleEventMiscellaneousLineTemplate and 17 matches SaleEventLineTemplate; 9 is
        /// the id a plain instance gets.
        /// </summary>
        [NonSerialized] public static IEnumerable<int> SaleEventLineTemplateBase_TypeIds = new List<int>()
        {
            9, 17, 18, 19, 20, 21, 22, 26, 28, 32
        };

        #region Constructors

        public SaleEventLineTemplateBase()
        {
            _BusinessEventTemplate = null;
            _Type = 9;
        }

        public SaleEventLineTemplateBase(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker):this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion

        #region Fields

        private int? _BusinessEventTemplateId;
        private SaleEventTemplate _BusinessEventTemplate;

        #endregion

        #region Mapped Properties

        [Mapped()]
        [System.ComponentModel.DataAnnotations.Schema.Column("BusinessEventTemplateId")]
        public int? BusinessEventTemplateId
        {
            get { return _BusinessEventTemplateId; }
            set
            {
                if (_BusinessEventTemplateId != value)
                {
                    SendPropertyChanging();
                    _BusinessEventTemplateId = value;
                    SendPropertyChanged("BusinessEventTemplateId");
                    VALNEVIK.Huxley.Utilities.Context.IEntityServices self = this;
                    self.ForceDetectChanges();
                }
            }
        }

        [Mapped()]
        public SaleEventTemplate BusinessEventTemplate
        {
            get
            {
                // Lazy loading runs first, so the load invoker is handed the loaded template, or
                // null if there is none.
                _LazyLoader?.Load(this, "BusinessEventTemplate");
                _LoadInvoker?.Invoke(_BusinessEventTemplate);
                return _BusinessEventTemplate;
            }
            set
            {
                SaleEventTemplate previous = _BusinessEventTemplate;
                // Compared by reference, so assigning the same template again is a no-op.
                // Detaching from the previous template happens before attaching to the new one, so
                // this setter leaves the line in at most one template's collection.
                if ((Object)previous != (Object)value)
                {
                    SendPropertyChanging();
                    if (previous != null)
                    {
                        _BusinessEventTemplate = null;
                        previous.BusinessEventLineTemplate.Remove(this);
                    }

                    _BusinessEventTemplate = value;
                    if (value != null)
                    {
                        value.BusinessEventLineTemplate.Add(this);
                        // The key is set on the field directly from the new template's RealId; a
                        // null template clears it.
                        _BusinessEventTemplateId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        _BusinessEventTemplateId = null; ;
                    }

                    SendPropertyChanged("BusinessEventTemplate");
                    VALNEVIK.Huxley.Utilities.Context.IEntityServices self = this;
                    self.ForceDetectChanges();
                }
            }
        }

        #endregion

        #region Constructors, Clone

        protected SaleEventLineTemplateBase(SaleEventLineTemplateBase source) : this()
        {
            Copy(source);
        }

        /// <summary>
        /// Base state is copied first, then CopyEntity runs from the same source.
        /// </summary>
        protected void Copy(SaleEventLineTemplateBase other)
        {
            base.Copy((BusinessEventLineTemplate) other);

            CopyEntity(other);
        }

        SaleEventLineTemplateBase ICloneable<SaleEventLineTemplateBase>.Clone()
        {
            // The cast throws InvalidCastException if an override of Clone returns something that
            // is not a SaleEventLineTemplateBase.
            return (SaleEventLineTemplateBase)Clone();
        }

        public virtual ISAPISaleEventLineTemplateBase Clone()
        {
            return new SaleEventLineTemplateBase(this);
        }

        ILine ICloneable<ILine>.Clone()
        {
            return (ILine)Clone();
        }

        /// <summary>
        /// Setting through ILine casts to SaleEventTemplate and throws for any other
        /// ILineCollection.
        /// </summary>
        ILineCollection ILine.Parent { get => this.Parent; set => this.Parent = (SaleEventTemplate)value; }

        public SaleEventTemplate Parent
        {
            get { return _parent; }
            // No reset hook runs when the parent changes.
            set { _parent = value; }
        }
        private SaleEventTemplate _parent;
        #endregion

    }

}
