/*
 * Represents one line of a money-transfer event template, holding a nullable link to its parent
 * template and that template's id. The navigation setter detaches the line from the previous
 * template's line collection and attaches it to the new one. It then copies the new template's
 * RealId into the id, notifies, and forces change detection. Clone builds a copy through the
 * protected copy constructor, which copies base and entity data.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations.Schema;
  using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.Services.API.Templates;
  using VALNEVIK.Huxley.Utilities.Context;

  [Serializable()]
  public class TransferMoneyEventLineTemplate : BusinessEventLineTemplate, ISAPITransferMoneyEventLineTemplate
  {
    [NonSerialized()]
    public static int TransferMoneyEventLineTemplate_TypeId = (int)BusinessEventTemplates.TransferMoneyLineTemplate;//30
    #region Fields
    private Nullable<int> _BusinessEventTemplateId;
    private TransferMoneyEventTemplate _BusinessEventTemplate;
    #endregion
    #region Constructors

    #region Public Constructors

    ///<summary>
    /// Standard constructor
    ///</summary>
    public TransferMoneyEventLineTemplate() : base()
    {
      this._BusinessEventTemplate = null;
      this._Type = (int)BusinessEventTemplates.TransferMoneyLineTemplate;
    }

    /// <summary>
    /// Chains to the standard constructor first, so the type code is set before the loaders are
    /// stored.
    /// </summary>
    public TransferMoneyEventLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
    {
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }

    #endregion

    #endregion

    #region Public Properties


    [Mapped()]
    [Column("BusinessEventTemplateId")]
    public Nullable<int> BusinessEventTemplateId
    {
      get
      {
          return this._BusinessEventTemplateId;
      }
      set
      {
        if (this._BusinessEventTemplateId != value)
        {
          SendPropertyChanging();
          this._BusinessEventTemplateId = value;
          this.SendPropertyChanged("BusinessEventTemplateId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped()]
    public TransferMoneyEventTemplate BusinessEventTemplate
    {
      get
      {
        if (_LazyLoader != null)
            _LazyLoader.Load(this, "BusinessEventTemplate");
        if (_LoadInvoker != null)
          _LoadInvoker.Invoke(_BusinessEventTemplate);
        return this._BusinessEventTemplate;
      }
      set
      {
        var previousValue = this._BusinessEventTemplate;
        if (!ReferenceEquals(previousValue, value))
        {
          SendPropertyChanging();
          if (previousValue != null)
          {
            // Clearing the field first means that when the old template's detach callback sets
            // this property to null, the reference check sees no change and the setter returns.
            this._BusinessEventTemplate = null;
            previousValue.BusinessEventLineTemplate.Remove(this);
          }
          this._BusinessEventTemplate = value;
          if (value != null)
          {
            // Adding to the new template's collection runs its attach callback, which sets this
            // property to the same template; the field already holds it, so that nested call does
            // nothing.
            value.BusinessEventLineTemplate.Add(this);
            this._BusinessEventTemplateId = ((IEntityServices)value).RealId;
          }
          else
          {
            this._BusinessEventTemplateId = null;
          }
          SendPropertyChanged("BusinessEventTemplate");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
        
        
        #endregion

    #region Public Methods

    #region Copy Constructor
    /// <summary>
    /// Does not chain to this(), so the type code assignment of the standard constructor does not
    /// run here; only the implicit base constructor and Copy fill the instance.
    /// </summary>
    protected TransferMoneyEventLineTemplate(TransferMoneyEventLineTemplate other)
    {
      this.Copy(other);
    }
    #endregion

    #region Clone Method

    public ISAPITransferMoneyEventLineTemplate Clone()
    {
        return new TransferMoneyEventLineTemplate(this);
    }
    #endregion

    #region Copy Method
    protected void Copy(TransferMoneyEventLineTemplate other)
    {
      base.Copy(other);
      this.CopyEntity(other);
    }
    #endregion


    #endregion
  }
}
