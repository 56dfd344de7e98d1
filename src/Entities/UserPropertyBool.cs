/*
 * Stores a user property holding a nullable boolean in the ValueBool column, marked with
 * discriminator 4. The constructors fix that discriminator before any value is written. Value only
 * forwards to ValueBool, and Clone builds a new instance through the copy constructor.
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


	public class UserPropertyBool : UserProperty, IUserPropertyBool
	{
		private bool? _ValueBool;

		/// <summary>
		/// Runs after the base constructor has set 6, replacing it with 4 to match
		/// UserPropertyBool_TypeId.
		/// </summary>
		public UserPropertyBool()
		{
			this._Type = 4;
		}

		public UserPropertyBool(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}


		
		[MappedAttribute()]
		
		[Column("ValueBool")]
		public bool? ValueBool
		{
			
			get
			{
			
				return this._ValueBool;
			}
			set
			{
				if (this._ValueBool != value)
				{
					this.SendPropertyChanging();
					this._ValueBool = value;
					this.SendPropertyChanged("ValueBool");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Name, UserId and Value go through their setters, so listeners are notified; change
		/// detection is skipped because no service is set yet.
		/// </summary>
		public UserPropertyBool(string name, int userId, bool value)
			: this()
		{
			this.Name = name;
			this.UserId = userId;
			this.Value = value;
		}

		/// <summary>
		/// Delegates the copying to CopyEntity; the discriminator is already 4 from this().
		/// </summary>
		public UserPropertyBool(UserPropertyBool other)
			: this()
		{
			this.CopyEntity(other);
		}

		public bool? Value
		{
			get
			{
				return this.ValueBool;
			}

			set
			{
				this.ValueBool = value;
			}
		}

		public override ISAPIUserProperty Clone()
		{
			return new UserPropertyBool(this);
		}


		[NonSerialized]
		public static int UserPropertyBool_TypeId = 4;
	}
}
#pragma warning restore 1591
