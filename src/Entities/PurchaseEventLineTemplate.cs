/*
 * Purchase event line template that adds a unit count and a unit of measure to the financial line
 * template fields and marks itself with type code 11. UnitCount is checked against a SQL decimal
 * of precision 19 and scale 6 before it is stored. Both setters notify and force change detection
 * only when the value differs. Cloning goes through the protected copy constructor, which
 * delegates to the base Copy.
 */
using VALNEVIK.Huxley.API;
using System.Data.SqlTypes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
[System.Serializable]
public class PurchaseEventLineTemplate: PurchaseEventFinancialLineTemplate, VALNEVIK.Huxley.Services.API.Events.ISAPIPurchaseEventLineTemplate
{
	[System.NonSerialized()] public static int PurchaseEventLineTemplate_TypeId = 11;

	private decimal? _UnitCount;
	private string _UnitOfMeasure;
	
#region Constructors
public PurchaseEventLineTemplate(): base() { 
			_Type = 11;
}

public PurchaseEventLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
	}
#endregion

#region Properties

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("UnitCount")]
		public decimal? UnitCount
		{
			get { return _UnitCount; } 
			set
			{
				if (_UnitCount != value)
				{
					if (value != null)
					{
						try
						{
							// The converted value is discarded; the call only checks that the
							// number fits 19 digits with 6 after the point, which leaves 13 before
							// it, so 12345678901234 (14 digits) fails and the old value is kept.
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							// Any conversion failure is rethrown as HuxleyDataException with
							// HX_DecimalPrecision and wraps the original exception.
							throw new HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.HX_DecimalPrecision, ex);
						}
					}
															this.SendPropertyChanging();
					_UnitCount = value;
					
					
 this.SendPropertyChanged("UnitCount");
					
											((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("UnitOfMeasure")]
		[StringLength(5)]
		public string UnitOfMeasure
		{
			get { return _UnitOfMeasure; } 
			set
			{
				if (_UnitOfMeasure != value)
				{
																	this.SendPropertyChanging();
					_UnitOfMeasure = value;
					
					
 this.SendPropertyChanged("UnitOfMeasure");
					
											((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

#endregion

		#region Protected/Internal Constructors
		
		protected PurchaseEventLineTemplate(PurchaseEventLineTemplate other)
			: this() 
		{
			Copy(other);
		}

		#endregion

		#region Copy
		
		protected void Copy(PurchaseEventLineTemplate other)
		{
			base.Copy(other);
		}

		#endregion Copy
		
		/// <summary>
		/// Returns a new template that Copy fills through the protected copy constructor, with its
		/// type set to 11.
		/// </summary>
		public override VALNEVIK.Huxley.Services.API.Templates.ISAPIPurchaseEventLineTemplateBase Clone() { return new PurchaseEventLineTemplate(this); }
}

}
