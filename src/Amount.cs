/*
 * Wraps a money value that is read through delegates rather than stored: the local amount comes
 * from a getter, and an optional exchange rate and foreign currency id come from getters set by
 * SetCurrencyParameters. Value, equality, hashing, ordering and ToString all read the local
 * getter, so an Amount reflects what its source holds at the moment of the call. The delegate
 * fields are non-serialized, so a deserialized copy has no getters and reads as 0 until they are
 * supplied again.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
	[Serializable]
	public class Amount : IAmount, IComparable
	{
		protected readonly decimal? _explicitExchangeRate;

		[NonSerialized]
		private Func<decimal?> _exchangeRateAccessor;
		[NonSerialized]
		private Func<int?> _foreignCurrencyIdAccessor;
		[NonSerialized]
		private Func<decimal> _localAmountAccessor;
		[NonSerialized]
		private Func<decimal?> _foreignAmountAccessor;

		public Amount()
		{
		}

		#region Constructors

		public override bool Equals(object obj)
		{
		    Amount amount = obj as Amount;
			
                if (amount != null)
			    {
                    return this.Equals(amount);
			    }
			if (obj == null)
			{
				return false;
			}
			decimal objValue;
			
		    // Any other object is compared through its text form, e.g. the int 5 gives "5", parses
		    // as 5m, and equals an Amount whose getter returns 5; text that does not parse gives
		    // false.
		    if (Decimal.TryParse(obj.ToString(), out objValue))
				{
				    amount = new Amount(() => 
					    { 
						    return objValue;
					    });

                    return this.Equals(amount);
				}
                
			return false;
		}

		public bool Equals(Amount other)
		{
		    // Compares the current local values only; exchange rate and currency id play no part.
		    return this.LocalAmountAccessor() == other.LocalAmountAccessor();
		}

		/// <summary>
		/// The hash uses the local value only, as Equals does.
		/// </summary>
		public override int GetHashCode()
		{    
			 return this.Value.GetHashCode();
		}
		#endregion

		#region public methods

		public int CompareTo(object obj)
		{
			var amount = obj as Amount;
			if (amount == null)
			{
				throw new ArgumentException("Object is not an Amount object");
			}
			
		    // Orders by local value; an argument that is not an Amount, including null, raises
		    // ArgumentException.
		    return this.Value.CompareTo(amount.Value);
		}

		public override string ToString()
		{
			return this.Value.ToString();
		}

		#endregion

		#region public properties
        /// <summary>
        /// True only when a currency-id getter is set and it currently returns a value;
        /// MutableAmount uses this to choose how a written value is stored.
        /// </summary>
        protected bool IsForeignCurrencyAmount => this.ForeignCurrencyIdAccessor != null && this.ForeignCurrencyId.HasValue;

        public int? ForeignCurrencyId => this.ForeignCurrencyIdAccessor?.Invoke();

        /// <summary>
        /// If _explicitExchangeRate is null, then the exchange rate accessor is used.
        /// </summary>
        public decimal? CurrencyExchangeRate => this._explicitExchangeRate ?? (this.ExchangeRateAccessor?.Invoke());

	    /// <summary>
	    /// A missing getter yields 0 instead of throwing; ValueInLocalCurrency reads the same
	    /// getter the same way.
	    /// </summary>
	    public decimal Value => this.LocalAmountAccessor == null ? 0 : this.LocalAmountAccessor();

	    public decimal ValueInLocalCurrency => this.LocalAmountAccessor == null ? 0 : this.LocalAmountAccessor();

	    protected Func<decimal?> ExchangeRateAccessor { get { return _exchangeRateAccessor; } set { _exchangeRateAccessor = value; } }

		protected Func<int?> ForeignCurrencyIdAccessor { get { return _foreignCurrencyIdAccessor; } set { _foreignCurrencyIdAccessor = value; } }

		public Func<decimal> LocalAmountAccessor { get { return _localAmountAccessor; } set { _localAmountAccessor = value; } }

		protected Func<decimal?> ForeignAmountAccessor { get { return _foreignAmountAccessor; } set { _foreignAmountAccessor = value; } }
		#endregion

		#region protected methods
		public void SetCurrencyParameters(Func<decimal?> exchangeRateAccessor, Func<int?> foreignCurrencyIdAccessor)
		{
			this.ExchangeRateAccessor = exchangeRateAccessor;
			this.ForeignCurrencyIdAccessor = foreignCurrencyIdAccessor;
		}

		public void ResetCurrencyParameters()
		{
			this.ExchangeRateAccessor = null;
			this.ForeignCurrencyIdAccessor = null;
		}

		#endregion

		public Amount(Func<decimal> localAmountAccessor)
		{
			this.LocalAmountAccessor = localAmountAccessor;
		}

		/// <summary>
		/// Does nothing here; MutableAmount overrides it to wire both getter and setter, which is
		/// how MutableAmountFactory builds instances.
		/// </summary>
		public virtual void InitialiseMutableAmountFuncs(Func<decimal> localAmountAccessor, Action<decimal> localAmountMutator)
		{ 
		}
	}
}
