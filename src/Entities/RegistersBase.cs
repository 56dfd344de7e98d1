/*
 * Base for business objects that own a collection of register rows and present them as value
 * objects. Derived classes supply delegates that reach the row collection and convert rows. The
 * value-object list is built lazily from those rows, and copies deep-clone both lists. The
 * persistence hooks put every row on the attach list and on the delete list.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public abstract class RegistersBase<TVoPublic, TVoImplementation, TRegisterDataEntity> : BusinessObject
        where TVoImplementation : TVoPublic, ICloneable<TVoImplementation>
        where TRegisterDataEntity : class, ICloneable<TRegisterDataEntity>
    {
        // Must be provided by derived class:
        protected Func<ICollection<TRegisterDataEntity>> _dataEntityGetter;
        
        protected Func<TRegisterDataEntity, TVoPublic> _dataEntityToValueObjectTransform;
        protected Func<TVoPublic, TRegisterDataEntity> _voToDataEntityTransform;

        protected Action<TVoPublic, TRegisterDataEntity> _voToDataEntityMapper;

        /// <summary>
        /// This cache of value objects stays null until Registers is first read or Copy runs.
        /// </summary>
        protected IList<TVoPublic> _registers;

        protected virtual void Copy(RegistersBase<TVoPublic, TVoImplementation, TRegisterDataEntity> other)
        {
            CopyEntity(other);
            
            // _registers must be a new list before CopyRegisterVoList runs, because that method
            // appends to it. The other object's rows are cloned into this object's own collection,
            // so _dataEntityGetter must already be set.
            _registers = new List<TVoPublic>();
            CopyRegisterVoList(other.Registers);

            CopyRegisterDbEntityList(other._dataEntityGetter());
        }

        private void CopyRegisterDbEntityList(ICollection<TRegisterDataEntity> registers)
        {
            _dataEntityGetter().AddRange(registers.Select(r => r.Clone()));
        }

        private void CopyRegisterVoList(IEnumerable<TVoPublic> registers)
        {
            foreach (TVoPublic r in registers)
            {
                // The cast to TVoImplementation gives access to its Clone; a register from another
                // TVoPublic implementation throws InvalidCastException.
                _registers.Add((TVoPublic)((TVoImplementation)r).Clone());
            }
        }

        public virtual IEnumerable<TVoPublic> Registers
        {
            get
            {
                if (_registers == null)
                {
                    // The list is built once from the rows, so rows added to the collection later
                    // do not appear in this cached list.
                    _registers = new List<TVoPublic>(_dataEntityGetter().Select(r => _dataEntityToValueObjectTransform(r)));
                }
                return _registers;
            }
        }

        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var list = new List<IPersistable>();
            foreach (var dataEntity in _dataEntityGetter())
            {

                // Each row must implement IPersistable, or this cast throws.
                IPersistable persistable = (IPersistable)dataEntity;
                list.Add(persistable);
            }
            return base.GetListForAttach().Concat(list);
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var added = new List<IPersistable>();
            var removed = new List<IPersistable>();
            // Deleting the object also deletes every register row, and nothing is inserted.
            removed.AddRange(_dataEntityGetter().Cast<IPersistable>());
            
            return base.GetChangeListForDelete().MergeWith(new ChangeList<IPersistable>(added, removed));
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
        }
    }
}
