/*
 * Stores a named company property holding a nullable DateTime, as discriminator 5, limited to the
 * range SQL Server's datetime type can hold. The setter validates before it notifies, so a
 * rejected value leaves both the field and the listeners untouched. Value and the name/value
 * constructor reach the field only through that setter, while Clone and the copy constructor go
 * through CopyEntity.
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
	/// CompanyProperty_DateTime business object.
	/// </summary>
	[Serializable]
	public class CompanyPropertyDateTime : CompanyProperty, ICompanyPropertyDateTime
	{
		[NonSerialized]
		public static int CompanyPropertyDateTime_TypeId = 5;

		private DateTime? _ValueDateTime;
		/// <summary>
		/// Value if property type DateTime
		/// </summary>
		/// <returns>System.DateTime. The property value.</returns>
		[MappedAttribute()]
		[Column("ValueDateTime", TypeName="datetime")]
		public DateTime? ValueDateTime
		{
			get { return _ValueDateTime; }
			set
			{
				if (_ValueDateTime != value)
				{

                    // Restrict to SQL Server min/max
                    if (value != null)
                    {
                        // Null skips this check. For example, default(DateTime) is
                        // DateTime.MinValue, which lies below SqlDateTime.MinValue, so it throws
                        // InvalidDate before SendPropertyChanging runs.
                        if (value.Value < (DateTime)SqlDateTime.MinValue || value.Value > (DateTime)SqlDateTime.MaxValue) throw new HuxleyDataException(ExceptionCodes.InvalidDate, "Invalid Date", new object[] { value });
                    }

					this.SendPropertyChanging();
					_ValueDateTime = value;
					this.SendPropertyChanged("ValueDateTime");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		public CompanyPropertyDateTime()
		{
			// Replaces the 6 set by the base constructor, and any later Type assignment other than
			// 5 throws.
			_Type = 5;
		}

        public CompanyPropertyDateTime(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
				_LazyLoader = lazyLoader;
				_LoadInvoker = loadInvoker;
		}
		
		public CompanyPropertyDateTime(string name, DateTime value)
			: this()
		{
			this.Name = name;
			// Passing default(DateTime) makes this constructor throw through the same range check.
			this.Value = value;
		}

		/// <summary>
		/// Copy Constructor.
		/// </summary>
		public CompanyPropertyDateTime(CompanyPropertyDateTime other)
			: this()
		{
			CopyEntity(other);
		}

		public DateTime? Value
		{
			get { return ValueDateTime; }
			set { ValueDateTime = value; }
		}

		public override ISAPICompanyProperty Clone()
		{
			return new CompanyPropertyDateTime(this);
		}
	}
}
