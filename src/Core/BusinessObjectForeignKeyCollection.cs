/*
 * Holds a parent's child business objects. When built with a parent, it fills itself through
 * InitializeList. Each child inserted is passed with that parent to the derived class's
 * UpdateForeignKey.
 */
using System;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    [Serializable]
    public abstract class BusinessObjectForeignKeyCollection<TParentInterface, TChildInterface> : Collection<TChildInterface>
        where TChildInterface : IBusinessObject
    {
        private readonly TParentInterface _parent;

        protected abstract void UpdateForeignKey(TParentInterface parent, TChildInterface child);

        protected abstract void InitializeList(TParentInterface parent);
        
        internal BusinessObjectForeignKeyCollection()
        {
            
        }

        internal BusinessObjectForeignKeyCollection(TParentInterface parent)
        {
            _parent = parent;
            // Runs before any derived constructor body, so an override can't rely on fields that
            // constructor sets.
            InitializeList(parent);
        }

        /// <summary>
        /// Add and Insert both come here, but replacing an item through the indexer does not, so it
        /// skips UpdateForeignKey.
        /// </summary>
        protected override void InsertItem(int index, TChildInterface item)
        {
            base.InsertItem(index, item);
            UpdateForeignKey(_parent, item);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
        }
    }
}
