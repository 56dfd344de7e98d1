/*
 * Stores a named company property holding a nullable bool, as the discriminator-4 subtype of
 * CompanyProperty. Value forwards to ValueBool, and Clone builds a new instance through the copy
 * constructor, which calls CopyEntity.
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
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// CompanyProperty_Bool business object.
	/// </summary>
	[Serializable]
	public class CompanyPropertyBool : CompanyProperty, ICompanyPropertyBool
	{
		/// <summary>
		/// Matches the _Type set by the default constructor, and 4 is among the ids in
		/// CompanyProperty_TypeIds.
		/// </summary>
		[NonSerialized]
		public static int CompanyPropertyBool_TypeId = 4;

		private Nullable<bool> _ValueBool;
		/// <summary>
		/// Value if property type Bool.
		/// </summary>
		/// <returns>System.Boolean. The property value.</returns>
		[MappedAttribute()]
		[Column("ValueBool")]
		public Nullable<bool> ValueBool
		{
			get { return _ValueBool; }
			set
			{
				// This is a lifted comparison, so null and false count as different and switching
				// between them raises both events.
				if (_ValueBool != value)
				{
					this.SendPropertyChanging();
					_ValueBool = value;
					this.SendPropertyChanged("ValueBool");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public CompanyPropertyBool()
		{
			// This runs after the base constructor has set 6, and any later Type assignment other
			// than 4 throws.
			_Type = 4;
		}

		public CompanyPropertyBool(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		public CompanyPropertyBool(string name, bool value)
			: this()
		{
			this.Name = name;
			// Both assignments go through the notifying setters, and ForceDetectChanges does
			// nothing yet because no service is attached.
			this.Value = value;
		}

		/// <summary>
		/// Copy Constructor.
		/// </summary>
		public CompanyPropertyBool(CompanyPropertyBool other)
			: this()
		{
			CopyEntity(other);
		}

		public bool? Value
		{
			get { return ValueBool; }
			set { ValueBool = value; }
		}

		public override ISAPICompanyProperty Clone()
		{
			return new CompanyPropertyBool(this);
		}
	}
}
