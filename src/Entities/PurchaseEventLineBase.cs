/*
 * Purchase event line that keeps its link to the owning PurchaseEvent consistent in both
 * directions. Assigning BusinessEvent removes the line from the old event's BusinessEventLine
 * collection, adds it to the new one, and copies the new event's RealId into
 * ParentBusinessEventId. Setters act only on a real change: they raise change notifications around
 * the write and then force change detection. Copies go through CopyEntity, and building from
 * dynamic data sets the parent id before BusinessEventLine fills the shared fields.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
[System.Serializable]
public class PurchaseEventLineBase: BusinessEventLine, VALNEVIK.Huxley.BusinessLayer.API.ILine<VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEvent>
									,VALNEVIK.Huxley.API.Core.ICloneable<PurchaseEventLineBase>
									,VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventLineBase
									,VALNEVIK.Huxley.BusinessLayer.API.IDescriptionLine
									,VALNEVIK.Huxley.BusinessLayer.API.IOrderedLine
{
	/// <summary>
	/// Type codes listed for purchase event lines; 10, which the default constructor assigns, is
	/// among them.
	/// </summary>
	[System.NonSerialized()] public static IEnumerable<int> PurchaseEventLineBase_TypeIds = new List<int>() { 10, 11, 13, 14, 15, 16, 31, 32, 40, 42, 67, 84 };

	private int? _ParentBusinessEventId;
	private VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEvent _BusinessEvent;
	
#region Constructors
public PurchaseEventLineBase(): base() {
			_BusinessEvent = null;
			_Type = 10;
 
}

/// <summary>
/// Entity Framework can inject these when it builds lines with lazy loading; the BusinessEvent
/// getter calls them before returning its field.
/// </summary>
public PurchaseEventLineBase(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
	}

#endregion

#region Properties

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("ParentBusinessEventId")]
		public int? ParentBusinessEventId
		{
			get { return _ParentBusinessEventId; } 
			set
			{
				// Equal values return early, so no notifications fire and change detection is not
				// forced.
				if (_ParentBusinessEventId != value)
				{
 this.SendPropertyChanging();
					_ParentBusinessEventId = value;
					
					
 this.SendPropertyChanged("ParentBusinessEventId");
					
											((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		[MappedAttribute()]
		public VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEvent BusinessEvent
		{
			// Loads the navigation on first access when a lazy loader was injected; without one
			// the getter returns whatever the field holds.
			get { 			_LazyLoader?.Load(this, "BusinessEvent");
			_LoadInvoker?.Invoke(_BusinessEvent); return _BusinessEvent; } 
			set
			{
				if (_BusinessEvent != value)
				{
										VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEvent  _oldValue = _BusinessEvent;
					 this.SendPropertyChanging();
					if (_oldValue != null)
					{
												 // The field is cleared before the old event's
												 // collection removes this line, so the line never
												 // points at an event whose collection no longer
												 // holds it.
												 _BusinessEvent = null ;
						
						 _oldValue.BusinessEventLine.Remove(this);
					}
					_BusinessEvent = value;
					if (value != null)
					{   
					 value.BusinessEventLine.Add(this);
					// The id is written straight to the field, so ParentBusinessEventId raises no
					// notification of its own and only BusinessEvent is reported; a null event
					// clears the id.
					_ParentBusinessEventId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)(value)).RealId;
					}
				else
					{
					_ParentBusinessEventId = null;
					}
 
 this.SendPropertyChanged("BusinessEvent");
					
											((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

#endregion

		#region Protected/Internal Constructors
		
		protected PurchaseEventLineBase(PurchaseEventLineBase source)
			: this() 
		{
			CopyEntity(source);
		}
		PurchaseEventLineBase VALNEVIK.Huxley.API.Core.ICloneable<PurchaseEventLineBase>.Clone() 
		{
			// The copy starts from a freshly defaulted instance, with type 10 and no event, and
			// CopyEntity then fills it from this line.
			return new PurchaseEventLineBase(this);
		}

		#endregion
		
		/// <summary>
		/// Derived line types override this to return their own copy; the base version throws
		/// NotSupportedException, and the ILine clone below goes through it.
		/// </summary>
		public virtual VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventLineBase Clone() { throw new System.NotSupportedException(); }
		
		public virtual void Reverse()
		{
			// Null amounts stay null and others change sign, so 12.50 becomes -12.50 and -3
			// becomes 3.
			Amount = Amount == null ? new decimal?() : -Amount;
			AmountForeign = AmountForeign == null ? new decimal?() : -AmountForeign;
		}
		VALNEVIK.Huxley.BusinessLayer.API.ILine VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.ILine>.Clone() 
		{
			return (VALNEVIK.Huxley.BusinessLayer.API.ILine)Clone();
		}	
		
		VALNEVIK.Huxley.BusinessLayer.API.ILineCollection VALNEVIK.Huxley.BusinessLayer.API.ILine.Parent
		{
			get { return this.Parent; }
			// A non-null collection that is not a PurchaseEvent throws InvalidCastException;
			// Parent is a separate auto-property and does not touch BusinessEvent or the parent
			// id.
			set { this.Parent = (VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEvent)value; }
		}

		public PurchaseEvent Parent { get; set; }
		
		/// <summary>
		/// Calls itsself in derived base
		/// </summary>
		protected void Copy(PurchaseEventLineBase other)
		{
			base.Copy((BusinessEventLine)other);
		}
		/// <summary>
        /// Same stuff are some BusinessEventLine - ideally you could abstract it out(tricky as set against different class type)
        /// </summary>
        protected static void CreateFromDynamic(PurchaseEventLineBase newPurchaseEventLineBase, dynamic eventLine, TaxTransaction taxTransaction)
        {
            // Read through dynamic binding, so a source without ParentBusinessEventId fails at run
            // time; the field is set directly, with no notifications.
            newPurchaseEventLineBase._ParentBusinessEventId = eventLine.ParentBusinessEventId;
            BusinessEventLine.CreateFromDynamic(newPurchaseEventLineBase, eventLine, taxTransaction);

            // does nothing further
        }

        /// <summary>
        /// Sets only the backing field; the event's line collection, ParentBusinessEventId,
        /// notifications and change detection are left as they are.
        /// </summary>
        public void UpdateParent(PurchaseEvent saleEvent)
        {
            _BusinessEvent = saleEvent;
        }
}

}
