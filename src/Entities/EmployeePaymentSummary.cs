/*
 * Adds domain behaviour to the payment summary entity: cloning, a tracked list of field lines, an
 * ETP value object kept in step with the EtpDetails entity, and the persistence hooks that build
 * attach, insert, update and delete lists. TrackingLines wraps the mapped line collection and
 * records removed lines, so the change-list methods can delete them. OnLoaded builds
 * EtpInformation from a loaded EtpDetails entity. PrepareForInsert and PrepareForUpdate copy
 * EtpInformation back into an entity and push Lines into the mapped collection.
 * GetChangeListForUpdate deletes the ETP entity once its value object has been cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public partial class EmployeePaymentSummary : ISAPIEmployeePaymentSummary, IAggregateRoot, ILoadable
    {
        /// <summary>
        /// Chains to this() first, so the line collection and event subscription exist before Copy
        /// overwrites the state.
        /// </summary>
        protected EmployeePaymentSummary(EmployeePaymentSummary source)
            : this()
        {
            Copy(source);
        }

        public override int Id
        {
            get { return RecordID; }
        }

        private EntityTrackingCollection<IReportableEmployeePaymentSummaryField, ISAPIReportableEmployeePaymentSummaryField, ReportableEmployeePaymentSummaryField> _lines;
        public EntityTrackingCollection<IReportableEmployeePaymentSummaryField, ISAPIReportableEmployeePaymentSummaryField, ReportableEmployeePaymentSummaryField> TrackingLines
        {
            get
            {
                if (_lines == null)
                {
                    // Created once, on first access, from the mapped collection's contents; later
                    // reads reuse it. Reading ReportableEmployeePaymentSummaryField here can
                    // trigger a lazy load.
                    _lines = new EntityTrackingCollection<IReportableEmployeePaymentSummaryField, ISAPIReportableEmployeePaymentSummaryField, ReportableEmployeePaymentSummaryField>(
                        ReportableEmployeePaymentSummaryField.Cast<IReportableEmployeePaymentSummaryField>());
                }
                return _lines;
            }
        }

        public IList<IReportableEmployeePaymentSummaryField> Lines
        {
            // Returns the same tracking instance, so additions and removals made through Lines are
            // recorded in TrackingLines.Removed.
            get { return TrackingLines; }
        }

        public IEtpDetails EtpInformation
        {
            get { return _etpDetailsVO; }
            set { _etpDetailsVO = value; }
        }

        public ISAPIEmployeePaymentSummary Clone()
        {
            return new EmployeePaymentSummary(this);
        }

        protected void Copy(EmployeePaymentSummary other)
        {
            CopyEntity(other);
            // Reading other.TrackingLines creates the source's tracking collection if it does not
            // exist yet.
            _lines = other.TrackingLines.Clone();
            if (other.EtpInformation != null)
            {
                // The cast assumes the value object is an EtpDetailsVO; any other IEtpDetails
                // implementation throws InvalidCastException here.
                EtpInformation = ((EtpDetailsVO)other.EtpInformation).Clone();
            }
        }

        public void OnLoaded()
        {
            // Reading EtpDetails can lazy load it. Without an ETP entity, EtpInformation is left
            // unchanged.
            if (EtpDetails != null)
            {
                var etpDetailsVO = new EtpDetailsVO();
                SetupEtpDetailsVOFromEntity(etpDetailsVO, EtpDetails);
                EtpInformation = etpDetailsVO;
            }
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var nonNewLines = new List<IPersistable>();
            // Reading Lines initializes _lines, so the direct use of _lines.Removed on the next
            // line does not meet null.
            nonNewLines.AddRange(Lines.Where(l => !l.IsNew).Cast<IPersistable>());
            nonNewLines.AddRange(_lines.Removed.Cast<IPersistable>());

            var etpDetails = new List<IPersistable>();
            if (EtpDetails != null)
            {
                etpDetails.Add(EtpDetails);
            }

            // Existing and removed lines are not added themselves; only what each returns from its
            // own GetListForAttach is appended, after the ETP entity.
            foreach (var tracker in nonNewLines)
            {
                etpDetails.AddRange(tracker.GetListForAttach());
            }

            return base.GetListForAttach().Concat(etpDetails);
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var toUpdate = new List<IPersistable>();
            // The summary itself is always deleted. Lines that are new are skipped because they
            // are not stored yet; removed lines still add their delete change lists.
            var toDelete = new List<IPersistable> { this };
            foreach (var line in TrackingLines)
            {
                if (line.IsNew) continue;
                var changes = (line as IPersistable).GetChangeListForDelete();
                toUpdate.AddRange(changes.ItemsToInsert);
                toDelete.AddRange(changes.ItemsToDelete);
            }

            foreach (var removeLine in TrackingLines.Removed)
            {
                var changes = (removeLine as IPersistable).GetChangeListForDelete();
                toUpdate.AddRange(changes.ItemsToInsert);
                toDelete.AddRange(changes.ItemsToDelete);
            }

            return new ChangeList<IPersistable>(toUpdate, toDelete)
                .MergeWith(base.GetChangeListForDelete());
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            if (EtpInformation != null)
            {
                // With no ETP entity yet, a new one is created and assigned, which also resets
                // EtpDetailsId. Otherwise the existing entity is refreshed in place.
                if (EtpDetails == null)
                {
                    var etpDetailsEntity = new EtpDetails();
                    FillEtpDetailsEntityFromVO(etpDetailsEntity, EtpInformation);
                    EtpDetails = etpDetailsEntity;
                }
                else
                {
                    FillEtpDetailsEntityFromVO(EtpDetails, EtpInformation);
                }
            }
            foreach (var newLine in Lines)
            {
                ReportableEmployeePaymentSummaryField.Add((ReportableEmployeePaymentSummaryField)newLine);
                ((IPersistable)newLine).PrepareForUpdate();
            }
            // Removed lines are taken out of the mapped collection only if it still contains them.
            foreach (var removedLine in TrackingLines.Removed)
            {
                if (ReportableEmployeePaymentSummaryField.Contains((ReportableEmployeePaymentSummaryField)removedLine))
                    ReportableEmployeePaymentSummaryField.Remove((ReportableEmployeePaymentSummaryField)removedLine);
            }
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            var insertList = new List<IPersistable>();
            var deleteList = new List<IPersistable>();

            if (EtpDetails != null)
            {
                // A RecordID below 1 marks an ETP entity that is not stored yet, so it is
                // inserted.
                if (EtpDetails.RecordID < 1)
                {
                    insertList.Add(EtpDetails);
                }
                // A cleared value object means the ETP row is deleted. Setting EtpDetails to null
                // also sets EtpDetailsId to null.
                if (EtpInformation == null)
                {
                    deleteList.Add(EtpDetails);
                    EtpDetails = null;
                }
            }
            // New lines add their insert lists; existing lines add both halves of their update
            // change lists.
            foreach (var line in _lines)
            {
                if (line.IsNew)
                {
                    var changeList = (line as IPersistable).GetChangeListForInsert();
                    insertList.AddRange(changeList.ItemsToInsert);
                }
                else
                {
                    var changeList = (line as IPersistable).GetChangeListForUpdate();
                    insertList.AddRange(changeList.ItemsToInsert);
                    deleteList.AddRange(changeList.ItemsToDelete);
                }
            }
            foreach (var removedLine in _lines.Removed)
            {
                var changeList = (removedLine as IPersistable).GetChangeListForDelete();
                insertList.AddRange(changeList.ItemsToInsert);
                deleteList.AddRange(changeList.ItemsToDelete);
            }
            return new ChangeList<IPersistable>(insertList, deleteList)
                    .MergeWith(base.GetChangeListForUpdate());
        }

        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            if (EtpInformation != null)
            {
                // On insert, a new ETP entity is always built from the value object, and it
                // replaces any EtpDetails already referenced.
                var etpDetails = new EtpDetails();
                FillEtpDetailsEntityFromVO(etpDetails, EtpInformation);
                EtpDetails = etpDetails;
            }

            foreach (var line in Lines)
            {
                ReportableEmployeePaymentSummaryField.Add((ReportableEmployeePaymentSummaryField)line);
                ((ReportableEmployeePaymentSummaryField)line).PrepareForInsert();
            }
        }

        private void FillEtpDetailsEntityFromVO(EtpDetails etpDetailsEntity, IEtpDetails etpDetailsVO)
        {
            // The DeathBenefit enum is stored as its integer value. EtpCode is stored as its enum
            // name through ToString, and is left untouched when the value object has no code.
            etpDetailsEntity.DeathBenefit = (int)etpDetailsVO.DeathBenefit;
            etpDetailsEntity.IsFromEarlyIncomeYear = etpDetailsVO.IsFromEarlyIncomeYear;
            etpDetailsEntity.IsTransitional = etpDetailsVO.IsTransitional;
            etpDetailsEntity.PaymentDate = etpDetailsVO.PaymentDate;
            if (etpDetailsVO.EtpCode.HasValue)
                etpDetailsEntity.EtpCode = etpDetailsVO.EtpCode.ToString();
        }

        private void SetupEtpDetailsVOFromEntity(IEtpDetails etpDetailsVO, EtpDetails etpDetailsEntity)
        {
            etpDetailsVO.DeathBenefit = (DeathBenefitType)etpDetailsEntity.DeathBenefit;
            etpDetailsVO.IsFromEarlyIncomeYear = etpDetailsEntity.IsFromEarlyIncomeYear;
            etpDetailsVO.IsTransitional = etpDetailsEntity.IsTransitional;
            etpDetailsVO.PaymentDate = etpDetailsEntity.PaymentDate;
            if (!string.IsNullOrEmpty(etpDetailsEntity.EtpCode))
            {
                EtpCodeType value;
                // The TryParse result is ignored. Text that does not parse leaves value at
                // default(EtpCodeType), and that default is assigned.
                Enum.TryParse(etpDetailsEntity.EtpCode, out value);
                etpDetailsVO.EtpCode = value; 
            }
        }
    }
}
