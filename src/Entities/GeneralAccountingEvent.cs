/*
 * Represents a general accounting event (type code 2) that owns a set of
 * GeneralAccountingEventLine children and carries an optional IsDeposited flag. The constructor
 * creates the line set as a notifying hash set, whose add and remove callbacks set or clear each
 * line's BusinessEvent back-reference. OnCreated then wraps the set in a line-collection facet
 * that reads the lines and the dirty property names through delegates bound to this instance. That
 * facet backs the Lines views and takes part in the save overrides, where its work is combined
 * with the base class result. Deserialization and copying re-point or rebuild those delegates so
 * they target the current instance.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.BusinessLayer.API;
using System.Linq;
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.Utilities.Attributes;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class GeneralAccountingEvent : BusinessEvent, VALNEVIK.Huxley.Services.API.Events.ISAPIGeneralAccountingEvent, IGeneralAccountingEvent, VALNEVIK.Huxley.API.Core.ICloneable<ISAPIGeneralAccountingEvent>, ILineCollection<IGeneralAccountingEventLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIGeneralAccountingEventLine, GeneralAccountingEventLine>, ILineCollection, ISAPIBusinessEventHasEventProperties
    {
        /// <summary>
        /// Nullable, and the setter treats null and false as different values.
        /// </summary>
        private bool? _IsDeposited;
        /// <summary>
        /// The parameterless constructor creates this as a notifying set, but the property setter
        /// and CreateFromDynamic can replace it with any collection.
        /// </summary>
        private System.Collections.Generic.ICollection<GeneralAccountingEventLine> _BusinessEventLine;
        /// <summary>
        /// The facet reads its state through delegates bound to one instance, so copying and
        /// deserialization must rebind it.
        /// </summary>
        private LineCollectionFacet<IGeneralAccountingEventLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIGeneralAccountingEventLine, GeneralAccountingEventLine> _lineCollectionFacet;

        #region Constructors
        /// <summary>
        /// Runs at the end of the parameterless constructor, after the line set exists. The
        /// delegates go through the BusinessEventLine property rather than the field, so any lazy
        /// loading also happens when the facet reads the lines.
        /// </summary>
        private void OnCreated()
        {
            _lineCollectionFacet = new LineCollectionFacet<IGeneralAccountingEventLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIGeneralAccountingEventLine, GeneralAccountingEventLine>(this, () => this.BusinessEventLine, () => this.DirtyPropertyNames);
        }


        public GeneralAccountingEvent()
        {
            // Adding a line runs attach_BusinessEventLine and removing one runs
            // detach_BusinessEventLine, which keeps each line's back-reference in step with the
            // set.
            _BusinessEventLine = new VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<GeneralAccountingEventLine>(this, (entity) => attach_BusinessEventLine(entity), (entity) => detach_BusinessEventLine(entity));
            // Matches GeneralAccountingEvent_TypeId below.
            _Type = 2;
            OnCreated();
        }

        /// <summary>
        /// Chains to this() so the line set and facet exist before the loaders are stored.
        /// </summary>
        public GeneralAccountingEvent(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Local value type property for IsDeposited.
        /// </summary>
        [Mapped]
        [Column("IsDeposited")]
        public bool? IsDeposited
        {
            get
            {
                return _IsDeposited;
            }
            set
            {
                // Both parts are needed: for null versus false, GetValueOrDefault gives false on
                // each side, but HasValue differs, so the change is still raised. Assigning the
                // same value raises nothing.
                if ((_IsDeposited.GetValueOrDefault() != value.GetValueOrDefault() ||
                     _IsDeposited.HasValue != value.HasValue))
                {
                    // Changing is raised before the assignment and changed after it, then change
                    // detection is forced so tracking picks up the new value.
                    SendPropertyChanging();
                    _IsDeposited = value;
                    SendPropertyChanged("IsDeposited");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// One to many relationship between BusinessEvent and BusinessEventLine.
        /// </summary>
        [Mapped]
        public System.Collections.Generic.ICollection<GeneralAccountingEventLine> BusinessEventLine
        {
            get
            {
                // On each read the lazy loader loads the navigation, then the load invoker runs,
                // and the set is returned. With neither loader present, the in-memory set is
                // returned as it is.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "BusinessEventLine");
                }

                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_BusinessEventLine);
                }

                return _BusinessEventLine;
            }
            set
            {
                // A replacement that is a NotifyingHashSet gets this entity's services injected.
                // Other collection types are stored unchanged.
                _BusinessEventLine = value;
                (value as VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<GeneralAccountingEventLine>)?.InjectEntityServices(this);
                ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }

        private void attach_BusinessEventLine(GeneralAccountingEventLine entity)
        {
            this.SendPropertyChanging();
            // Sets the back-reference on a line that is being added to the set.
            entity.BusinessEvent = (GeneralAccountingEvent)this;
        }

        private void detach_BusinessEventLine(GeneralAccountingEventLine entity)
        {
            this.SendPropertyChanging();
            // Clears the back-reference on a line that is being removed from the set.
            entity.BusinessEvent = null;
        }

        /// <summary>
        /// Returns the same facet collection as TrackingLines, typed as a plain list of line
        /// interfaces.
        /// </summary>
        public System.Collections.Generic.IList<IGeneralAccountingEventLine> Lines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        public EntityTrackingCollection<IGeneralAccountingEventLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIGeneralAccountingEventLine, GeneralAccountingEventLine> TrackingLines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        public bool IsForeignGeneralJournal
        {
            get
            {
                // True whenever ForeignCurrencyId holds any value.
                return this.ForeignCurrencyId != null;
            }
        }

        #endregion

        #region Methods
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Rebinds the facet's line and dirty-name delegates to this deserialized instance.
            _lineCollectionFacet.InjectFuncDelegates(() => this.BusinessEventLine, () => DirtyPropertyNames);
        }


        #endregion
        #region Clone

        protected void Copy(GeneralAccountingEvent other)
        {
            base.Copy(other);
            // Builds a new facet from the other instance's facet, bound to this instance's lines
            // and dirty names, so the copy does not read the source's lines.
            _lineCollectionFacet = new LineCollectionFacet<IGeneralAccountingEventLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIGeneralAccountingEventLine, GeneralAccountingEventLine>(other._lineCollectionFacet, this, () => this.BusinessEventLine, () => DirtyPropertyNames);
        }

        /// <summary>
        /// this() first creates an empty line set and a fresh facet, and Copy then replaces that
        /// facet.
        /// </summary>
        protected GeneralAccountingEvent(GeneralAccountingEvent other) : this()
        {
            Copy(other);
        }

        /// <summary>
        /// Creates a new instance that is a copy of the current instance.
        /// </summary>
        public virtual ISAPIGeneralAccountingEvent Clone()
        {
            return new GeneralAccountingEvent(this);
        }

        #endregion

        #region Explicit interface implementation

        #region OnLoaded

        public override void OnLoaded()
        {
            base.OnLoaded();
        }

        #endregion

        #region IGeneralAccountingEvent implementation

        int? IGeneralAccountingEvent.ReversedGeneralAccountingEventId
        {
            // Exposes ReversalBusinessEventId under the interface's name.
            get { return this.ReversalBusinessEventId; }
            set { this.ReversalBusinessEventId = value; }
        }

        #region Reverse

        public void Reverse()
        {
            // Reverses each line in place. The cast requires every entry in Lines to be a
            // GeneralAccountingEventLine.
            foreach (var line in Lines)
            {
                ((GeneralAccountingEventLine)line).Reverse();
            }
        }

        public int? BFCreationRuleId { get; set; }
        #endregion

        #endregion

        #region 3 Step Save

        #region PrepareForInsert

        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            // The base event is prepared first, then the lines through the facet.
            _lineCollectionFacet.PrepareForInsert();
        }

        #endregion

        #region GetListForAttach

        public override IEnumerable<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetListForAttach()
        {
            // Base items come first, followed by the facet's line items.
            return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach());
        }

        #endregion

        #region PrepareForUpdate

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            _lineCollectionFacet.PrepareForUpdate();
        }

        #endregion

        #region GetChangeListForUpdate

        public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForUpdate()
        {
            // The facet's line changes are merged with the base class changes. The delete list
            // below follows the same pattern.
            return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());
        }

        #endregion

        #region GetChangeListForDelete

        public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForDelete()
        {
            return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
        }

        #endregion
        #endregion

        #region ILineCollection implementation

        EntityTrackingCollection<IGeneralAccountingEventLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIGeneralAccountingEventLine, GeneralAccountingEventLine> ILineCollection<IGeneralAccountingEventLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIGeneralAccountingEventLine, GeneralAccountingEventLine>.Lines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        IEntityTrackingCollection ILineCollection.Lines
        {
            // Forwards to the generic explicit Lines, so both interface views return the same
            // facet collection.
            get { return ((ILineCollection<IGeneralAccountingEventLine, VALNEVIK.Huxley.Services.API.Entities.ISAPIGeneralAccountingEventLine, GeneralAccountingEventLine>)this).Lines; }
        }

        #endregion
        #endregion

        /// <summary>
        /// Same value as the _Type set in the constructor. The `new` modifier hides the base
        /// class's field.
        /// </summary>
        [NonSerialized]
        public static new int GeneralAccountingEvent_TypeId = 2;

        /// <summary>
        /// BusinessEvent.CreateFromDynamic fills the base fields. Then the record id, IsDeposited
        /// and the given line collection are written straight to the backing fields. This bypasses
        /// the setters, so no change notifications, change detection or service injection occur.
        /// The facet still reads the replaced collection through the BusinessEventLine property.
        /// </summary>
        public static GeneralAccountingEvent CreateFromDynamic(dynamic transferMoneyEventDynamic, ICollection<GeneralAccountingEventLine> eventLineBases)
        {
            var entity = new GeneralAccountingEvent();
            BusinessEvent.CreateFromDynamic(entity, transferMoneyEventDynamic);
            entity._RecordID = transferMoneyEventDynamic.RecordID;
            entity._IsDeposited = transferMoneyEventDynamic.IsDeposited;
            entity._BusinessEventLine = eventLineBases;

            return entity;
        }
    }
}
