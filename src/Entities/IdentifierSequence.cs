/*
 * Maps one row of the IdentifierSequence table to an Entity Framework business object: a prefix, a
 * format specifier, an event type, a maximum value and a link to a SequenceNumber whose LastNumber
 * it exposes. Each mapped setter ignores unchanged values, raises PropertyChanging before storing
 * and PropertyChanged after, then asks the injected change-detection service to run. The
 * lazy-loading, load-invocation and change-detection services come from the constructor or from
 * SetServices and are dropped by ClearServices. Until they are set, the getters return only the
 * stored fields. The SequenceNumber setter keeps both ends of the relation and the foreign key in
 * step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Table("IdentifierSequence")]
	[Serializable()]
	public class IdentifierSequence : BusinessObject, IBusinessEntity, ISAPIIdentifierSequence
	{
		[NonSerialized()]public static IEnumerable<int> IdentifierSequence_TypeIds = new List<int>() { 1, 2 };

		protected int _RecordID;
		private byte[] _ChangeCtr;
		protected int _Type;
		private string _Prefix;
		private int _SequenceNumberId;
		private int _EventType;
		private long _MaxValue;
		private string _FormatSpecifier;
		private SequenceNumber _SequenceNumber;

		[NonSerialized()] protected ILazyLoader _LazyLoader;
		[NonSerialized()] protected ILoadInvoker _LoadInvoker;
		[NonSerialized()] protected IForceDetectChanges _ForceDetectChanges;

		public IdentifierSequence() : base()
		{

			_SequenceNumber = null;
			// The Type setter rejects any value other than the current one, so every instance
			// keeps this discriminator of 1.
			_Type = 1;
		}
		public IdentifierSequence(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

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
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[MappedAttribute()]
		[Timestamp()]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// Arrays are compared by reference, so assigning a new array with identical bytes
				// still counts as a change and raises both events.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[MappedAttribute()]
		[Column("Type")]
		public int Type
		{
			get { return _Type; }
			set
			{
				if (_Type != value)
				{
					// Assigning the same value does nothing; any other value throws, so a row
					// whose Type differs cannot be stored in this class.
					throw new HuxleyDataException(ExceptionCodes.InvalidDiscriminatorValue, "Invalid Discriminator Value", value);
				}
			}
		}


		[MappedAttribute()]
		[Column("Prefix")]
		[StringLength(10)]
		public string Prefix
		{
			get { return _Prefix; }
			set
			{
				if (_Prefix != value)
				{
					SendPropertyChanging();
					_Prefix = value;
					SendPropertyChanged("Prefix");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[MappedAttribute()]
		[Column("SequenceNumberId")]
		public int SequenceNumberId
		{
			get { return _SequenceNumberId; }
			set
			{
				if (_SequenceNumberId != value)
				{
					SendPropertyChanging();
					_SequenceNumberId = value;
					SendPropertyChanged("SequenceNumberId");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[MappedAttribute()]
		[Column("EventType")]
		public int EventType
		{
			get { return _EventType; }
			set
			{
				if (_EventType != value)
				{
					SendPropertyChanging();
					_EventType = value;
					SendPropertyChanged("EventType");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[MappedAttribute()]
		[Column("MaxValue")]
		public long MaxValue
		{
			get { return _MaxValue; }
			set
			{
				if (_MaxValue != value)
				{
					SendPropertyChanging();
					_MaxValue = value;
					SendPropertyChanged("MaxValue");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[MappedAttribute()]
		[Column("FormatSpecifier")]
		[StringLength(255)]
		public string FormatSpecifier
		{
			get { return _FormatSpecifier; }
			set
			{
				if (_FormatSpecifier != value)
				{
					SendPropertyChanging();
					_FormatSpecifier = value;
					SendPropertyChanged("FormatSpecifier");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[MappedAttribute()]
		public SequenceNumber SequenceNumber
		{
			get
			{
				// Each read first asks the lazy loader to load the SequenceNumber navigation, then
				// hands the current value to the load invoker; without services the field is
				// returned as is.
				if (_LazyLoader != null)
					_LazyLoader.Load(this, "SequenceNumber");
				if (_LoadInvoker != null)
					_LoadInvoker.Invoke(_SequenceNumber);
				return _SequenceNumber;
			}
			set
			{
				var oldValue = _SequenceNumber;
				// The object casts force a reference comparison, bypassing any equality operator
				// defined on SequenceNumber.
				if ((object)oldValue != (object)value)
				{
					SendPropertyChanging();
					if (oldValue != null)
					{
						// The old parent's IdentifierSequence collection drops this instance, and
						// the field is already null when Remove runs.
						_SequenceNumber = null;
						oldValue.IdentifierSequence.Remove(this);
					}
					_SequenceNumber = value;
					if (value != null)
					{
						value.IdentifierSequence.Add(this);
						// The foreign key is copied straight into the field from the parent's
						// RealId, for example 7 when the parent's RecordID is 7, so no
						// SequenceNumberId change events fire.
						_SequenceNumberId = (value as IEntityServices).RealId;
					}
					else
					{
						// With no parent the foreign key becomes 0.
						_SequenceNumberId = 0;
					}
					SendPropertyChanged("SequenceNumber");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		#region IEntityPropertyChanged Members

		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}

		[field: NonSerialized()] public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized()] public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				// One shared args object with an empty property name is reused, so
				// PropertyChanging never says which property is about to change.
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region IEntityServices members
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker,
			Func<IForceDetectChanges> forceDetectChanges)
		{
			// Only missing services are filled, and their factories run only then; services given
			// to the constructor are kept.
			if (_LazyLoader == null)
				_LazyLoader = lazyLoader();
			if (_LoadInvoker == null)
				_LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null)
				_ForceDetectChanges = forceDetectChanges();
		}

		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
				_ForceDetectChanges.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// The key is zeroed directly, without change events or change detection.
			_RecordID = 0;
		}

		#endregion


		public IdentifierSequence(IdentifierSequence source) : this()
		{
			Copy(source);
		}

		protected void Copy(IdentifierSequence source)
		{
			CopyEntity(source);
			// The source's SequenceNumber is read through the getter, which may lazy-load it, and
			// must not be null. Its clone is then linked through the setter, so this copy joins
			// the clone's collection and takes its RealId.
			this.SequenceNumber = (SequenceNumber)source.SequenceNumber.Clone();
		}

		public override int Id
		{
			get { return RecordID; }
		}

		public ISAPIIdentifierSequence Clone()
		{
			return new IdentifierSequence(this);
		}

		public long LastNumber
		{
			// Reads and writes go to the linked SequenceNumber, which must be set.
			get { return SequenceNumber.LastNumber; }
			set { SequenceNumber.LastNumber = value; }
		}

		ISAPISequenceNumber ISAPIIdentifierSequence.SequenceNumber
		{
			get { return SequenceNumber; }
			// A non-null value is cast to the concrete SequenceNumber, so any other implementation
			// of the interface throws InvalidCastException.
			set { SequenceNumber = value == null ? null : (SequenceNumber) value; }
		}

		public IdentifierSequenceEventType SequenceType
		{
			// The stored integer is cast unchecked, so values with no named enum member pass
			// through unchanged.
			get { return ((IdentifierSequenceEventType) EventType); }
			set { EventType = ((int) value); }
		}
	}
}
