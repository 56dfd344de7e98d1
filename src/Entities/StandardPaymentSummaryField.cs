/*
 * Payment summary field entity that keeps a lazily created collection of payroll category
 * references and forwards each persistence step to it. Every prepare, attach and change-list
 * override runs the base behaviour first and then the collection's, so the field and its
 * references are processed together. Copying clones the source's references and makes this
 * instance their parent. The constructors set the type code to 1.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System.Collections.Generic;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.API.ValueObjects;
    using Services.API.PayrollAU.Entities;
    using System;
    using System.Linq;

    [Serializable]
    public class StandardPaymentSummaryField : ReportablePaymentSummaryField, ISAPIStandardPaymentSummaryField
    {
        /// <summary>
        /// Stays null until StandardPaySummaryDelegate is first read or Copy clones a source's
        /// collection.
        /// </summary>
        private IReportablePaymentSummaryFieldPayrollCategoryReferences<IStandardPaymentSummaryFieldPayrollCategoryRef, StandardPaymentSummaryFieldPayrollCategoryType> _relatedVALNEVIKPayrollCategories;

        public StandardPaymentSummaryField()
        {
            _Type = 1;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the type code is set before the loaders are
        /// stored.
        /// </summary>
        public StandardPaymentSummaryField(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        protected StandardPaymentSummaryField(StandardPaymentSummaryField source)
            : this()
        {
            Copy(source);
        }
        protected void Copy(StandardPaymentSummaryField other)
        {
            CopyEntity(other);
            // A null source collection stays null here; StandardPaySummaryDelegate creates an
            // empty one on first use.
            if (other._relatedVALNEVIKPayrollCategories != null)
            {
                _relatedVALNEVIKPayrollCategories = ((Huxley.API.Core.ICloneable<IReportablePaymentSummaryFieldPayrollCategoryReferences<IStandardPaymentSummaryFieldPayrollCategoryRef, StandardPaymentSummaryFieldPayrollCategoryType>>)other._relatedVALNEVIKPayrollCategories).Clone();
                // Re-parenting is needed because the cloned references would otherwise still name
                // the source field as their parent.
                _relatedVALNEVIKPayrollCategories.SetParentReportablePaymentSummaryField(this);
            }
        }

        public override ISAPIReportablePaymentSummaryField Clone()
        {
            return new StandardPaymentSummaryField(this);
        }

        private IReportablePaymentSummaryFieldPayrollCategoryReferences<IStandardPaymentSummaryFieldPayrollCategoryRef, StandardPaymentSummaryFieldPayrollCategoryType> StandardPaySummaryDelegate
        {
            get
            {
                // Creating on demand means callers of RelatedPayrollCategories or the persistence
                // methods never see a null collection.
                if (_relatedVALNEVIKPayrollCategories == null)
                {
                    _relatedVALNEVIKPayrollCategories = new ReportablePaymentSummaryFieldPayrollCategoryReferences<BusinessLayer.ValueObjects.StandardPaymentSummaryFieldPayrollCategoryRefVO, IStandardPaymentSummaryFieldPayrollCategoryRef, StandardPaymentSummaryFieldPayrollCategoryType>(this);
                }
                return _relatedVALNEVIKPayrollCategories;
            }
        }

        public IList<IStandardPaymentSummaryFieldPayrollCategoryRef> RelatedPayrollCategories
        {
            get
            {
                return StandardPaySummaryDelegate.PayrollCategoriesList;
            }
        }

        public override IEnumerable<API.Core.IPersistable> GetListForAttach()
        {
            // Base items come first, followed by the references' items.
            return base.GetListForAttach().Concat<API.Core.IPersistable>(StandardPaySummaryDelegate.GetListForAttach());
        }

        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            StandardPaySummaryDelegate.PrepareForInsert();
        }

        public override API.Core.IChangeList<API.Core.IPersistable> GetChangeListForDelete()
        {
            // Nothing is queued for deferred delete at this level, while this entity itself goes
            // into the immediate-delete list; base and reference deletes are merged in after.
            IEnumerable<API.Core.IPersistable> resultsForDelete = new List<API.Core.IPersistable>();
            IEnumerable<API.Core.IPersistable> immediateDelete = new List<API.Core.IPersistable> { this };
            return
                    new Core.ChangeList<API.Core.IPersistable>(resultsForDelete, immediateDelete)
                        .MergeWith(base.GetChangeListForDelete()).MergeWith(
                            StandardPaySummaryDelegate.GetChangeListForDelete());
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            StandardPaySummaryDelegate.PrepareForUpdate();
        }

        public override API.Core.IChangeList<API.Core.IPersistable> GetChangeListForUpdate()
        {
            // Both lists start empty, so every update entry comes from the base class and the
            // references' change lists.
            IEnumerable<API.Core.IPersistable> resultsForInsert = new List<API.Core.IPersistable>();
            IEnumerable<API.Core.IPersistable> immediateUpdate = new List<API.Core.IPersistable>();
            return
                                new Core.ChangeList<API.Core.IPersistable>(resultsForInsert, immediateUpdate)
                                    .MergeWith(base.GetChangeListForUpdate()).MergeWith(
                                        StandardPaySummaryDelegate.GetChangeListForUpdate());
        }
        /// <summary>
        /// Type codes 1 and 2; the constructors here assign 1.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> StandardPaymentSummaryField_TypeIds = new List<int>() { 1, 2 };

    }
}
