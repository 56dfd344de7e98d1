/*
 * Marks a general accounting event line as an adjustment through type code 38, which the
 * constructor sets and the static type id repeats.
 */
using VALNEVIK.Huxley.Utilities.Attributes;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [System.Serializable]
    public class GeneralAccountingEventAdjustmentLine : GeneralAccountingEventLine
    {
		#region Constructors

		public GeneralAccountingEventAdjustmentLine()
        {
			_Type = 38;
		}

		/// <summary>
		/// Chains to this() so the type code is set before the loaders are stored.
		/// </summary>
		public GeneralAccountingEventAdjustmentLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		/// <summary>
		/// Same value as the constructor's _Type, and it hides the base field.
		/// </summary>
		[System.NonSerialized]
        public static new int GeneralAccountingEventAdjustmentLine_TypeId = 38;
    }
}
