/*
 * Stores a user property holding a nullable date and time in the ValueDateTime column, marked with
 * discriminator 5. The setter rejects dates outside the SQL Server datetime range before anything
 * changes. Value forwards to ValueDateTime, and Clone copies through the copy constructor.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.Utilities.Context;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Microsoft.EntityFrameworkCore.Internal;
	using System.Data.SqlTypes;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Core;



	[Serializable]


	public class UserPropertyDateTime : UserProperty, IUserPropertyDateTime
	{
		private DateTime? _ValueDateTime;

		public UserPropertyDateTime()
		{
			// Replaces the base default of 6 with 5, matching UserPropertyDateTime_TypeId.
			this._Type = 5;
		}

		public UserPropertyDateTime(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}


		
		[MappedAttribute()]
		
		[Column("ValueDateTime", TypeName="datetime")]
		public DateTime? ValueDateTime
		{
			
			get
			{
			
				return this._ValueDateTime;
			}
			set
			{
				if (this._ValueDateTime != value)
				{

					// Null skips the range check. A value outside SqlDateTime.MinValue to MaxValue
					// throws before any event fires, leaving the field unchanged. For example,
					// DateTime.MinValue lies below that range and is rejected.
					if (value != null)
					{
					    if (value.Value < (DateTime)SqlDateTime.MinValue || value.Value > (DateTime)SqlDateTime.MaxValue)
					    {
					        throw new HuxleyDataException(ExceptionCodes.ChangedatetimePropertyInvalidDate, "Invalid Date",
					            new object[] { value });	
					    }
					 }
													

					this.SendPropertyChanging();
					this._ValueDateTime = value;
					this.SendPropertyChanged("ValueDateTime");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Value goes through the range-checked setter, so an out-of-range date makes this
		/// constructor throw.
		/// </summary>
		public UserPropertyDateTime(string name, int userId, DateTime value)
			: this()
		{
			this.Name = name;
			this.UserId = userId;
			this.Value = value;
		}

		/// <summary>
		/// Delegates the copying to CopyEntity; the discriminator is already 5 from this().
		/// </summary>
		public UserPropertyDateTime(UserPropertyDateTime other)
			: this()
		{
			this.CopyEntity(other);
		}

		public DateTime? Value
		{
			get
			{
				return this.ValueDateTime;
			}

			set
			{
				this.ValueDateTime = value;
			}
		}

		public override ISAPIUserProperty Clone()
		{
			return new UserPropertyDateTime(this);
		}


		[NonSerialized]
		public static int UserPropertyDateTime_TypeId = 5;
	}
}
#pragma warning restore 1591
