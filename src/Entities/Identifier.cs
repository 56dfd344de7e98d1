/*
 * Represents one row of the Identifier table as an Entity Framework Core entity with a key, a
 * timestamp concurrency column and twenty-six string columns, IdentifierA to IdentifierZ, each
 * marked with a 255-character limit. Every mapped setter follows the same order: skip if equal,
 * raise PropertyChanging, assign, raise PropertyChanged with the property name, then forward to
 * the change-detection service if one is attached. Services are injected by the constructor or
 * SetServices and removed by ClearServices. The class has no base class and subscribes no handler
 * of its own to PropertyChanged, so its events reach only outside listeners.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable()]
	[Table("Identifier")]
	public class Identifier : IBusinessEntity
	{
		/// <summary>
		/// Key backing field; RealId and ResetEntityId bypass the RecordID setter and use it
		/// directly.
		/// </summary>
		private Int32 _RecordID;
		private Byte[] _ChangeCtr;
		private String _IdentifierA;
		private String _IdentifierB;
		private String _IdentifierC;
		private String _IdentifierD;
		private String _IdentifierE;
		private String _IdentifierF;
		private String _IdentifierG;
		private String _IdentifierH;
		private String _IdentifierI;
		private String _IdentifierJ;
		private String _IdentifierK;
		private String _IdentifierL;
		private String _IdentifierM;
		private String _IdentifierN;
		private String _IdentifierO;
		private String _IdentifierP;
		private String _IdentifierQ;
		private String _IdentifierR;
		private String _IdentifierS;
		private String _IdentifierT;
		private String _IdentifierU;
		private String _IdentifierV;
		private String _IdentifierW;
		private String _IdentifierX;
		private String _IdentifierY;
		private String _IdentifierZ;
		/// <summary>
		/// Service fields and both events are marked NonSerialized, so a serialized copy carries
		/// only the column values and needs services attached again before setters forward change
		/// detection.
		/// </summary>
		[NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		
		/// <summary>
		/// One shared args object for every PropertyChanging raise; its empty name means listeners
		/// learn only that some property on this object is changing.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// Leaves every service null, so setters raise events but skip change detection until
		/// SetServices runs.
		/// </summary>
		public Identifier()
		{
		}
		/// <summary>
		/// Sets the loader and invoker only; _ForceDetectChanges must still come from SetServices.
		/// </summary>
		public Identifier(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this ()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		/// <summary>
		/// Key marks RecordID as the primary key; ResetEntityId can later zero it without notifying
		/// anyone.
		/// </summary>
		[MappedAttribute()]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				// Setting RecordID to its current value, for example 5 to 5, returns at once with
				// no events; any other value runs the full sequence.
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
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
				// != on byte arrays compares references: assigning a fresh array holding the same
				// bytes still raises both events and change detection, while assigning the same
				// array instance does nothing.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// StringLength(255) is a mapping and validation attribute; the setter itself accepts any
		/// length and stores it unchanged.
		/// </summary>
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierA")]
		public string IdentifierA
		{
			get { return _IdentifierA; }
			set
			{
				// String != compares contents, so reassigning equal text is ignored; null and an
				// empty string differ, so switching between them counts as a change.
				if (_IdentifierA != value)
				{
					// PropertyChanging fires before the field changes, so a listener can still
					// read the old value through the getter.
					SendPropertyChanging();
					_IdentifierA = value;
					// PropertyChanged fires after the assignment, and change detection is
					// forwarded only after listeners have seen it.
					SendPropertyChanged("IdentifierA");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierB")]
		public string IdentifierB
		{
			get { return _IdentifierB; }
			set
			{
				if (_IdentifierB != value)
				{
					SendPropertyChanging();
					_IdentifierB = value;
					SendPropertyChanged("IdentifierB");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierC")]
		public string IdentifierC
		{
			get { return _IdentifierC; }
			set
			{
				if (_IdentifierC != value)
				{
					SendPropertyChanging();
					_IdentifierC = value;
					SendPropertyChanged("IdentifierC");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierD")]
		public string IdentifierD
		{
			get { return _IdentifierD; }
			set
			{
				if (_IdentifierD != value)
				{
					SendPropertyChanging();
					_IdentifierD = value;
					SendPropertyChanged("IdentifierD");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierE")]
		public string IdentifierE
		{
			get { return _IdentifierE; }
			set
			{
				if (_IdentifierE != value)
				{
					SendPropertyChanging();
					_IdentifierE = value;
					SendPropertyChanged("IdentifierE");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierF")]
		public string IdentifierF
		{
			get { return _IdentifierF; }
			set
			{
				if (_IdentifierF != value)
				{
					SendPropertyChanging();
					_IdentifierF = value;
					SendPropertyChanged("IdentifierF");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierG")]
		public string IdentifierG
		{
			get { return _IdentifierG; }
			set
			{
				if (_IdentifierG != value)
				{
					SendPropertyChanging();
					_IdentifierG = value;
					SendPropertyChanged("IdentifierG");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierH")]
		public string IdentifierH
		{
			get { return _IdentifierH; }
			set
			{
				if (_IdentifierH != value)
				{
					SendPropertyChanging();
					_IdentifierH = value;
					SendPropertyChanged("IdentifierH");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierI")]
		public string IdentifierI
		{
			get { return _IdentifierI; }
			set
			{
				// A listener that throws from PropertyChanging stops the setter before the field
				// is written, leaving the old value in place.
				if (_IdentifierI != value)
				{
					SendPropertyChanging();
					_IdentifierI = value;
					SendPropertyChanged("IdentifierI");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierJ")]
		public string IdentifierJ
		{
			get { return _IdentifierJ; }
			set
			{
				if (_IdentifierJ != value)
				{
					SendPropertyChanging();
					_IdentifierJ = value;
					SendPropertyChanged("IdentifierJ");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierK")]
		public string IdentifierK
		{
			get { return _IdentifierK; }
			set
			{
				if (_IdentifierK != value)
				{
					SendPropertyChanging();
					_IdentifierK = value;
					SendPropertyChanged("IdentifierK");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierL")]
		public string IdentifierL
		{
			get { return _IdentifierL; }
			set
			{
				if (_IdentifierL != value)
				{
					SendPropertyChanging();
					_IdentifierL = value;
					SendPropertyChanged("IdentifierL");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierM")]
		public string IdentifierM
		{
			get { return _IdentifierM; }
			set
			{
				if (_IdentifierM != value)
				{
					SendPropertyChanging();
					_IdentifierM = value;
					SendPropertyChanged("IdentifierM");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierN")]
		public string IdentifierN
		{
			get { return _IdentifierN; }
			set
			{
				if (_IdentifierN != value)
				{
					SendPropertyChanging();
					_IdentifierN = value;
					// A listener that throws from PropertyChanged leaves the new value stored but
					// skips the forward to change detection that follows.
					SendPropertyChanged("IdentifierN");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierO")]
		public string IdentifierO
		{
			get { return _IdentifierO; }
			set
			{
				if (_IdentifierO != value)
				{
					SendPropertyChanging();
					_IdentifierO = value;
					SendPropertyChanged("IdentifierO");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierP")]
		public string IdentifierP
		{
			get { return _IdentifierP; }
			set
			{
				if (_IdentifierP != value)
				{
					SendPropertyChanging();
					_IdentifierP = value;
					SendPropertyChanged("IdentifierP");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierQ")]
		public string IdentifierQ
		{
			get { return _IdentifierQ; }
			set
			{
				if (_IdentifierQ != value)
				{
					SendPropertyChanging();
					_IdentifierQ = value;
					SendPropertyChanged("IdentifierQ");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierR")]
		public string IdentifierR
		{
			get { return _IdentifierR; }
			set
			{
				if (_IdentifierR != value)
				{
					SendPropertyChanging();
					_IdentifierR = value;
					SendPropertyChanged("IdentifierR");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierS")]
		public string IdentifierS
		{
			get { return _IdentifierS; }
			set
			{
				if (_IdentifierS != value)
				{
					SendPropertyChanging();
					_IdentifierS = value;
					SendPropertyChanged("IdentifierS");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierT")]
		public string IdentifierT
		{
			get { return _IdentifierT; }
			set
			{
				if (_IdentifierT != value)
				{
					SendPropertyChanging();
					_IdentifierT = value;
					// The name passed here must match the property, IdentifierT, for listeners
					// that filter by property name to react.
					SendPropertyChanged("IdentifierT");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierU")]
		public string IdentifierU
		{
			get { return _IdentifierU; }
			set
			{
				if (_IdentifierU != value)
				{
					SendPropertyChanging();
					_IdentifierU = value;
					SendPropertyChanged("IdentifierU");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierV")]
		public string IdentifierV
		{
			get { return _IdentifierV; }
			set
			{
				if (_IdentifierV != value)
				{
					SendPropertyChanging();
					_IdentifierV = value;
					SendPropertyChanged("IdentifierV");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierW")]
		public string IdentifierW
		{
			get { return _IdentifierW; }
			set
			{
				if (_IdentifierW != value)
				{
					SendPropertyChanging();
					_IdentifierW = value;
					SendPropertyChanged("IdentifierW");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierX")]
		public string IdentifierX
		{
			get { return _IdentifierX; }
			set
			{
				if (_IdentifierX != value)
				{
					SendPropertyChanging();
					_IdentifierX = value;
					SendPropertyChanged("IdentifierX");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierY")]
		public string IdentifierY
		{
			get { return _IdentifierY; }
			set
			{
				if (_IdentifierY != value)
				{
					SendPropertyChanging();
					_IdentifierY = value;
					SendPropertyChanged("IdentifierY");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[StringLength(255)]
		[Column("IdentifierZ")]
		public string IdentifierZ
		{
			get { return _IdentifierZ; }
			set
			{
				// Setting null when the field is already null is no change; setting null over a
				// value raises both events like any other change.
				if (_IdentifierZ != value)
				{
					SendPropertyChanging();
					_IdentifierZ = value;
					SendPropertyChanged("IdentifierZ");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// Exposes the raw key field to IEntityServices callers; it returns the same value as the
		/// RecordID getter.
		/// </summary>
		int IEntityServices.RealId => _RecordID;
		
		[field: NonSerialized]
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		[field: NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Checks for subscribers first because invoking an event with no handlers attached would
		/// throw NullReferenceException.
		/// </summary>
		protected virtual void SendPropertyChanging()

		{
			if ((this.PropertyChanging != null))

			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		/// <summary>
		/// Allocates a new PropertyChangedEventArgs only when a handler is attached, carrying the
		/// name supplied by the setter.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)

		{
			if ((this.PropertyChanged != null))

			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		/// <summary>
		/// Each factory runs only when its field is null, so a loader passed to the constructor
		/// survives, and a second call with different factories changes nothing until ClearServices
		/// empties the fields.
		/// </summary>
		void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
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
		/// After this, setters still raise events but no longer reach change detection; a later
		/// SetServices call fills all three fields anew.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
        }
		/// <summary>
		/// Does nothing when no service is attached, so setters can run on an instance without
		/// services without failing.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}
		/// <summary>
		/// Zeroes the key without events or change detection, so neither listeners nor the
		/// change-detection service are told through this path.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}
	}
}
