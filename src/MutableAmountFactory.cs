/*
 * Creates a MutableAmount with no delegates and then wires its local getter and setter through
 * InitialiseMutableAmountFuncs.
 */
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
	public static class MutableAmountFactory
	{
		public static MutableAmount CreateMutableAmount(Func<decimal> localAmountAccessor, Action<decimal> localAmountMutator) 
		{
			var mutableAmount = new MutableAmount();
			mutableAmount.InitialiseMutableAmountFuncs(localAmountAccessor, localAmountMutator);
			return mutableAmount;
		}	
	}
}
