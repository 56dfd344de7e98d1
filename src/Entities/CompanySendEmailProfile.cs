using System;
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
	/// CompanySendEmailProfile business object.
	/// </summary>
	[Serializable]
	[Table("CompanySendEmailProfile")]
	public class CompanySendEmailProfile : IBusinessEntity, IEntityServices, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Key column; ResetEntityId sets this field straight to zero without raising events.
		/// </summary>
		private int _RecordID;
		/// <summary>
		/// Record ID.
		/// </summary>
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
		
		/// <summary>
		/// Timestamp column used as the concurrency token for the profile row.
		/// </summary>
		private byte[] _ChangeCtr;
		/// <summary>
		/// Developer can update this field to help with any Version Mismatch.
		/// </summary>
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
				// change.
				if (_ChangeCtr != value)
				{
					this.SendPropertyChanging();
					_ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();

				}
			}
		}
		
		private string _FromName;
		/// <summary>
		/// The 'From name' used in the email.
		/// </summary>
		/// <returns>System.String. The property value.</returns>
		[MappedAttribute()]
		[StringLength(256)]
		[Column("FromName")]
		public string FromName
		{
			get { return _FromName; }
			set
			{
				if (_FromName != value)
				{
					this.SendPropertyChanging();
					_FromName = value;
					this.SendPropertyChanged("FromName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		private string _ReplyToEmail;
		/// <summary>
		/// Optional ReplyTo Email Address.
		/// </summary>
		/// <returns>System.String. The property value.</returns>
		[MappedAttribute()]
		[StringLength(256)]
		[Column("ReplyToEmail")]
		public string ReplyToEmail
		{
			get { return _ReplyToEmail; }
			set
			{
				if (_ReplyToEmail != value)
				{
					this.SendPropertyChanging();
					_ReplyToEmail = value;
					this.SendPropertyChanged("ReplyToEmail");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Not nullable, so a new profile starts with this option off.
		/// </summary>
		private bool _CCMe;
		/// <summary>
		/// Carbon Copy to me option.
		/// </summary>
		/// <returns>System.Boolean. The property value.</returns>
		[MappedAttribute()]
		[Column("CCMe")]
		public bool CCMe
		{
			get { return _CCMe; }
			set
			{
				if (_CCMe != value)
				{
					this.SendPropertyChanging();
					_CCMe = value;
					this.SendPropertyChanged("CCMe");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		private string _CCToEmail;
		/// <summary>
		/// Carbon Copy to email address.
		/// </summary>
		/// <returns>System.String. The property value.</returns>
		[MappedAttribute()]
		[StringLength(256)]
		[Column("CCToEmail")]
		public string CCToEmail
		{
			get { return _CCToEmail; }
			set
			{
				if (_CCToEmail != value)
				{
					this.SendPropertyChanging();
					_CCToEmail = value;
					this.SendPropertyChanged("CCToEmail");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Stored as a plain int and not checked here; a new profile starts at 0.
		/// </summary>
		private int _SendEmailOption;
		/// <returns>System.Int32. The property value.</returns>
		[MappedAttribute()]
		[Column("SendEmailOption")]
		public int SendEmailOption
		{
			get { return _SendEmailOption; }
			set
			{
				if (_SendEmailOption != value)
				{
					this.SendPropertyChanging();
					_SendEmailOption = value;
					this.SendPropertyChanged("SendEmailOption");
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

		/// <summary>
		/// Not serialized, so a deserialized profile starts with no subscribers.
		/// </summary>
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
		/// Each factory is called only when its service is still null, so services already set are
		/// kept until ClearServices.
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

		/// <summary>
		/// Drops all services, for example when detaching; after this, setters raise events but no
		/// longer trigger change detection.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			
			_LazyLoader = null;
			
			_LoadInvoker = null;

			_ForceDetectChanges = null;
		}

		/// <summary>
		/// Does nothing without a service, so setters work on detached instances.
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

		/// <summary>
		/// Returns the key field itself, without going through the RecordID getter.
		/// </summary>
		int IEntityServices.RealId => _RecordID;


		#endregion ServiceFunction property definitions

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CompanySendEmailProfile()
		{
		}

		/// <summary>
		/// The change detection service is not given here; it is only set through SetServices.
		/// </summary>
		public CompanySendEmailProfile(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

	}
}
