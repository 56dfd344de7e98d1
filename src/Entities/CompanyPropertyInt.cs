/*
 * Stores a named company property holding a nullable int, as discriminator 1, the first id in
 * CompanyProperty_TypeIds. Every constructor chains to this(), so the base sets 6 and this class
 * replaces it with 1 before any name, value or copied state is applied.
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
	/// CompanyProperty_Int business object.
	/// </summary>
	[Serializable]
	public class CompanyPropertyInt : CompanyProperty, ICompanyPropertyInt
	{
		[NonSerialized]
		public static int CompanyPropertyInt_TypeId = 1;

		private Nullable<int> _ValueInt;
		/// <summary>
		/// Value if property type Int.
		/// </summary>
		/// <returns>System.Int32. The property value.</returns>
		[MappedAttribute()]
		[Column("ValueInt")]
		public Nullable<int> ValueInt
		{
			get { return _ValueInt; }
			set
			{
				// This is a lifted comparison, so null versus 0 counts as a change, while an equal
				// value returns without raising events.
				if (_ValueInt != value)
				{
					this.SendPropertyChanging();
					_ValueInt = value;
					this.SendPropertyChanged("ValueInt");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		public CompanyPropertyInt()
		{
			_Type = 1;
		}

        public CompanyPropertyInt(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
				_LazyLoader = lazyLoader;
				_LoadInvoker = loadInvoker;
		}
		
		public CompanyPropertyInt(string name, int value)
			: this()
		{
			this.Name = name;
			// The int converts to int?, so ValueInt is never null after this constructor.
			this.Value = value;
		}

		/// <summary>
		/// Copy Constructor.
		/// </summary>
		public CompanyPropertyInt(CompanyPropertyInt other)
			: this()
		{
			// Because this() has already run, _Type is 1 by the time CopyEntity runs.
			CopyEntity(other);
		}

		public int? Value
		{
			get { return ValueInt; }
			set { ValueInt = value; }
		}

		public override ISAPICompanyProperty Clone()
		{
			return new CompanyPropertyInt(this);
		}
	}
}
