/*
 * Stores a user property holding a string of up to 3600 characters in the ValueString column,
 * marked with discriminator 2. The constructors fix the discriminator first. Value forwards to
 * ValueString, and Clone builds a new instance through the copy constructor.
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


	public class UserPropertyString : UserProperty, IUserPropertyString
	{
		private string _ValueString;

		public UserPropertyString()
		{
			// Runs after the base constructor has set 6, replacing it with 2 to match
			// UserPropertyString_TypeId.
			this._Type = 2;
		}

		public UserPropertyString(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}


		
		[MappedAttribute()]
		
		[StringLength(3600)]
		[Column("ValueString")]
		public string ValueString
		{
			
			get
			{
			
				return this._ValueString;
			}
			set
			{
				// Strings compare by value here, so assigning an equal string raises no events.
				if (this._ValueString != value)
				{
					this.SendPropertyChanging();
					this._ValueString = value;
					this.SendPropertyChanged("ValueString");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Name, UserId and Value go through their setters, so listeners are notified; change
		/// detection is skipped because no service is set yet.
		/// </summary>
		public UserPropertyString(string name, int userId, string value)
			: this()
		{
			this.Name = name;
			this.UserId = userId;
			this.Value = value;
		}

		/// <summary>
		/// Delegates the copying to CopyEntity; the discriminator is already 2 from this().
		/// </summary>
		public UserPropertyString(UserPropertyString other)
			: this()
		{
			this.CopyEntity(other);
		}

		public string Value
		{
			get
			{
				return this.ValueString;
			}

			set
			{
				this.ValueString = value;
			}
		}

		public override ISAPIUserProperty Clone()
		{
			return new UserPropertyString(this);
		}


		[NonSerialized]
		public static int UserPropertyString_TypeId = 2;
	}
}
#pragma warning restore 1591
