/*
 * A serializable collection of journal lines tied to a journal transaction. It fills itself from
 * that transaction's lines and points each child back at the parent.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using System;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class JournalLineCollection : BusinessObjectForeignKeyCollection<IJournalTransaction, IJournalLine>
    {
        public JournalLineCollection()
            : base()
        { }

        public JournalLineCollection(IJournalTransaction parent)
            : base(parent)
        { }

        protected override void InitializeList(IJournalTransaction parent)
        {
            // Casts the parent to JournalTransaction, so any other IJournalTransaction
            // implementation throws InvalidCastException here.
            foreach (JournalLine line in ((JournalTransaction)parent).JournalLine)
            {
                Add(line);
            }
        }

        protected override void UpdateForeignKey(IJournalTransaction parent, IJournalLine child)
        {
            // Sets the child's JournalParent, which is the foreign-key link this collection keeps.
            child.JournalParent = parent;
        }
    }
}
