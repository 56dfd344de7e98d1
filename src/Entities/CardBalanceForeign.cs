/*
 * Exposes the generated foreign-balance entity through its contract: Id returns RecordID, and two
 * read-only properties pass through CurrentBalanceForeign and ForeignCurrencyId. Clone uses the
 * protected copy constructor, which runs the parameterless constructor before the base class
 * CopyEntity fills it.
 */
using System;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using System.Xml.Serialization;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public partial class CardBalanceForeign : BusinessObject, IBusinessEntity
	{
		#region Contract Members

		public override int Id
		{
			get { return RecordID; }
		}

	    public decimal CurrentBalanceForeignValue
	    {
		    get { return CurrentBalanceForeign; }
	    }

	    public int ForeignCurrencyIdValue
	    {
            get { return ForeignCurrencyId; }
	    }

		#endregion

		#region Clone

		protected CardBalanceForeign(CardBalanceForeign source) : this()
		{
			this.Copy(source);
		}

		protected void Copy(CardBalanceForeign other)
		{
			CopyEntity(other);
		}

		public Huxley.Services.API.Entities.ISAPICardBalanceForeign Clone()
		{
			return new CardBalanceForeign(this);
		}

		#endregion
	}
}
