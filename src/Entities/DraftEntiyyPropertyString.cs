/*
 * Stores a string of up to 255 characters, as declared by the StringLength annotation, as a draft
 * entity property mapped to the ValueString column. Every constructor chains to the parameterless
 * one, so _Type is always 2, the same code as DraftEntiyyPropertyString_TypeId. Value and
 * ValueString share a setter that notifies and forces change detection only when the text changes.
 * CreateFromDynamic writes the field directly.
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
    public class DraftEntiyyPropertyString : DraftEntityProperty, IDataProperty<string>
    {
        private string _ValueString;

        public DraftEntiyyPropertyString(string name, string value) : this()
        {
            Name = name;
            // This goes through the ValueString setter. Passing null matches the unset field and
            // raises no notifications.
            Value = value;

        }

        public DraftEntiyyPropertyString(DraftEntiyyPropertyString other) : this()
        {
            CopyEntity(other);
        }

        public string Value
        {
            get { return ValueString; }
            set { ValueString = value; }
        }

        public override DraftEntityProperty Clone()
        {
            return new DraftEntiyyPropertyString(this);
        }

        public static DraftEntityProperty CreateFromDynamic(dynamic draftEntityProperty)
        {
            var newDraftEntityProperty = new DraftEntiyyPropertyString();
            newDraftEntityProperty = DraftEntityProperty.CreateFromDynamic(draftEntityProperty, newDraftEntityProperty);
            // Assigning _ValueString bypasses the setter, so no change notifications fire. The
            // length limit is not checked here, and the dynamic member lookup throws at run time
            // if ValueString is missing.
            newDraftEntityProperty._ValueString = draftEntityProperty.ValueString;
            return newDraftEntityProperty;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public DraftEntiyyPropertyString() : base()
        {
            _Type = 2;
            

        }

        /// <summary>
        /// Constructor for lazy load handling.
        /// </summary>
        /// <param name="lazyLoader">Lazy loader service instance</param>
        public DraftEntiyyPropertyString(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #region Class Property Declarations

        /// <summary>
        /// The string value of the property
        /// </summary>
        [Column("ValueString")]
        [Mapped()]
        [StringLength(255)]
        public string ValueString
        {
            get
            {
                return _ValueString;
            }
            set
            {
                // String != compares contents, so assigning equal text from a different string
                // instance is not a change. Going from null to "" is a change and notifies.
                if (_ValueString != value)
                {
                    SendPropertyChanging();
                    _ValueString = value;
                    SendPropertyChanged("ValueString");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion

        [System.NonSerialized]
        public static int DraftEntiyyPropertyString_TypeId = 2;
    }
}
