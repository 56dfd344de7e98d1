/*
 * Gives a transaction line its Id from RecordID and a Clone that builds a new instance through the
 * parameterless constructor and copies the entity values with CopyEntity; unlike the parent, it
 * has no child collection to duplicate.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

#nullable enable

    public partial class TimeSheetEntryTransactionLine
    {
        public override int Id => RecordID;

        protected TimeSheetEntryTransactionLine(TimeSheetEntryTransactionLine source) : this()
        {
            Copy(source);
        }

        protected void Copy(TimeSheetEntryTransactionLine other)
        {
            CopyEntity(other);
        }

        public ISAPITimeSheetEntryTransactionLine Clone()
        {
            return new TimeSheetEntryTransactionLine(this);
        }
    }

}
