/*
 * Represents one row of the Tag table and exposes it as an ISAPITag: an integer key, a timestamp
 * concurrency column, tag text and a label of up to 255 characters, and a system flag. Each setter
 * acts only when the value differs: it raises PropertyChanging, stores the value, raises
 * PropertyChanged, then asks the injected change detector to check the entity. Every constructor
 * reaches OnCreated, which subscribes the base class's OnPropertyChangedEvent to PropertyChanged,
 * so that handler sees each change. Name forwards to Tag1, and Clone builds a new instance through
 * the copy constructor.
 */
using System;
using System.ComponentModel;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities 
{
	[Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("Tag")]
	public class Tag : BusinessObject, IBusinessEntity, ISAPITag
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		private string _Tag1;
		private string _Label;
		private bool _IsSystem;
		#region Extensibility Method Definitions
		private void OnCreated()
		{
			// This runs for each instance, including copies, because every constructor chains to
			// the parameterless one.
			PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
		}
		#endregion
		public Tag() 
		{
			OnCreated();
		}
		/// <summary>
		/// Sets only the loader and invoker. The change detector stays null until SetServices, so
		/// setter calls before that skip change detection.
		/// </summary>
		public Tag(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
		    : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set 
			{
				if(_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set 
			{
				// The comparison is by reference on the array, so a new array with equal bytes
				// still counts as a change.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[StringLength(255)]
		[Column("Tag")]
		public string Tag1
		{
			get { return _Tag1; }
			set 
			{
				// String inequality compares contents, so assigning an equal string raises no
				// events. The event reports the name Tag1, not the column name Tag.
				if(_Tag1 != value)
				{
					SendPropertyChanging();
					_Tag1 = value;
					SendPropertyChanged("Tag1");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[StringLength(255)]
		[Column("Label")]
		public string Label
		{
			get { return _Label; }
			set 
			{
				if(_Label != value)
				{
					SendPropertyChanging();
					_Label = value;
					SendPropertyChanged("Label");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("IsSystem")]
		public bool IsSystem
		{
			get { return _IsSystem; }
			set 
			{
				if(_IsSystem != value)
				{
					SendPropertyChanging();
					_IsSystem = value;
					SendPropertyChanged("IsSystem");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		int IEntityServices.RealId { get { return _RecordID; } }
		/// <summary>
		/// Occurs before a property value changes.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// This instance is shared by every property, so PropertyChanging handlers are not told
		/// which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Raises the PropertyChanging event. 
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if(PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		/// <summary>
		/// Raises the PropertyChanged event. 
		/// </summary>
		/// <param name="propertyName">The name of the changed property.</param>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if(PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		/// <summary>
		/// Sets the entity services.
		/// </summary>
		void IEntityServices.SetServices(
		    Func<ILazyLoader> lazyLoader,
		    Func<ILoadInvoker> loadInvoker,
            Func<IForceDetectChanges> forceDetectChanges)
		{
			// Only null services are filled, so services supplied by the constructor are kept and
			// their factories are not called.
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
		/// <summary>
		/// Clear the services.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		/// <summary>
		/// Force a check for changes.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
		}
		/// <summary>
		/// Resets the entity id.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			// A direct field write: it raises no change events and makes no change check.
			_RecordID = 0;
		}
		/// <summary>
		/// Returns the unique id.
		/// </summary>
		public override int Id
		{
			get { return RecordID; }
		}
		#region ISAPITag Copy Members
		/// <summary>
		/// Setting Name goes through the Tag1 setter, so its events report Tag1 rather than Name.
		/// </summary>
		[MapPropertyFrom("Tag1")]
		public string Name
		{
			get
			{
				return Tag1;
			}
			set
			{
				Tag1 = value;
			}
		}
		#endregion
		#region Copy Constructor
		/// <summary>
		/// Copies the entity.
		/// </summary>
		protected Tag(Tag source) : this()
		{
			// The call to this() has already subscribed the change handler, so the handler is in
			// place before CopyEntity runs.
			this.CopyEntity(source);
		}
		/// <summary>
		/// Clones this instance.
		/// </summary>
		public ISAPITag Clone()
		{
			return new Tag(this);
		}
		#endregion
	}
}
