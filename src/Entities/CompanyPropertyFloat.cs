/*
 * Stores a named company property holding a nullable double, as discriminator 3. Value forwards to
 * ValueFloat, so both share one change-notifying setter. Clone copies through the copy
 * constructor, which fixes the discriminator before CopyEntity runs.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// CompanyProperty_Float business object.
	/// </summary>
	[Serializable]
	public class CompanyPropertyFloat : CompanyProperty, ICompanyPropertyFloat
	{
		[NonSerialized]
		public static int CompanyPropertyFloat_TypeId = 3;

		private Nullable<double> _ValueFloat;
		/// <summary>
		/// Value if property type Float.
		/// </summary>
		/// <returns>System.Double. The property value.</returns>
		[MappedAttribute()]
		[Column("ValueFloat")]
		public Nullable<double> ValueFloat
		{
			get { return _ValueFloat; }
			set
			{
				// NaN never equals itself, so assigning NaN over NaN still raises both events and
				// calls ForceDetectChanges.
				if (_ValueFloat != value)
				{
					this.SendPropertyChanging();
					_ValueFloat = value;
					this.SendPropertyChanged("ValueFloat");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		public CompanyPropertyFloat() {
			// Overwrites the base default of 6, after which a Type assignment other than 3 throws.
			_Type = 3;
		}

        public CompanyPropertyFloat(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
				// _ForceDetectChanges stays null until SetServices runs, and SetServices keeps
				// these two services because it only fills fields that are null.
				_LazyLoader = lazyLoader;
				_LoadInvoker = loadInvoker;
		}
		
		public CompanyPropertyFloat(string name, double value)
			: this()
		{
			this.Name = name;
			this.Value = value;
		}

		/// <summary>
		/// Copy Constructor.
		/// </summary>
		public CompanyPropertyFloat(CompanyPropertyFloat other)
			: this()
		{
			CopyEntity(other);
		}

		public double? Value
		{
			get { return ValueFloat; }
			set { ValueFloat = value; }
		}

		public override ISAPICompanyProperty Clone()
		{
			// Returns an independent copy instead of calling the base version, which throws.
			return new CompanyPropertyFloat(this);
		}
	}
}
