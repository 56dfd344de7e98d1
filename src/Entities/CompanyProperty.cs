using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.Entities;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// CompanyProperty business object.
	/// </summary>
	[Serializable]
	[Table("CompanyProperty")]
	public class CompanyProperty : BusinessObject, IBusinessEntity, IEntityServices, System.ComponentModel.INotifyPropertyChanged, ISAPICompanyProperty
	{
		/// <summary>
		/// Key column; ResetEntityId sets the field straight to zero and RealId reads it without
		/// going through this setter.
		/// </summary>
		protected int _RecordID;
		/// <returns>System.Int32. The property value.</returns>
		[MappedAttribute()]
		[Key()]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				if (_RecordID != value)
				{
					this.SendPropertyChanging();
					_RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		private byte[] _ChangeCtr;
		/// <returns>System.Byte[]. The property value.</returns>
		[MappedAttribute()]
		[Timestamp()]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// Reference comparison only: a new array with the same bytes still counts as a
				// change and raises the events.
				if (_ChangeCtr != value)
				{
					this.SendPropertyChanging();
					_ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();

				}
			}
		}
		
		protected int _Type;
		/// <returns>System.Int32. The property value.</returns>
		[MappedAttribute()]
		[Column("Type")]
		public int Type
		{
			get { return _Type; }
			set
			{
				// The discriminator is fixed by the constructor of each subclass; assigning any
				// other value throws, while assigning the same value does nothing.
				if (_Type != value)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidDiscriminatorValue, "Invalid Discriminator Value", new object[] { value });
				}
			}
		}
		
		private string _Name;
		/// <summary>
		/// Name for this property.
		/// </summary>
		/// <returns>System.String. The property value.</returns>
		[MappedAttribute()]
		[StringLength(255)]
		[Column("Name")]
		public string Name
		{
			get { return _Name; }
			set
			{
				if (_Name != value)
				{
					this.SendPropertyChanging();
					_Name = value;
					this.SendPropertyChanged("Name");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		private long? _ValueLong;
		/// <returns>System.Int64?. The property value.</returns>
		[MappedAttribute()]
		[Column("ValueLong")]
		public long? ValueLong
		{
			get { return _ValueLong; }
			set
			{
				if (_ValueLong != value)
				{
					this.SendPropertyChanging();
					_ValueLong = value;
					this.SendPropertyChanged("ValueLong");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#region Private members

		/// <summary>
		/// One shared instance with an empty name is reused for every changing notification, so
		/// listeners cannot tell from it which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		#endregion
		#region Persistence and event ServiceFunction property definitions

		/// <summary>
		/// Lazy loading service for this entity. This may be null depending on how the entity was loaded
		/// and can only be used when you are attached to a context.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		/// <summary>
		/// The load invoker service for this entity. This may be null depending on how the entity was loaded.
		/// </summary>
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		/// <summary>
		/// The force detect service for this entity. This may be null if you are not using the context.
		/// </summary>
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			// With no subscribers the event field is null, so the check keeps the raise from
			// throwing.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Each factory is called only when its service is still null, so services given to the
		/// constructor or set earlier are kept until ClearServices.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
		
			if (_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}

			if (_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}

			if (_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges();
			}
		}

		void IEntityServices.ClearServices()
		{
			
			_LazyLoader = null;
			
			_LoadInvoker = null;

			_ForceDetectChanges = null;
		}

		/// <summary>
		/// Does nothing when the entity has no change detection service, for example when detached,
		/// so setters work outside a context too.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly so no change events or detection are raised.
			_RecordID = 0;
		}

		int IEntityServices.RealId => _RecordID;


		#endregion ServiceFunction property definitions

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CompanyProperty()
		{
			// Base instances carry type 6; the subclasses overwrite this in their own
			// constructors, which run after this one.
			_Type = 6;
		}

		public CompanyProperty(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		public override int Id
		{
			get { return RecordID; }
		}

		/// <summary>
		/// All discriminator values used by this hierarchy: 1 int, 2 string, 3 float, 4 bool, 5
		/// date and time, 6 the base type.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> CompanyProperty_TypeIds = new List<int> { 1, 2, 3, 4, 5, 6 };

		/// <summary>
		/// Implement for Prototype/Clonable/Cloneable Design Pattern.
		/// </summary>
		/// <returns>Clone.</returns>
		public virtual ISAPICompanyProperty Clone()
		{
			// Each subclass overrides this with a copy constructor; the base type has no clone of
			// its own.
			throw new InvalidOperationException("Don't call this base version!");
		}

	}
}
