/*
 * Tax transaction component of type 3 that carries the account to post values to. Constructors set
 * the type code and optional lazy-loading services, and AccountId is kept in step with the lazily
 * loaded Account, each change forcing change detection. Clone, Duplicate and CreateFromDynamic
 * build new instances from an existing component or a dynamic object.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  [Serializable]
  public class WithheldComponent : TaxTransactionComponent, IWithheldComponent, ISAPIWithheldComponent
  {
    [NonSerialized]
    public static int WithheldComponent_TypeId = 3;

    private int _AccountId;
    [NonSerialized] private Account _Account;
    
    public WithheldComponent()
    {
      _Account = null;
      // Matches WithheldComponent_TypeId, and every other constructor chains here, so the type
      // code is always set.
      this._Type = 3;
    }

    public WithheldComponent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
      this._LazyLoader = lazyLoader;
      this._LoadInvoker = loadInvoker;
    }

    /// <summary>
    /// The Id of the Account to post values to.
    /// </summary>
    [Mapped]
    [Column("AccountId")]
    public int AccountId
    {
      get => _AccountId;
        
      set
      {
        if (_AccountId != value)
        {
          this.SendPropertyChanging();
          _AccountId = value;
          this.SendPropertyChanged(nameof(this.AccountId));
          ((IEntityServices) this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    private Account Account
    {
      get
      {
        // Lets the lazy loader fill _Account before the invoker is handed it and the field is
        // returned.
        this._LazyLoader?.Load((object) this, nameof (Account));
        this._LoadInvoker?.Invoke((object) this._Account);
        return this._Account;
      }
      set
      {
        if (this._Account != value)
        {
          this.SendPropertyChanging();
          this._Account = value;
          this.SendPropertyChanged(nameof (Account));
          // Writes _AccountId directly to keep the id in step with the entity, using 0 for null,
          // without raising an AccountId notification.
          if (value != null)
            this._AccountId = ((IEntityServices) value).RealId;
          else
            this._AccountId = 0;
          ((IEntityServices) this).ForceDetectChanges();
        }
      }
    }

    protected WithheldComponent(WithheldComponent other)
      : this()
    {
      base.Copy(other);
    }

    public override ISAPITaxTransactionComponent Clone()
    {
      return (ISAPITaxTransactionComponent) new WithheldComponent(this);
    }

    /// <summary>
    /// Unlike Clone, builds a fresh instance and copies value-type members through LinqEntityCopier
    /// instead of calling base.Copy.
    /// </summary>
    public override ISAPITaxTransactionComponent Duplicate()
    {
      WithheldComponent instance = new WithheldComponent();
      LinqEntityCopier.CopyValueTypes((object) instance, (object) this, false);
      return (ISAPITaxTransactionComponent) instance;
    }

    internal static WithheldComponent CreateFromDynamic(dynamic taxTransactionComponent)
    {
      WithheldComponent wc = new WithheldComponent();
      // The int cast on the dynamic value fails at runtime if AccountId is missing or cannot be
      // converted.
      wc._AccountId = (int)taxTransactionComponent.AccountId;
      TaxTransactionComponent.CreateFromDynamic(wc, taxTransactionComponent);
      return wc;
    }
  }
}
