/*
 * Stores a user property holding a nullable double in the ValueFloat column, marked with
 * discriminator 3. The constructors fix the discriminator first. Value forwards to ValueFloat, and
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


	public class UserPropertyFloat : UserProperty, IUserPropertyFloat
	{
		private double? _ValueFloat;

		public UserPropertyFloat()
		{
			// Runs after the base constructor has set 6, replacing it with 3 to match
			// UserPropertyFloat_TypeId.
			this._Type = 3;
		}

		public UserPropertyFloat(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}


		
		[MappedAttribute()]
		
		[Column("ValueFloat")]
		public double? ValueFloat
		{
			
			get
			{
			
				return this._ValueFloat;
			}
			set
			{
				if (this._ValueFloat != value)
				{
					this.SendPropertyChanging();
					this._ValueFloat = value;
					this.SendPropertyChanged("ValueFloat");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Name, UserId and Value go through their setters, so listeners are notified; change
		/// detection is skipped because no service is set yet.
		/// </summary>
		public UserPropertyFloat(string name, int userId, double value)
			: this()
		{
			this.Name = name;
			this.UserId = userId;
			this.Value = value;
		}

		/// <summary>
		/// Delegates the copying to CopyEntity; the discriminator is already 3 from this().
		/// </summary>
		public UserPropertyFloat(UserPropertyFloat other)
			: this()
		{
			this.CopyEntity(other);
		}

		public double? Value
		{
			get
			{
				return this.ValueFloat;
			}

			set
			{
				this.ValueFloat = value;
			}
		}

		public override ISAPIUserProperty Clone()
		{
			return new UserPropertyFloat(this);
		}


		[NonSerialized]
		public static int UserPropertyFloat_TypeId = 3;
	}
}
#pragma warning restore 1591
