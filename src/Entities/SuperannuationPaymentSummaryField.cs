/*
 * Represents a payment summary field of the superannuation type and holds a set of payroll
 * category references bound to it. The references object is created on first use. Each persistence
 * hook runs the base field's work first and then the same step on the references, merging the
 * attach lists and change lists. Cloning copies the base entity and, when the source has
 * references, clones them and rebinds them to the copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Extensions;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
   /// <summary>
   /// Class for holding individual super payment summary fields for Australian payroll payrun.
   /// </summary>
   [Serializable]
   public class SuperannuationPaymentSummaryField : ReportablePaymentSummaryField, ISuperannuationPaymentSummaryField, ISAPISuperannuationPaymentSummaryField
   {
      /// <summary>
      /// Null until it is first read through SuperPaySummaryDelegate or set by Copy.
      /// </summary>
      private IReportablePaymentSummaryFieldPayrollCategoryReferences<ISuperannuationPaymentSummaryFieldPayrollCategoryRef, SuperannuationPaymentSummaryFieldPayrollCategoryType> _relatedVALNEVIKPayrollCategories;

      public SuperannuationPaymentSummaryField() : base()
      {
         // Same value as the static SuperannuationPaymentSummaryField_TypeId, so every instance is
         // stored with the superannuation type code.
         this._Type = (int)PaymentSummaryType.Superannuation;
      }
      /// <summary>
      /// Chains to the default constructor, so the type code is set before the loader and invoker
      /// are stored in the inherited fields.
      /// </summary>
      public SuperannuationPaymentSummaryField(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
      {
         _LazyLoader = lazyLoader;
         _LoadInvoker = loadInvoker;
      }

      /// <summary>
      /// Constructor for copying existing entity. Use Clone to invoke this.
      /// </summary>
      /// <param name="source">Entity to clone from</param>
      protected SuperannuationPaymentSummaryField(SuperannuationPaymentSummaryField source)
          : this()
      {
         this.Copy(source);
      }

      protected void Copy(SuperannuationPaymentSummaryField other)
      {
         base.CopyEntity(other);
         // When the source never created its references, the copy leaves them null and creates an
         // empty set on first use.
         if (other._relatedVALNEVIKPayrollCategories != null)
         {
            this._relatedVALNEVIKPayrollCategories = ((Huxley.API.Core.ICloneable<IReportablePaymentSummaryFieldPayrollCategoryReferences<ISuperannuationPaymentSummaryFieldPayrollCategoryRef, SuperannuationPaymentSummaryFieldPayrollCategoryType>>)other._relatedVALNEVIKPayrollCategories).Clone();
            // The parent is set after cloning so the cloned references belong to this copy, while
            // the source keeps its own.
            this._relatedVALNEVIKPayrollCategories.SetParentReportablePaymentSummaryField(this);
         }
      }

      public override ISAPIReportablePaymentSummaryField Clone()
      {
         return new SuperannuationPaymentSummaryField(this);
      }

      /// <summary>
      /// Payroll category references in this payment summary.
      /// </summary>
      private IReportablePaymentSummaryFieldPayrollCategoryReferences<ISuperannuationPaymentSummaryFieldPayrollCategoryRef, SuperannuationPaymentSummaryFieldPayrollCategoryType> SuperPaySummaryDelegate
      {
         get
         {
            // Created lazily and bound to this field, so reading RelatedPayrollCategories or
            // running any persistence hook creates an empty set if none exists.
            if (_relatedVALNEVIKPayrollCategories == null)
            {
               _relatedVALNEVIKPayrollCategories = new ReportablePaymentSummaryFieldPayrollCategoryReferences<SuperannuationPaymentSummaryFieldPayrollCategoryRefVO, ISuperannuationPaymentSummaryFieldPayrollCategoryRef, SuperannuationPaymentSummaryFieldPayrollCategoryType>(this);

            }
            return _relatedVALNEVIKPayrollCategories;
         }
      }

      public IList<ISuperannuationPaymentSummaryFieldPayrollCategoryRef> RelatedPayrollCategories
      {
         get { return SuperPaySummaryDelegate.PayrollCategoriesList; }
      }

      public override IEnumerable<BusinessLayer.API.Core.IPersistable> GetListForAttach()
      {
         IEnumerable<BusinessLayer.API.Core.IPersistable> paySummaryList = base.GetListForAttach();
         IEnumerable<BusinessLayer.API.Core.IPersistable> superPaySummaryList = SuperPaySummaryDelegate.GetListForAttach();
         // Base items come first, then the references' items; Concat is lazy, so both sequences
         // are enumerated only when the caller walks the result.
         return paySummaryList.Concat(superPaySummaryList);
      }

      public override void PrepareForInsert()
      {
         base.PrepareForInsert();
         SuperPaySummaryDelegate.PrepareForInsert();
      }

      public override IChangeList<BusinessLayer.API.Core.IPersistable> GetChangeListForDelete()
      {
         List<BusinessLayer.API.Core.IPersistable> settings = new List<BusinessLayer.API.Core.IPersistable>();
         // The delete change list starts with this field itself among its deleted items, then the
         // base and reference deletions are merged in.
         List<BusinessLayer.API.Core.IPersistable> deleteSettings = new List<BusinessLayer.API.Core.IPersistable>() { this };
         IChangeList<BusinessLayer.API.Core.IPersistable> allItems = new ChangeList<BusinessLayer.API.Core.IPersistable>(settings, deleteSettings);
         allItems = allItems.MergeWith(base.GetChangeListForDelete());
         allItems = allItems.MergeWith(SuperPaySummaryDelegate.GetChangeListForDelete());
         return allItems;
      }

      public override void PrepareForUpdate()
      {
         base.PrepareForUpdate();
         SuperPaySummaryDelegate.PrepareForUpdate();
      }

      public override IChangeList<BusinessLayer.API.Core.IPersistable> GetChangeListForUpdate()
      {
         var savedItems = new List<BusinessLayer.API.Core.IPersistable>();
         var deletedSavedItems = new List<BusinessLayer.API.Core.IPersistable>();
         // Starts from two empty lists, so the result holds only what the base field and the
         // references report.
         IChangeList<BusinessLayer.API.Core.IPersistable> allItems = new ChangeList<BusinessLayer.API.Core.IPersistable>(savedItems, deletedSavedItems);
         allItems = allItems.MergeWith(base.GetChangeListForUpdate());
         allItems = allItems.MergeWith(SuperPaySummaryDelegate.GetChangeListForUpdate());
         return allItems;
      }

      /// <summary>
      /// The entity type id for superannuation payment summary field
      /// </summary>
      [NonSerialized]
      public static int SuperannuationPaymentSummaryField_TypeId = (int)PaymentSummaryType.Superannuation;
   }
}
