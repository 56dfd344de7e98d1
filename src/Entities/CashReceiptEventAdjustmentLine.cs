namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;

	using VALNEVIK.Huxley.API.Entities.Lines;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.Services.API.Events;

	using Microsoft.CSharp.RuntimeBinder;

	/// <summary>
	/// 
	/// Business Entity for an adjustment line of a cash receipt event.
	/// 
	/// It provides the extra behavior such as cloning and
	/// creating the entity from dynamic input
	/// </summary>
	[Serializable]
	public class CashReceiptEventAdjustmentLine : CashReceiptEventLineBase,  ISAPICashReceiptEventAdjustmentLine
	{
		/// <summary>
		/// This is the ID that registers this class with respect to the Business Engine 
		/// which will submit commands to manipulate this entity
		/// </summary>
		[NonSerialized]
		public static int CashReceiptEventAdjustmentLine_TypeId = 36;
	
		/// <summary>
		/// Constructor for the CashReceiptEventAdjustmentLine domain object 
		/// </summary>
		public CashReceiptEventAdjustmentLine()
			: base()
		{
			// The type code is written here as a literal and must stay equal to
			// CashReceiptEventAdjustmentLine_TypeId; changing one without the other gives this
			// entity two different type codes.
			this._Type = 36;
		}

		/// <summary>
		/// Constructor for the CashReceiptEventAdjustmentLine domain object 
		/// with Lazy Loading support Called from Entity Framework
		/// </summary>
		public CashReceiptEventAdjustmentLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			// These are stored after this() has already set the type, so an entity built by Entity
			// Framework carries the same type code as one built with new.
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}
	
		/// <summary>
		/// This constructor will allow us to perform a deep copy of the object
		/// </summary>
		/// <param name="other"></param>
		protected CashReceiptEventAdjustmentLine(CashReceiptEventAdjustmentLine other)
			: this()
		{
			// The copy runs after this() so the copied state is laid over a freshly typed instance
			// rather than replaced by the constructor's defaults.
			this.Copy(other);
		}
	
		/// <summary>
		/// Clone the business entity as an interface without exposing internal properties
		/// </summary>
		/// <returns>The new instance of the ISAPICashReceiptEventAdjustmentLine</returns>
		public override ISAPICashReceiptEventLineBase Clone()
		{
			// The copy constructor is protected, so Clone is the public way to duplicate the line;
			// the result has the runtime type of this class.
			return new CashReceiptEventAdjustmentLine(this);
		}
	
		/// <summary>
		/// Create an instance of the CashReceiptEventAdjustmentLine domain object from the dynamic input passed to it.
		/// </summary>
		/// <param name="newDynamicObject">A dynamic input object.</param>
		/// <param name="taxTransaction">An instance of TaxTransaction class.</param>
		/// <returns>An instance of the CashReceiptEventAdjustmentLine domain object.</returns>
		public new static CashReceiptEventAdjustmentLine CreateFromDynamic(dynamic newDynamicObject, TaxTransaction taxTransaction)
		{
			// Only the shared base fields are filled from the dynamic input; this class adds no
			// fields of its own to read.
			var newCashReceiptEventAdjustmentLine = new CashReceiptEventAdjustmentLine();
			
			// A member missing from the dynamic input surfaces here as a runtime binder error, not
			// at compile time.
			CashReceiptEventLineBase.CreateFromDynamic(newCashReceiptEventAdjustmentLine, newDynamicObject, taxTransaction);
	
			return newCashReceiptEventAdjustmentLine;
		}
	}//End of Business Entity Class
}//End of namespace
