/*
 * Extends Amount with setters so the wrapped value can be written back to its source as well as
 * read.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
	[Serializable]
	public class MutableAmount : Amount, IMutableAmount
	{
		[NonSerialized]
		private Action<decimal> _localAmountMutator;
		[NonSerialized]
		private Action<decimal?> _foreignAmountMutator;

		public MutableAmount()
		{

		}

		public new decimal Value
		{
		    get
		    {
		        return base.Value;
		    }
		    set
			{
				// For a foreign-currency amount the value written is the foreign figure; the local
				// figure is then derived as foreign times rate, with a missing rate taken as 1,
				// rounded to two places, e.g. 10 at rate 1.5 stores 15.00 locally; a null foreign
				// read-back stores 0.
				if (this.IsForeignCurrencyAmount)
				{
					this.ForeignAmountMutator(value);
					this.LocalAmountMutator(this.ForeignAmountAccessor() == null
						? 0m
						: VALNEVIK.Huxley.Utilities.RoundingUtility.Round(this.ForeignAmountAccessor().Value * (this.CurrencyExchangeRate ?? 1), 2));
				}
				else
				{
					// Without a setter the write is dropped silently.
					if (LocalAmountMutator != null)
					{
						this.LocalAmountMutator(value);
					}
				}
			}
		}

		public Action<decimal> LocalAmountMutator { get { return _localAmountMutator; } set { _localAmountMutator = value; } }

		protected Action<decimal?> ForeignAmountMutator { get { return _foreignAmountMutator; } set { _foreignAmountMutator = value; } }

		#region Constructors

		public MutableAmount(Func<decimal> getter, Action<decimal> setter) : base(getter)
		{
			this.LocalAmountMutator = setter;
		}

		#endregion

		#region public methods

		public override string ToString()
		{
			return this.Value.ToString();
		}
		#endregion

		public override void InitialiseMutableAmountFuncs(Func<decimal> localAmountAccessor, Action<decimal> localAmountMutator)
		{
			LocalAmountAccessor = localAmountAccessor;
			LocalAmountMutator = localAmountMutator;
		}
	}
}
