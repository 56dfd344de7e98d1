/*
 * Stores a boolean as a draft entity property mapped to the ValueBool column. Every constructor
 * chains to the parameterless one, so _Type is always 4, the same code as
 * DraftEntityPropertyBool_TypeId. Writes through Value or ValueBool share one setter that acts
 * only on a real change: it raises changing and changed notifications and forces change detection.
 * CreateFromDynamic writes the backing field directly.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [System.Serializable()]
    public class DraftEntityPropertyBool : DraftEntityProperty, IDataProperty<bool>
    {
        private bool _ValueBool;

        public DraftEntityPropertyBool(string name, bool value) : this()
        {
            Name = name;
            // This goes through the ValueBool setter. Passing false raises no notifications,
            // because the field already holds false.
            Value = value;

        }

        public DraftEntityPropertyBool(DraftEntityPropertyBool other) : this()
        {
            CopyEntity(other);
        }

        public bool Value
        {
            get { return ValueBool; }
            set { ValueBool = value; }
        }

        public override DraftEntityProperty Clone()
        {
            // The copy constructor first runs the parameterless constructor, so the clone has its
            // _Type set before CopyEntity runs.
            return new DraftEntityPropertyBool(this);
        }

        public static DraftEntityProperty CreateFromDynamic(dynamic draftEntityProperty)
        {
            var newDraftEntityProperty = new DraftEntityPropertyBool();
            newDraftEntityProperty = DraftEntityProperty.CreateFromDynamic(draftEntityProperty, newDraftEntityProperty);
            // This assigns the field, not the property, so building from dynamic data fires no
            // change notifications. The member lookup is bound at run time and throws if ValueBool
            // is missing or cannot convert to bool.
            newDraftEntityProperty._ValueBool = draftEntityProperty.ValueBool;
            return newDraftEntityProperty;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public DraftEntityPropertyBool() : base()
        {
            _Type = 4;
            

        }

        /// <summary>
        /// Constructor for lazy load handling.
        /// </summary>
        /// <param name="lazyLoader">Lazy loader service instance</param>
        public DraftEntityPropertyBool(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #region Class Property Declarations

        /// <summary>
        /// The boolean value of the property
        /// </summary>
        [Column("ValueBool")]
        [Mapped()]
        public bool ValueBool
        {
            get
            {
                return _ValueBool;
            }
            set
            {
                // Setting true when the field is already true does nothing. Changing is raised
                // before the assignment, so listeners still see the old value, and changed is
                // raised after it.
                if (_ValueBool != value)
                {
                    SendPropertyChanging();
                    _ValueBool = value;
                    SendPropertyChanged("ValueBool");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion

        [System.NonSerialized]
        public static int DraftEntityPropertyBool_TypeId = 4;
    }
}
