/*
 * Stores a double as a draft entity property mapped to the ValueFloat column. Every constructor
 * chains to the parameterless one, so _Type is always 3, the same code as
 * DraftEntityPropertyFloat_TypeId. Value and ValueFloat share one setter that raises changing and
 * changed notifications and forces change detection only when the number differs.
 * CreateFromDynamic fills the field without notifications.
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
    public class DraftEntityPropertyFloat : DraftEntityProperty, IDataProperty<double>
    {
        private double _ValueFloat;

        public DraftEntityPropertyFloat(string name, double value) : this()
        {
            Name = name;
            // This uses the ValueFloat setter. A value of 0.0 matches the default field, so
            // construction then raises no notifications.
            Value = value;

        }

        public DraftEntityPropertyFloat(DraftEntityPropertyFloat other) : this()
        {
            CopyEntity(other);
        }

        public double Value
        {
            get { return ValueFloat; }
            set { ValueFloat = value; }
        }

        public override DraftEntityProperty Clone()
        {
            return new DraftEntityPropertyFloat(this);
        }

        public static DraftEntityProperty CreateFromDynamic(dynamic eventProperty)
        {
            var draftEntityProperty = new DraftEntityPropertyFloat();
            draftEntityProperty = DraftEntityProperty.CreateFromDynamic(eventProperty, draftEntityProperty);
            // Writing _ValueFloat directly skips the setter's notifications. The dynamic lookup of
            // ValueFloat is resolved at run time and throws if that member is absent.
            draftEntityProperty._ValueFloat = eventProperty.ValueFloat;
            return draftEntityProperty;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public DraftEntityPropertyFloat() : base()
        {
            _Type = 3;
            

        }

        /// <summary>
        /// Constructor for lazy load handling.
        /// </summary>
        /// <param name="lazyLoader">Lazy loader service instance</param>
        public DraftEntityPropertyFloat(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #region Class Property Declarations

        /// <summary>
        /// The floating point value of the property
        /// </summary>
        [Column("ValueFloat")]
        [Mapped()]
        public double ValueFloat
        {
            get
            {
                return _ValueFloat;
            }
            set
            {
                // This compares with !=, so switching between 0.0 and -0.0 counts as no change and
                // keeps the old sign. Assigning NaN over NaN notifies every time, because NaN
                // never equals itself.
                if (_ValueFloat != value)
                {
                    SendPropertyChanging();
                    _ValueFloat = value;
                    SendPropertyChanged("ValueFloat");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion

        [System.NonSerialized]
        public static int DraftEntityPropertyFloat_TypeId = 3;
    }
}
