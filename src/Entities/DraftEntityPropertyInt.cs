/*
 * Stores an int as a draft entity property mapped to the ValueInt column. Every constructor chains
 * to the parameterless one, so _Type is always 1, the same code as DraftEntityPropertyInt_TypeId.
 * Value and ValueInt share a setter that notifies listeners and forces change detection only on a
 * real change. CreateFromDynamic sets the backing field directly after the base CreateFromDynamic
 * runs.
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
    public class DraftEntityPropertyInt : DraftEntityProperty, IDataProperty<int>
    {
        private int _ValueInt;

        public DraftEntityPropertyInt(string name, int value) : this()
        {
            Name = name;
            // This routes through the ValueInt setter. A value of 0 equals the default field, so
            // no notifications fire.
            Value = value;

        }

        public DraftEntityPropertyInt(DraftEntityPropertyInt other) : this()
        {
            CopyEntity(other);
        }

        public int Value
        {
            get { return ValueInt; }
            set { ValueInt = value; }
        }

        public override DraftEntityProperty Clone()
        {
            return new DraftEntityPropertyInt(this);
        }

        public static DraftEntityProperty CreateFromDynamic(dynamic eventProperty)
        {
            var draftEntityProperty = new DraftEntityPropertyInt();
            draftEntityProperty = DraftEntityProperty.CreateFromDynamic(eventProperty, draftEntityProperty);
            // Direct field assignment means no change notifications while building. The dynamic
            // conversion of ValueInt is checked at run time, so a value with no implicit
            // conversion to int, such as a long, throws.
            draftEntityProperty._ValueInt = eventProperty.ValueInt;
            return draftEntityProperty;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public DraftEntityPropertyInt() : base()
        {
            _Type = 1;
            

        }

        /// <summary>
        /// Constructor for lazy load handling.
        /// </summary>
        /// <param name="lazyLoader">Lazy loader service instance</param>
        public DraftEntityPropertyInt(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #region Class Property Declarations

        /// <summary>
        /// The integer value of the property
        /// </summary>
        [Column("ValueInt")]
        [Mapped()]
        public int ValueInt
        {
            get
            {
                return _ValueInt;
            }
            set
            {
                // For example, setting 5 over 5 does nothing. Setting 6 over 5 raises changing,
                // stores 6, raises changed for "ValueInt" and forces change detection.
                if (_ValueInt != value)
                {
                    SendPropertyChanging();
                    _ValueInt = value;
                    SendPropertyChanged("ValueInt");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion

        [System.NonSerialized]
        public static int DraftEntityPropertyInt_TypeId = 1;
    }
}
