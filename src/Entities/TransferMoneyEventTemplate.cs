/*
 * Models a money-transfer event template whose from account is its own AccountId and whose to
 * account and amount live on its first line. Lines are held twice. The mapped
 * BusinessEventLineTemplate set's attach and detach callbacks keep each line's parent link in
 * step. The _lines tracking collection is built from that set in OnLoaded or created empty on
 * first read of Lines, and it records removed lines. Before saving, PrepareForInsert or
 * PrepareForUpdate pushes the first line into the mapped set and copies its amount onto the
 * template. The change-list methods then build insert and delete lists from the first line and the
 * removed lines, merged with the base lists.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations.Schema;
  using System.Linq;
  using System.Runtime.Serialization;
  using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Services.API.Templates;
  using VALNEVIK.Huxley.BusinessLayer.API.Core;
  using VALNEVIK.Huxley.BusinessLayer.Core;

  using VALNEVIK.Huxley.Utilities.Collections;
  using VALNEVIK.Huxley.Utilities.Context;
  using VALNEVIK.Huxley.BusinessLayer.Utilities;


  [Serializable()]
  public class TransferMoneyEventTemplate : BaseTransferEventTemplate, ISAPITransferMoneyEventTemplate
  {
    [NonSerialized()]
    public static int TransferMoneyEventTemplate_TypeId = (int)BusinessEventTemplates.TransferMoneyTemplate;//9
        #region Fields
        private Nullable<int> _AccountId;
        [NonSerialized()]
        private Account _Account;

    private ICollection<TransferMoneyEventLineTemplate> _BusinessEventLineTemplate;

    /// <summary>
    /// Working list behind Lines; its Removed entries are detached from the mapped set on update
    /// and contribute delete change lists.
    /// </summary>
    private EntityTrackingCollection<ITransferMoneyEventLineTemplate, ISAPITransferMoneyEventLineTemplate, TransferMoneyEventLineTemplate> _lines;
        #endregion
    #region Constructors

    #region Partial Methods

    private void OnCreated()
    {
      PropertyChanged += OnPropertyChangedEvent;
      SaveChanges = false;
    }

    #endregion
    ///<summary>
    /// Standard constructor
    ///</summary>
    public TransferMoneyEventTemplate() : base()
    {
      this._Account = null;
      // The set is given the attach and detach callbacks below, which set or clear each line's
      // parent reference.
      this._BusinessEventLineTemplate = new NotifyingHashSet<TransferMoneyEventLineTemplate>(this, attach_BusinessEventLineTemplate, detach_BusinessEventLineTemplate);
      this._Type = (int)BusinessEventTemplates.TransferMoneyTemplate;
      
      OnCreated();
    }

    public TransferMoneyEventTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
    {
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }

    #endregion

    #region Public Properties


    [Mapped()]
    [Column("AccountId")]
    public Nullable<int> AccountId
    {
      get
      {
          return this._AccountId;
      }
      set
      {
        if (this._AccountId != value)
        {
          SendPropertyChanging();
          this._AccountId = value;
          this.SendPropertyChanged("AccountId");
          
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

        [Mapped()]
        private Account Account
        {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "Account");
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(this._Account);
                return this._Account;
            }
            set
            {
                if (!ReferenceEquals(_Account, value))
                {
                    // Unlike AccountId, this setter raises its changed notification before
                    // updating the id, and it writes the id field directly, so no AccountId
                    // notification fires.
                    SendPropertyChanging();
                    _Account = value;
                    SendPropertyChanged("Account");
                    if (value != null)
                    {
                        this._AccountId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._AccountId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();

                }
            }
        }

    [Mapped()]
    public ICollection<TransferMoneyEventLineTemplate> BusinessEventLineTemplate 
	{
      get
      {
        if (_LazyLoader != null)
            _LazyLoader.Load(this, "BusinessEventLineTemplate");
        if (_LoadInvoker != null)
            _LoadInvoker.Invoke(_BusinessEventLineTemplate);
		return this._BusinessEventLineTemplate;
	  }
	  set
	  {
		this._BusinessEventLineTemplate = value;
        // A replacement set of the notifying type gets this template's entity services injected;
        // other collection types are stored as given.
        if (value is NotifyingHashSet<TransferMoneyEventLineTemplate>)
          ((NotifyingHashSet<TransferMoneyEventLineTemplate>)value).InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
	}
    
    /// <summary>
    /// The line's setter then adds the line to this template's collection and copies this
    /// template's RealId into the line's BusinessEventTemplateId.
    /// </summary>
    private void attach_BusinessEventLineTemplate(TransferMoneyEventLineTemplate entity)
    {
        SendPropertyChanging();
        entity.BusinessEventTemplate = this;
    }
        
    private void detach_BusinessEventLineTemplate(TransferMoneyEventLineTemplate entity)
    {
        SendPropertyChanging();
        entity.BusinessEventTemplate = null;
    }

    #endregion

    #region Public Methods

    #region Copy Constructor
      protected TransferMoneyEventTemplate(TransferMoneyEventTemplate other)
        : this()
      {
        this.Copy(other);
      }
    #endregion

    #region Copy Method
      protected void Copy(TransferMoneyEventTemplate other)
      {
        base.Copy(other);
        // The tracking list comes from the source's Clone, or stays null when the source has none;
        // the mapped set stays the empty one created by this().
        _lines = other._lines?.Clone();
      }

    public void Copy<T>(ISAPIBusinessEvent other) where T : IBusinessObject
    {
      this.CopyInterface<T>(other);

    }
    #endregion
    #region Clone Method

    public ISAPITransferMoneyEventTemplate Clone()
    {
        return new TransferMoneyEventTemplate(this);
    }

    #endregion


    #endregion

    #region OnLoaded

    /// <summary>
    /// Sets a missing destination amount to 0; does nothing when Lines is empty.
    /// </summary>
    private void InitializeAmount()
    {
      // TransferLine reads Lines[0], so the count check, evaluated first, keeps an empty list from
      // being indexed.
      if (Lines.Count > 0 && TransferLine.Amount == null)
        TransferLine.Amount = 0;
    }

    public override void OnLoaded()
    {
      base.OnLoaded();
      // Reading the mapped property runs lazy loading first; the new tracking list replaces any
      // existing one, so removals recorded earlier are dropped.
      _lines = new EntityTrackingCollection<ITransferMoneyEventLineTemplate, ISAPITransferMoneyEventLineTemplate, TransferMoneyEventLineTemplate>(this.BusinessEventLineTemplate.Cast<ITransferMoneyEventLineTemplate>());
    }

    #endregion

    #region Preserved Code


    public IList<ITransferMoneyEventLineTemplate> Lines
    {
      get
      {
        if (Equals(_lines, null))
        {
          _lines = new EntityTrackingCollection<ITransferMoneyEventLineTemplate, ISAPITransferMoneyEventLineTemplate, TransferMoneyEventLineTemplate>();
        }
        return _lines;
      }
    }

    /// <summary>
    /// Unlike Lines, this does not create the list and returns null until Lines has been read,
    /// OnLoaded has run or Copy has set it.
    /// </summary>
    private EntityTrackingCollection<ITransferMoneyEventLineTemplate, ISAPITransferMoneyEventLineTemplate, TransferMoneyEventLineTemplate> TrackingLines
    {
      get { return _lines; }
    }

    /// <summary>
    /// Runs after deserialization through the OnDeserialized attribute, giving a template with
    /// lines a zero amount instead of null.
    /// </summary>
    [OnDeserialized]
    void OnDeserialized(StreamingContext streamingContext)
    {
      InitializeAmount();
    }

    /// <summary>
    /// Alias for AccountId; the AccountId setter raises its own notification, and this adds a
    /// second one under FromAccountId.
    /// </summary>
    public Nullable<int> FromAccountId
    {
      get
      {
        return AccountId;
      }
      set
      {
        if (AccountId != value)
        {
          AccountId = value;
          SendPropertyChanged("FromAccountId");
        }
      }
    }

    /// <summary>
    /// Reads and writes the first line's account, so Lines must hold a line before either accessor
    /// runs.
    /// </summary>
    public Nullable<int> ToAccountId
    {
      get
      {
        return TransferLine.AccountId;
      }
      set
      {
        if (TransferLine.AccountId != value)
        {
          TransferLine.AccountId = value;
          SendPropertyChanged("ToAccountId");
        }
      }
    }

    /// <summary>
    /// A missing amount reads as 0. Setting 0 while the line holds null still counts as a change:
    /// null != 0 is true, so the line gets 0 and Amount is notified.
    /// </summary>
    decimal ITransferMoneyEventTemplate.Amount
    {
      get
      {
        return (TransferLine.Amount ?? 0);
      }
      set
      {
        if (TransferLine.Amount != value)
        {
          TransferLine.Amount = value;
          SendPropertyChanged("Amount");
        }
      }
    }

    /// <summary>
    /// The first line carries the to account and the amount; later lines are read only by
    /// GetListForAttach.
    /// </summary>
    private ITransferMoneyEventLineTemplate TransferLine
    {
      get
      {
        return this.Lines[0];
      }
    }

      public override void PrepareForInsert()
      {
          base.PrepareForInsert();

          // Adding to the mapped set runs the attach callback, linking the line to this template
          // before insert; the cast requires the line to be a TransferMoneyEventLineTemplate.
          BusinessEventLineTemplate.Add((TransferMoneyEventLineTemplate)TransferLine);


          // Copies the line's amount onto the template's own Amount member, not the explicit
          // interface property.
          this.Amount = TransferLine.Amount;;
      }

    public override IEnumerable<IPersistable> GetListForAttach()
    {
      var persistableList = new List<IPersistable>();
      // Reading Lines here creates _lines if it is null, so the Removed access on the next line
      // has a list to read.
      persistableList.AddRange(Lines.Where(l => l.IsNew == false).Cast<IPersistable>());
      persistableList.AddRange(_lines.Removed.Cast<IPersistable>());
      return base.GetListForAttach().Concat(persistableList);

    }

    public override void PrepareForUpdate()
    {
      base.PrepareForUpdate();

      // Makes sure the first line is in the mapped set and linked to this template before it is
      // prepared; reading TransferLine also creates _lines for the loop below.
      BusinessEventLineTemplate.Add((TransferMoneyEventLineTemplate)TransferLine);
      ((IPersistable)TransferLine).PrepareForUpdate();

      foreach (ITransferMoneyEventLineTemplate transferMoneyLine in TrackingLines.Removed)
      {
        // Removal from the mapped set runs the detach callback, clearing the line's parent and its
        // template id; the Contains check skips lines no longer in the set.
        if (BusinessEventLineTemplate.Contains((TransferMoneyEventLineTemplate)transferMoneyLine))
          this.BusinessEventLineTemplate.Remove((TransferMoneyEventLineTemplate)transferMoneyLine);
      }

      this.Amount = TransferLine.Amount;

    }

    public override IChangeList<IPersistable> GetChangeListForUpdate()
    {
      var itemsToInsert = new List<IPersistable>();
      var itemsToDelete = new List<IPersistable>();

      // A new first line contributes only its insert list; a stored one contributes both inserts
      // and deletes from its update list.
      if (TransferLine.IsNew)
      {
        var changelist = ((IPersistable)TransferLine).GetChangeListForInsert();

        itemsToInsert.AddRange(changelist.ItemsToInsert);
      }
      else
      {
        var changelist = ((IPersistable)TransferLine).GetChangeListForUpdate();

        itemsToInsert.AddRange(changelist.ItemsToInsert);
        itemsToDelete.AddRange(changelist.ItemsToDelete);
      }

      // Each removed line contributes its delete change list, so lines dropped from Lines are
      // deleted with this update.
      foreach (ITransferMoneyEventLineTemplate transferMoneyEventLine in _lines.Removed)
      {
        var changelist = ((IPersistable)transferMoneyEventLine).GetChangeListForDelete();

        itemsToInsert.AddRange(changelist.ItemsToInsert);
        itemsToDelete.AddRange(changelist.ItemsToDelete);
      }

      var result = base.GetChangeListForUpdate()
        .MergeWith(new ChangeList<IPersistable>(
                     itemsToInsert,
                     itemsToDelete
                     ));

      return result;
    }

    public override IChangeList<IPersistable> GetChangeListForDelete()
    {
      var itemsToInsert = new List<IPersistable>();
      // The template itself is always in the delete list, placed ahead of its stored first line
      // and every removed line.
      var itemsToDelete = new List<IPersistable>()
      {
        this
      };

      // A new first line was never stored, so it has nothing to delete; reading it also creates
      // _lines for the loop below.
      if (TransferLine.IsNew == false)
      {
        var changelist = ((IPersistable)TransferLine).GetChangeListForDelete();

        itemsToInsert.AddRange(changelist.ItemsToInsert);
        itemsToDelete.AddRange(changelist.ItemsToDelete);
      }

      foreach (ITransferMoneyEventLineTemplate transferMoneyEventLine in _lines.Removed)
      {
        var changelist = ((IPersistable)transferMoneyEventLine).GetChangeListForDelete();

        itemsToInsert.AddRange(changelist.ItemsToInsert);
        itemsToDelete.AddRange(changelist.ItemsToDelete);
      }

      return base.GetChangeListForDelete().MergeWith(
          new ChangeList<IPersistable>(
          itemsToInsert,
          itemsToDelete));
    }

    #endregion
  }
}
