/*
 * Stores a user property holding a nullable integer in the ValueInt column, marked with
 * discriminator 1. The constructors fix the discriminator first. Value forwards to ValueInt, and
 * Clone builds a new instance through the copy constructor.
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


	public class UserPropertyInt : UserProperty, IUserPropertyInt
	{
		private int? _ValueInt;

		public UserPropertyInt()
		{
			// Runs after the base constructor has set 6, replacing it with 1 to match
			// UserPropertyInt_TypeId.
			this._Type = 1;
		}

		public UserPropertyInt(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}


		
		[MappedAttribute()]
		
		[Column("ValueInt")]
		public int? ValueInt
		{
			
			get
			{
			
				return this._ValueInt;
			}
			set
			{
				if (this._ValueInt != value)
				{
					this.SendPropertyChanging();
					this._ValueInt = value;
					this.SendPropertyChanged("ValueInt");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Name, UserId and Value go through their setters, so listeners are notified; change
		/// detection is skipped because no service is set yet.
		/// </summary>
		public UserPropertyInt(string name, int userId, int value)
			: this()
		{
			this.Name = name;
			this.UserId = userId;
			this.Value = value;
		}

		/// <summary>
		/// Delegates the copying to CopyEntity; the discriminator is already 1 from this().
		/// </summary>
		public UserPropertyInt(UserPropertyInt other)
			: this()
		{
			this.CopyEntity(other);
		}

		public int? Value
		{
			get
			{
				return this.ValueInt;
			}

			set
			{
				this.ValueInt = value;
			}
		}

		public override ISAPIUserProperty Clone()
		{
			return new UserPropertyInt(this);
		}


		[NonSerialized]
		public static int UserPropertyInt_TypeId = 1;
	}
}
#pragma warning restore 1591
