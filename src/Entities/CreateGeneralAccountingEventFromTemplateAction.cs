/*
 * Entity for an action that creates a general accounting event from a template, stored in the
 * EventTemplateId column. The public id and a private navigation to the
 * GeneralAccountingEventTemplate are tied together: assigning the navigation rewrites the id.
 * Reading the navigation first asks the lazy loader to fetch it, then passes the field to the load
 * invoker. TemplateId exposes the id under the base contract, and Clone copies the entity through
 * a protected constructor that runs the default constructor before copying.
 */
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Core;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <exclude/>
    [Serializable]
    public class CreateGeneralAccountingEventFromTemplateAction : CreateFromTemplateAction, ISAPICreateGeneralAccountingEventFromTemplateAction
    {
        /// <exclude/>
        [NonSerialized]
        public static IEnumerable<int> CreateGeneralAccountingEventFromTemplateAction_TypeIds =
            new List<int> { 17, 18 };

        /// <summary>
        /// Backing id, kept in step with the navigation by its setter; it becomes 0 for a null
        /// template.
        /// </summary>
        private int _EventTemplateId;

        [NonSerialized]
        private GeneralAccountingEventTemplate _GeneralAccountingEventTemplate;

        /// <exclude/>
        public CreateGeneralAccountingEventFromTemplateAction()
        {
            _GeneralAccountingEventTemplate = null;
            // Sets 17, the first of the two ids in
            // CreateGeneralAccountingEventFromTemplateAction_TypeIds, over the base default of 22.
            _Type = 17;
        }

        /// <exclude/>
        public CreateGeneralAccountingEventFromTemplateAction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <exclude/>
        [Mapped]
        [Column("EventTemplateId")]
        public int EventTemplateId
        {
            get { return _EventTemplateId; }
            set
            {
                // Only a real change triggers notices and ForceDetectChanges; the same id assigned
                // twice does nothing.
                if (_EventTemplateId != value)
                {
                    SendPropertyChanging();
                    _EventTemplateId = value;
                    SendPropertyChanged("EventTemplateId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private GeneralAccountingEventTemplate GeneralAccountingEventTemplate
        {
            get
            {
                // Loading happens on every read of this navigation, before the backing field is
                // returned; the name string has to match the property.
                _LazyLoader?.Load(this, "GeneralAccountingEventTemplate");
                _LoadInvoker?.Invoke(_GeneralAccountingEventTemplate);
                return _GeneralAccountingEventTemplate;
            }
            set
            {
                if (!ReferenceEquals(_GeneralAccountingEventTemplate, value))
                {
                    SendPropertyChanging();
                    _GeneralAccountingEventTemplate = value;
                    SendPropertyChanged("GeneralAccountingEventTemplate");
                    // The id is set on the field, bypassing the EventTemplateId setter and its
                    // notice; a template with RealId 7 gives 7, and null gives 0.
                    _EventTemplateId = value != null ? ((IEntityServices)value).RealId : 0;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <exclude/>
        public override int TemplateId { get => EventTemplateId; set => EventTemplateId = value; }

        /// <exclude/>
        protected CreateGeneralAccountingEventFromTemplateAction(CreateGeneralAccountingEventFromTemplateAction source) : this()
        {
            // this() resets _Type to 17 and clears the template before CopyEntity(source) is
            // called.
            CopyEntity(source);
        }

        /// <exclude/>
        public ISAPICreateGeneralAccountingEventFromTemplateAction Clone()
        {
            // Reached through this class or its own interface; a base-typed reference binds to the
            // throwing base Clone instead.
            return new CreateGeneralAccountingEventFromTemplateAction(this);
        }
    }   
}
