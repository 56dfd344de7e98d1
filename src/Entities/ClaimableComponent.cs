using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Selectors;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using VALNEVIK.Huxley.VersionIndependent.Utilities;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DataAnnotations = System.ComponentModel.DataAnnotations;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// A tax transaction component that can be claimed against one account; it adds only the
	/// account link to the shared component fields.
	/// </summary>
	[global::System.Serializable()]
	public class ClaimableComponent : VALNEVIK.Huxley.BusinessLayer.Entities.TaxTransactionComponent, VALNEVIK.Huxley.Services.API.Entities.ISAPIClaimableComponent
	{
		private int _AccountId;
		[global::System.NonSerialized()]
		private VALNEVIK.Huxley.BusinessLayer.Entities.Account _Account;

		[NonSerialized()]
		public static int ClaimableComponent_TypeId = 2;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ClaimableComponent"/> class.
		/// </summary>
		public ClaimableComponent()
		{
			// Property initializers
			_Account = null;
			// Marks the component kind; this matches ClaimableComponent_TypeId, so change both
			// together.
			_Type = 2;
		}
		

		/// <summary>Initializes a new instance of the <see cref="ClaimableComponent"/> class using lazy-loading services.</summary>
		/// <param name="lazyLoader">Lazy-loading service for the entity.</param>
		/// <param name="loadInvoker">The load invoker for the entity.</param>
		public ClaimableComponent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// Chains to the parameterless constructor first, so the type code is already set when
			// the services are stored.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Properties
		
		/// <summary>Property to wrap field _AccountId</summary>
		[DataAnnotations.Schema.Column("AccountId")]
		[MappedAttribute]
		/// <summary>
		/// Gets or sets the AccountId.
		/// </summary>
		public int AccountId
		{
			get { return _AccountId; }
			set
			{
				// Equal values return early, so listeners and change detection fire only on a real
				// change.
				if(_AccountId != value)
				{
					SendPropertyChanging();
					_AccountId = value;
					SendPropertyChanged("AccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		

		[MappedAttribute]
		private VALNEVIK.Huxley.BusinessLayer.Entities.Account Account
		{
			get	
			{ 
				// Asks the lazy loader to fill the account on first read; with no loader attached
				// the field is returned as it stands, which may be null.
				_LazyLoader?.Load(this, nameof(Account));
				_LoadInvoker?.Invoke(_Account);
				return _Account; 
			}
			set
			{
				if ((_Account != value))
				{
					SendPropertyChanging();
					_Account = value;
					SendPropertyChanged("Account");
				
					// Set FK(s)
					if (value != null)
						_AccountId = ((IEntityServices)value).RealId;
					else
						_AccountId = 0;
				
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion
		
		/// <summary>
		/// Clone using a copy constructor.
		/// </summary>
		/// <param name="other">The original.</param>
		protected ClaimableComponent(ClaimableComponent other) : this()
		{
			// The copy goes through the shared Copy routine, so the clone may share references
			// with the source; use Duplicate when only value fields should be taken.
			Copy(other);
		}

		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>A new clone.</returns>
		public override VALNEVIK.Huxley.Services.API.Entities.ISAPITaxTransactionComponent Clone()
		{
			return new ClaimableComponent(this);
		}

		/// <summary>
		/// Duplicates this instance. Unlike Clone(), will not copy nor infect the original reference.
		/// </summary>
		/// <returns>The duplicated instance.</returns>
		public override VALNEVIK.Huxley.Services.API.Entities.ISAPITaxTransactionComponent Duplicate()
		{
			var entity = new VALNEVIK.Huxley.BusinessLayer.Entities.ClaimableComponent();
			// Copies only value-type members, so the new component carries no link to this
			// instance's account or other referenced objects.
			LinqEntityCopier.CopyValueTypes(entity, this, false);
			return entity;
		}

		/// <summary>
		/// Creates from dynamic.
		/// </summary>
		/// <param name="taxTransactionComponent">The tax transaction component.</param>
		/// <returns>A strongly-typed C# object.</returns>
		internal static ClaimableComponent CreateFromDynamic(dynamic taxTransactionComponent)
		{
			var component = new ClaimableComponent();
			// Writes the field directly, skipping change events and change detection while the
			// object is being built.
			component._AccountId = taxTransactionComponent.AccountId;
			TaxTransactionComponent.CreateFromDynamic(component, taxTransactionComponent);
			return component;
		}
	}
}
