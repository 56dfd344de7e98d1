/*
 * An Entity Framework Core entity for the CompanyImages table, holding an integer key, a timestamp
 * concurrency token, a type string of up to 255 characters, a default flag and the image bytes.
 * Each property setter acts only when the value differs. It raises PropertyChanging, stores the
 * value, raises PropertyChanged with the property name, and then asks the attached
 * change-detection service to run. The lazy loader, load invoker and change detector arrive
 * through the constructor or through SetServices, and ClearServices drops all three.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.Core;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.Entities;

// __LLBLGENPRO_USER_CODE_REGION_START AdditionalUsingStatements
// __LLBLGENPRO_USER_CODE_REGION_END

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
    /// Entity class which represents the entity 'CompanyImages'.<br/><br/>
	/// </summary>
	[Serializable()]
	[Table("CompanyImages")]
	public class CompanyImages : BusinessObject, ISAPICompanyImages, ICompanyImages, ICloneable<ISAPICompanyImages>, IBusinessEntity, IEntityServices
	{
		#region Declarations

		private int _RecordID;
		private byte[] _ChangeCtr;
		private string _Type;
		private bool _IsDefault;
		private byte[] _Image;
		#endregion Declarations

		// __LLBLGENPRO_USER_CODE_REGION_START 
		[System.NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		/// <summary>
		/// Marked non-serialized, so a deserialized instance starts with no services until
		/// SetServices attaches them.
		/// </summary>
		[System.NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[System.NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// The copy constructor fills the new instance through the base CopyEntity, and Clone below
		/// relies on it.
		/// </summary>
		public CompanyImages(CompanyImages other) => CopyEntity(other);

		public override int Id => RecordID;

		public ISAPICompanyImages Clone() => new CompanyImages(this);
		// __LLBLGENPRO_USER_CODE_REGION_END

		/// <summary>Initializes a new instance of the <see cref="CompanyImages"/> class.</summary>
		public CompanyImages() 
		{
		}

		// __LLBLGENPRO_USER_CODE_REGION_START 
		public CompanyImages(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
			ILoadInvoker loadInvoker) : this()
		{
			// This constructor never sets the change detector, so setters skip change detection
			// until SetServices supplies one.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		// __LLBLGENPRO_USER_CODE_REGION_END

		#region VALNEVIK.Huxley.BusinessLayer.Entities.CompanyImages Properties / Fields

		/// <summary>The RecordID property of the Entity CompanyImages<br/><br/></summary>
		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{ 
			get => _RecordID;
			set
			{
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>The ChangeCtr property of the Entity CompanyImages<br/><br/></summary>
		[MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{ 
			get => _ChangeCtr;
			set
			{
				// Arrays compare by reference here, so assigning a different array with identical
				// bytes still raises both events and change detection.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>The Type property of the Entity CompanyImages<br/><br/></summary>
		[MappedAttribute]
		[StringLength(255)]
		[Column("Type")]
		public string Type
		{ 
			get => _Type;
			set
			{
				if (_Type != value)
				{
					SendPropertyChanging();
					_Type = value;
					SendPropertyChanged("Type");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>The IsDefault property of the Entity CompanyImages<br/><br/></summary>
		[MappedAttribute]
		[Column("IsDefault")]
		public bool IsDefault
		{ 
			get => _IsDefault;
			set
			{
				if (_IsDefault != value)
				{
					SendPropertyChanging();
					_IsDefault = value;
					SendPropertyChanged("IsDefault");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>The Image property of the Entity CompanyImages<br/><br/></summary>
		[MappedAttribute]
		[Column("Image")]
		public byte[] Image
		{ 
			get => _Image;
			set
			{
				// A new image array always counts as a change, even when its bytes equal the old
				// ones, because the comparison is by reference.
				if (_Image != value)
				{
					SendPropertyChanging();
					_Image = value;
					SendPropertyChanged("Image");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion VALNEVIK.Huxley.BusinessLayer.Entities.CompanyImages Properties / Fields
		/// <summary>
		/// Reads the backing field directly, so the result matches RecordID and Id without raising
		/// any events.
		/// </summary>
		int IEntityServices.RealId => _RecordID;
		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// notification, so listeners are not told which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			// With no subscribers, nothing is raised and no event arguments are allocated.
			if(PropertyChanging!=null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if(PropertyChanged!=null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		void IEntityServices.SetServices(
			Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader,
			Func<ILoadInvoker> loadInvoker,
			Func<IForceDetectChanges> forceDetectChanges)
		{
			// Only empty slots are filled, so services passed to the constructor are kept and
			// their factories are not called.
			if (_LazyLoader == null)
				_LazyLoader = lazyLoader();

			if (_LoadInvoker == null)
				_LoadInvoker = loadInvoker();

			if (_ForceDetectChanges == null)
				_ForceDetectChanges = forceDetectChanges();
		}

		void IEntityServices.ClearServices()
		{
			// After this call, setters still raise events but no longer trigger change detection.
			_LazyLoader = null;
            _LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			// This is a no-op when no detector is attached, such as on a fresh or cleared
			// instance.
			if (_ForceDetectChanges != null)
				_ForceDetectChanges.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, bypassing the setter, so no change events fire and no
			// change detection runs.
			_RecordID = 0;
		}
	}
}
