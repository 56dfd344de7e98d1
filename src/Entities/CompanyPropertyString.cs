/*
 * Stores a named company property holding a string, as discriminator 2. Value is an alias for
 * ValueString, so both share the change check, the notifications and ForceDetectChanges. Clone and
 * the copy constructor produce a new CompanyPropertyString through CopyEntity.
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
	/// CompanyProperty_String business object.
	/// </summary>
	[Serializable]
	public class CompanyPropertyString : CompanyProperty, ICompanyPropertyString
	{
		[NonSerialized]
		public static int CompanyPropertyString_TypeId = 2;

		/// <summary>
		/// The 255-character limit is only declared by the StringLength attribute, and the setter
		/// accepts a string of any length.
		/// </summary>
		private string _ValueString;
		/// <summary>
		/// Value if property type String.
		/// </summary>
		/// <returns>System.String. The property value.</returns>
		[MappedAttribute()]
		[StringLength(255)]
		[Column("ValueString")]
		public string ValueString
		{
			get { return _ValueString; }
			set
			{
				// String != compares contents ordinally, so an equal string from another instance
				// is not a change, but null versus an empty string is.
				if (_ValueString != value)
				{
					this.SendPropertyChanging();
					_ValueString = value;
					this.SendPropertyChanged("ValueString");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		public CompanyPropertyString()
		{
			_Type = 2;
		}

        public CompanyPropertyString(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
				_LazyLoader = lazyLoader;
				_LoadInvoker = loadInvoker;
		}
		
		public CompanyPropertyString(string name, string value)
			: this()
		{
			this.Name = name;
			// Here value may be null, and since the field starts as null, assigning null raises no
			// events.
			this.Value = value;
		}

		/// <summary>
		/// Copy Constructor.
		/// </summary>
		public CompanyPropertyString(CompanyPropertyString other)
			: this()
		{
			CopyEntity(other);
		}

		public string Value
		{
			get { return ValueString; }
			set { ValueString = value; }
		}

		public override ISAPICompanyProperty Clone()
		{
			return new CompanyPropertyString(this);
		}
	}
}
