/*
 * Represents a draft sale as a persisted entity: mapped columns, lazily loaded Term and
 * ShippingMethod references, a line collection, and a bag of extra event properties. Line handling
 * goes through a LineCollectionFacet, which feeds attach, update and delete change lists merged
 * with those of the base draft entity. Credit terms are edited through a cached TermVO that
 * PrepareForInsert and PrepareForUpdate write back onto Term before saving. Entities are built by
 * the constructors, by Clone through Copy, or from a dynamic record through CreateFromDynamic,
 * which sets backing fields directly without raising change notifications.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  /// <summary>
  /// Forwards line-related persistence work to _lineCollectionFacet, so that field must be set (by
  /// OnCreated or Copy) before any line member or Prepare method is used.
  /// </summary>
  [Serializable]
  public class DraftSaleEvent : DraftEntity, ISAPIDraftSaleEvent, IDraftSaleEvent, ISAPIDraftEntityHasEventProperties, ILineCollection<IDraftSaleEventLineBase, ISAPIDraftSaleEventLineBase, DraftSaleEventLineBase>
  {
    /// <summary>
    /// The type ID for IDraftSaleEvent.
    /// </summary>
    [NonSerialized]
    public static int DraftSaleEvent_TypeId = 6;

    private string _ReferenceForCard;
    private string _Comment;
    private int? _ShippingMethodId;
    private int? _TermsId;
    private string _Address;
    [NonSerialized]
    private ShippingMethod _ShippingMethod;
    private Term _Term;
    private ICollection<DraftSaleEventLineBase> _DraftEntityLine;

    #region Base Implementation for ILineCollection
    /// <summary>
    /// Created in OnCreated or Copy; it reads the line set and dirty property names through
    /// delegates, so it sees whatever collection DraftEntityLine currently holds.
    /// </summary>
    private LineCollectionFacet<IDraftSaleEventLineBase, ISAPIDraftSaleEventLineBase, DraftSaleEventLineBase> _lineCollectionFacet;

    /// <summary>
    /// Both the generic and non-generic interface views, and the public Lines list, return the same
    /// facet-backed collection.
    /// </summary>
    EntityTrackingCollection<IDraftSaleEventLineBase, ISAPIDraftSaleEventLineBase, DraftSaleEventLineBase> ILineCollection<IDraftSaleEventLineBase, ISAPIDraftSaleEventLineBase, DraftSaleEventLineBase>.Lines => _lineCollectionFacet.Lines;

    IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<IDraftSaleEventLineBase, ISAPIDraftSaleEventLineBase, DraftSaleEventLineBase>)this).Lines;

    public IList<IDraftSaleEventLineBase> Lines => _lineCollectionFacet.Lines;

    public override IEnumerable<IPersistable> GetListForAttach()
    {
      // Adds Term to the facet's attach list, so the terms row is attached together with the
      // lines.
      return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach(new IPersistable[] { Term }));
    }

    public override IChangeList<IPersistable> GetChangeListForUpdate()
    {
      // Merges line changes from the facet with this entity's own changes from the base into a
      // single change list.
      return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());
    }

    public override IChangeList<IPersistable> GetChangeListForDelete()
    {
      return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
    }

    public override void PrepareForUpdate()
    {
      base.PrepareForUpdate();
      _lineCollectionFacet.PrepareForUpdate();
      // Writes the edited credit-terms value object back onto Term before saving; without this,
      // changes made through CreditTerms would not be stored. CreditTermsInternal is read first,
      // since it creates the Term when there is none.
      Term.ConvertValueObjectToDataEntity(termVO: CreditTermsInternal, term: Term);
    }

    public override void PrepareForDelete()
    {
      base.PrepareForDelete();
    }

    /// <summary>
    /// Lines are prepared first and the terms are written back next; CachedAmount is computed last,
    /// so it reflects the lines as they are being inserted.
    /// </summary>
    public override void PrepareForInsert()
    {
      base.PrepareForInsert();
      _lineCollectionFacet.PrepareForInsert();
      Term.ConvertValueObjectToDataEntity(termVO: CreditTermsInternal, term: Term);
      CachedAmount = GetAmount();
    }
    #endregion

    #region Private Methods
    private TermVO _termVO;
    /// <summary>
    /// Reading this creates an empty Term when none exists, which also sets _TermsId through the
    /// Term setter. The value object is built once and cached, so edits made through CreditTerms
    /// accumulate in that same object until a Prepare method copies them onto Term.
    /// </summary>
    private TermVO CreditTermsInternal
    {
      get
      {
        if (Term == null)
        {
          Term = new Term();
        }

        return _termVO ?? (_termVO = Term.CreateValueObject());
      }
      set
      {
        _termVO = value;
      }
    }

    private void OnCreated()
    {
      // Delegates are passed rather than values, so the facet reads DraftEntityLine and
      // DirtyPropertyNames lazily at each use.
      _lineCollectionFacet = new LineCollectionFacet<IDraftSaleEventLineBase, ISAPIDraftSaleEventLineBase, DraftSaleEventLineBase>(this, () => DraftEntityLine, () => DirtyPropertyNames);
    }

    #endregion

    #region Implementation of IDraftSaleEvent
    public ITerm CreditTerms => CreditTermsInternal;

    /// <summary>
    /// Computed from the cached credit terms and DateOccurred on every read; nothing is stored.
    /// </summary>
    public DateTime DueDate => CreditTermsInternal.GetDueDate(DateOccurred);

    /// <summary>
    /// Stored in the Properties bag rather than a column. The getter returns false when the key is
    /// absent, so it never yields null. The setter returns early when nothing would change;
    /// otherwise a null value is stored as false through GetValueOrDefault.
    /// </summary>
    public bool? CanApplyBPay
    {
      get
      {
        if (Properties.ContainsKey(EventPropertyKeys.CanApplyBPay))
        {
          return (bool)Properties[EventPropertyKeys.CanApplyBPay];
        }

        return false;
      }
      set
      {
        // Null compared with the getter's false is not equal, so assigning null when the key is
        // absent still stores an explicit false entry.
        if (CanApplyBPay == value)
        {
          return;
        }

        var propertyObject = new PropertyObject(value.GetValueOrDefault());
        if (Properties.ContainsKey(EventPropertyKeys.CanApplyBPay))
        {
          Properties[EventPropertyKeys.CanApplyBPay] = propertyObject;
        }
        else
        {
          Properties.Add(EventPropertyKeys.CanApplyBPay, propertyObject);
        }
      }
    }

    /// <summary>
    /// Follows the same pattern as CanApplyBPay: false when absent, and null is stored as false.
    /// </summary>
    public bool? CanApplySurcharge
    {
      get
      {
        if (Properties.ContainsKey(EventPropertyKeys.CanApplySurcharge))
        {
          return (bool)Properties[EventPropertyKeys.CanApplySurcharge];
        }

        return false;
      }
      set
      {
        if (CanApplySurcharge == value)
        {
          return;
        }

        var propertyObject = new PropertyObject(value.GetValueOrDefault());
        if (Properties.ContainsKey(EventPropertyKeys.CanApplySurcharge))
        {
          Properties[EventPropertyKeys.CanApplySurcharge] = propertyObject;
        }
        else
        {
          Properties.Add(EventPropertyKeys.CanApplySurcharge, propertyObject);
        }
      }
    }

    /// <summary>
    /// Follows the same bag pattern; an absent key reads as 0, and null is stored as 0.
    /// </summary>
    public int? Layout
    {
      get
      {
        if (Properties.ContainsKey(EventPropertyKeys.Layout))
        {
          return (int)Properties[EventPropertyKeys.Layout];
        }

        return 0;
      }
      set
      {
        if (Layout == value)
        {
          return;
        }

        var propertyObject = new PropertyObject(value.GetValueOrDefault());
        if (Properties.ContainsKey(EventPropertyKeys.Layout))
        {
          Properties[EventPropertyKeys.Layout] = propertyObject;
        }
        else
        {
          Properties.Add(EventPropertyKeys.Layout, propertyObject);
        }
      }
    }

    /// <summary>
    /// Follows the same bag pattern as the other flags; an absent key reads as false.
    /// </summary>
    public bool? IsTaxInclusiveOnScreen
    {
      get
      {
        if (Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
        {
          return (bool)Properties[EventPropertyKeys.IsTaxInclusiveOnScreen];
        }

        return false;
      }
      set
      {
        if (IsTaxInclusiveOnScreen == value)
        {
          return;
        }

        var propertyObject = new PropertyObject(value.GetValueOrDefault());
        if (Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
        {
          Properties[EventPropertyKeys.IsTaxInclusiveOnScreen] = propertyObject;
        }
        else
        {
          Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, propertyObject);
        }
      }
    }

    protected decimal GetAmount()
    {
      // Only lines that are IDraftSaleEventFinancialLine are counted. Sum over nullable amounts
      // skips nulls and returns 0 for no lines, so .Value does not throw; for example, amounts 10,
      // null and 5 give 15.
      return Lines.OfType<IDraftSaleEventFinancialLine>().Sum(l => ((IDraftEntityLine)l).Amount).Value;
    }
    #endregion

    #region Constructors
    public DraftSaleEvent()
    {
      _ShippingMethod = null;
      _Term = null;
      // The attach and detach callbacks keep each line's DraftEntity back-reference in step as
      // lines are added or removed.
      _DraftEntityLine = new NotifyingHashSet<DraftSaleEventLineBase>((IEntityServices)this, attach_DraftEntityLine, detach_DraftEntityLine);
      // Matches DraftSaleEvent_TypeId.
      _Type = 6;
      OnCreated();
    }

    public DraftSaleEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
    {
      // Set after this() has run, so a loader is present only on instances built through this
      // overload.
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }
    #endregion

    #region Mapped Properties
    [MappedAttribute]
    [StringLength(255)]
    [Column("ReferenceForCard")]
    public string ReferenceForCard
    {
      get
      {
        return _ReferenceForCard;
      }
      set
      {
        if (_ReferenceForCard != value)
        {
          SendPropertyChanging();
          _ReferenceForCard = value;
          SendPropertyChanged("ReferenceForCard");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [StringLength(2000)]
    [Column("Comment")]
    public string Comment
    {
      get
      {
        return _Comment;
      }
      set
      {
        if (_Comment != value)
        {
          SendPropertyChanging();
          _Comment = value;
          SendPropertyChanged("Comment");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("ShippingMethodId")]
    public int? ShippingMethodId
    {
      get
      {
        return _ShippingMethodId;
      }
      set
      {
        if (_ShippingMethodId != value)
        {
          SendPropertyChanging();
          _ShippingMethodId = value;
          SendPropertyChanged("ShippingMethodId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("TermsId")]
    public int? TermsId
    {
      get
      {
        return _TermsId;
      }
      set
      {
        if (_TermsId != value)
        {
          SendPropertyChanging();
          _TermsId = value;
          SendPropertyChanged("TermsId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [StringLength(4000)]
    [Column("Address")]
    public string Address
    {
      get
      {
        return _Address;
      }
      set
      {
        if (_Address != value)
        {
          SendPropertyChanging();
          _Address = value;
          SendPropertyChanged("Address");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    private ShippingMethod ShippingMethod
    {
      get
      {
        _LazyLoader?.Load(this, "ShippingMethod");
        _LoadInvoker?.Invoke(_ShippingMethod);
        return _ShippingMethod;
      }
      set
      {
        if (!ReferenceEquals(_ShippingMethod, value))
        {
          SendPropertyChanging();
          _ShippingMethod = value;
          SendPropertyChanged("ShippingMethod");
          // Keeps the foreign key in step with the reference by writing the backing field
          // directly, so no separate ShippingMethodId notification is raised.
          if (value != null)
          {
            _ShippingMethodId = ((IEntityServices)value).RealId;
          }
          else
          {
            _ShippingMethodId = null;
          }
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    public Term Term
    {
      get
      {
        _LazyLoader?.Load(this, "Term");
        _LoadInvoker?.Invoke(_Term);
        return _Term;
      }
      set
      {
        if (!ReferenceEquals(_Term, value))
        {
          SendPropertyChanging();
          _Term = value;
          SendPropertyChanged("Term");
          // Assigning a Term copies its RealId into _TermsId, and assigning null clears it; the
          // TermsId setter is bypassed.
          if (value != null)
          {
            _TermsId = ((IEntityServices)value).RealId;
          }
          else
          {
            _TermsId = null;
          }
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    public ICollection<DraftSaleEventLineBase> DraftEntityLine
    {
      get
      {
        _LazyLoader?.Load(this, "DraftEntityLine");
        _LoadInvoker?.Invoke<DraftSaleEventLineBase>(_DraftEntityLine);
        return _DraftEntityLine;
      }
      set
      {
        // Replaces the collection outright. When the new set is a NotifyingHashSet, it is given
        // this entity's services so its callbacks can reach this entity.
        _DraftEntityLine = value;
        (value as NotifyingHashSet<DraftSaleEventLineBase>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    /// <summary>
    /// Runs when a line is added to the notifying set: raises a changing notification and points
    /// the line back at this draft.
    /// </summary>
    private void attach_DraftEntityLine(DraftSaleEventLineBase entity)
    {
      SendPropertyChanging();
      entity.DraftEntity = this;
    }

    private void detach_DraftEntityLine(DraftSaleEventLineBase entity)
    {
      SendPropertyChanging();
      entity.DraftEntity = null;
    }
    #endregion

    #region ExtendedCode
    /// <summary>
    /// this() creates a fresh facet first; Copy then replaces it with one copied from other.
    /// </summary>
    protected DraftSaleEvent(DraftSaleEvent other)
            : this()
    {
      Copy(other);
    }
    public ISAPIDraftSaleEvent Clone()
    {
      return new DraftSaleEvent(this);
    }
    /// <summary>
    /// Reading other.CreditTermsInternal creates a Term on other when it has none. The cloned value
    /// object is set first, and the cloned Term after it; the cached value object is not rebuilt
    /// when Term changes.
    /// </summary>
    protected void Copy(DraftSaleEvent other)
    {
      base.Copy(other);
      // Builds the facet from other's facet but binds it to this entity's own line collection and
      // dirty-name delegates.
      _lineCollectionFacet = new LineCollectionFacet<IDraftSaleEventLineBase, ISAPIDraftSaleEventLineBase, DraftSaleEventLineBase>(other._lineCollectionFacet, this, () => DraftEntityLine, () => DirtyPropertyNames);
      CreditTermsInternal = other.CreditTermsInternal.Clone();
      Term = other.Term?.Clone();
    }
    #endregion

    public override void OnLoaded()
    {
      base.OnLoaded();
    }

    #region ExtendedCode

    /// <summary>
    /// Builds the entity from a dynamic record, writing backing fields directly so no change
    /// notifications or change detection are triggered. Shared draft fields are mapped by
    /// DraftEntity.CreateFromDynamic.
    /// </summary>
    internal static DraftSaleEvent CreateFromDynamic(dynamic draftSaleEvent, ICollection<DraftSaleEventLineBase> draftSaleEventLineBases, Term term)
    {
      var entity = new DraftSaleEvent();
      entity.OnCreated();

      DraftEntity.CreateFromDynamic(entity, draftSaleEvent);

      #region Online Payment Method
      // Sets a null OnlinePaymentMethod to 1 on the dynamic input object itself, not on the
      // entity.
      if (draftSaleEvent.OnlinePaymentMethod == null)
      {
        draftSaleEvent.OnlinePaymentMethod = 1;
      }
      #endregion

      entity._ShippingMethodId = draftSaleEvent.ShippingMethodId;
      entity._TermsId = draftSaleEvent.TermsId;
      entity._Address = draftSaleEvent.Address;
      entity._Comment = draftSaleEvent.Comment;
      entity._ReferenceForCard = draftSaleEvent.ReferenceForCard;

      // An empty incoming collection is replaced by a new NotifyingHashSet, so only a non-empty
      // collection passed by the caller is kept.
      if (draftSaleEventLineBases.Count > 0)
      {
        entity._DraftEntityLine = draftSaleEventLineBases;
      }
      else
      {
        entity._DraftEntityLine = new NotifyingHashSet<DraftSaleEventLineBase>();
      }

      // The Term is built from the same dynamic record through Term.CreateFromDynamic.
      entity._Term = Term.CreateFromDynamic(draftSaleEvent);

      return entity;
    }

    #endregion
  }
}
