/*
 * Maps one row of the StatePayrollTax table: a state's payroll tax registration, thresholds and
 * rates, plus a set of child payroll category rows. Every mapped setter follows the same pattern.
 * It raises PropertyChanging, writes the field, raises PropertyChanged and asks the injected
 * change-detection service to rescan. Decimal setters first check that the value fits
 * decimal(19,6). Callers edit categories through TaxablePayrollCategories, a tracking list of
 * value objects built once from the children. The insert and update hooks turn that list's Added,
 * Removed and current entries into child rows to insert or delete.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.SqlTypes;
	using System.Linq;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.API.Enums;
	using VALNEVIK.Huxley.API.ValueObjects;
	using VALNEVIK.Huxley.BusinessLayer.API;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.Context;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
	using VALNEVIK.Huxley.Services.API.PayrollAU;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.Utilities.Collections;
	using VALNEVIK.Huxley.Utilities.Context;

	/// <summary>
	/// The three service fields are NonSerialized, so a deserialized instance has none of them
	/// until SetServices runs.
	/// </summary>
	[Serializable]
	[Table("StatePayrollTax")]
	public class StatePayrollTax : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIStatePayrollTax
	{
		/// <summary>
		/// Set by the two-argument constructor or by SetServices; while null, the navigation getter
		/// returns the collection without loading it.
		/// </summary>
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		/// <summary>
		/// Used only through IEntityServices.ForceDetectChanges; while null, setters still raise
		/// their events but trigger no change detection.
		/// </summary>
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;

		private int _RecordId;
		private byte[] _ChangeCtr;
		private int _State;
		private string _RegistrationNumber;
		private string _GroupNumber;
		private decimal _TaxableWagesExceedAmount;
		private decimal _TaxableWagesExceptionAmount;
		private decimal _DeductionReducedByAmount;
		private decimal _DeductionReducedForEveryAmount;
		private decimal _PayrollTaxRatePercentage;
		private decimal _FringeBenefits;
		private decimal _ContractorsPayments;
		private decimal _OtherFees;
		/// <summary>
		/// Starts as a NotifyingHashSet wired to the attach and detach callbacks, so adding or
		/// removing a child sets or clears the child's StatePayrollTax reference.
		/// </summary>
		private ICollection<StatePayrollTaxPayrollCategory> _StatePayrollTaxPayrollCategory;

		/// <summary>
		/// Called when the entity has been loaded and initialised.
		/// </summary>
		private void OnCreated()
		{
			//// https://msdn.microsoft.com/en-AU/library/bb384054.aspx
			this.PropertyChanged += OnPropertyChangedEvent;
		}

		/// <summary>
		/// OnCreated runs last, so the OnPropertyChangedEvent subscription exists for every
		/// instance, including copies built by the copy constructor.
		/// </summary>
		public StatePayrollTax()
		{
			_StatePayrollTaxPayrollCategory = new NotifyingHashSet<StatePayrollTaxPayrollCategory>(this, attach_StatePayrollTaxPayrollCategory, detach_StatePayrollTaxPayrollCategory);

			OnCreated();
		}
		
		/// <summary>
		/// Chains to the parameterless constructor first, so the collection and event subscription
		/// exist before the loaders are stored; _ForceDetectChanges stays null until SetServices.
		/// </summary>
		public StatePayrollTax(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		[Mapped]
		[Key]
		[Column("RecordId")]
		public int RecordId
		{
			get
			{
				return _RecordId;
			}
			set
			{
				// Assigning the value the property already holds raises no events and forces no
				// change detection.
				if (_RecordId != value)
				{
					// Changing is raised before the field is written and Changed after it, so
					// handlers can see the old and then the new value.
					SendPropertyChanging();
					_RecordId = value;
					SendPropertyChanged("RecordId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// This property is concurrency control.
		/// </summary>
		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			// Marked Timestamp, which makes it the concurrency token that Entity Framework Core
			// compares when saving.
			get
			{
				return _ChangeCtr;
			}
			set
			{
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
		/// Stored as int; the explicit IStatePayrollTax.State property below converts it to and
		/// from StateAndTerritory by cast.
		/// </summary>
		[Mapped]
		[Column("State")]
		public int State
		{
			get
			{
				return _State;
			}
			set
			{
				if (_State != value)
				{
					SendPropertyChanging();
					_State = value;
					SendPropertyChanged("State");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// StringLength(10) is only metadata; the setter itself does not check the length.
		/// </summary>
		[Mapped]
		[StringLength(10)]
		[Column("RegistrationNumber")]
		public string RegistrationNumber
		{
			get
			{
				return _RegistrationNumber;
			}
			set
			{
				if (_RegistrationNumber != value)
				{
					SendPropertyChanging();
					_RegistrationNumber = value;
					SendPropertyChanged("RegistrationNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[StringLength(10)]
		[Column("GroupNumber")]
		public string GroupNumber
		{
			get
			{
				return _GroupNumber;
			}
			set
			{
				if (_GroupNumber != value)
				{
					SendPropertyChanging();
					_GroupNumber = value;
					SendPropertyChanged("GroupNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("TaxableWagesExceedAmount")]
		public decimal TaxableWagesExceedAmount
		{
			get
			{
				return _TaxableWagesExceedAmount;
			}
			set
			{
				if (_TaxableWagesExceedAmount != value)
				{
					try
					{
						// The result is discarded; the call only tests that the value fits
						// precision 19 and scale 6, which leaves 13 digits before the point. For
						// example, 12345678901234.5 has 14 integer digits and fails.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						// On failure the field is untouched, no events are raised, and the caller
						// gets a HuxleyDataException with the NumericConversionOverflow code
						// wrapping the original exception.
						throw new HuxleyDataException(ExceptionCodes.NumericConversionOverflow, ex);
					}
					SendPropertyChanging();
					_TaxableWagesExceedAmount = value;
					SendPropertyChanged("TaxableWagesExceedAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("TaxableWagesExceptionAmount")]
		public decimal TaxableWagesExceptionAmount
		{
			get
			{
				return _TaxableWagesExceptionAmount;
			}
			set
			{
				if (_TaxableWagesExceptionAmount != value)
				{
					try
					{
						// Same decimal(19,6) range check and failure behaviour as
						// TaxableWagesExceedAmount; the decimal setters below repeat it.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.NumericConversionOverflow, ex);
					}
					SendPropertyChanging();
					_TaxableWagesExceptionAmount = value;
					SendPropertyChanged("TaxableWagesExceptionAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("DeductionReducedByAmount")]
		public decimal DeductionReducedByAmount
		{
			get
			{
				return _DeductionReducedByAmount;
			}
			set
			{
				if (_DeductionReducedByAmount != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.NumericConversionOverflow, ex);
					}
					SendPropertyChanging();
					_DeductionReducedByAmount = value;
					SendPropertyChanged("DeductionReducedByAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("DeductionReducedForEveryAmount")]
		public decimal DeductionReducedForEveryAmount
		{
			get
			{
				return _DeductionReducedForEveryAmount;
			}
			set
			{
				if (_DeductionReducedForEveryAmount != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.NumericConversionOverflow, ex);
					}
					SendPropertyChanging();
					_DeductionReducedForEveryAmount = value;
					SendPropertyChanged("DeductionReducedForEveryAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("PayrollTaxRatePercentage")]
		public decimal PayrollTaxRatePercentage
		{
			get
			{
				return _PayrollTaxRatePercentage;
			}
			set
			{
				if (_PayrollTaxRatePercentage != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.NumericConversionOverflow, ex);
					}
					SendPropertyChanging();
					_PayrollTaxRatePercentage = value;
					SendPropertyChanged("PayrollTaxRatePercentage");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("FringeBenefits")]
		public decimal FringeBenefits
		{
			get
			{
				return _FringeBenefits;
			}
			set
			{
				if (_FringeBenefits != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.NumericConversionOverflow, ex);
					}
					SendPropertyChanging();
					_FringeBenefits = value;
					SendPropertyChanged("FringeBenefits");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ContractorsPayments")]
		public decimal ContractorsPayments
		{
			get
			{
				return _ContractorsPayments;
			}
			set
			{
				if (_ContractorsPayments != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.NumericConversionOverflow, ex);
					}
					SendPropertyChanging();
					_ContractorsPayments = value;
					SendPropertyChanged("ContractorsPayments");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("OtherFees")]
		public decimal OtherFees
		{
			get
			{
				return _OtherFees;
			}
			set
			{
				if (_OtherFees != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.NumericConversionOverflow, ex);
					}
					SendPropertyChanging();
					_OtherFees = value;
					SendPropertyChanged("OtherFees");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Every read asks the lazy loader to load the navigation and then passes the set to the
		/// load invoker, before returning the backing field.
		/// </summary>
		[Mapped]
		public ICollection<StatePayrollTaxPayrollCategory> StatePayrollTaxPayrollCategory
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "StatePayrollTaxPayrollCategory");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_StatePayrollTaxPayrollCategory);
				}

				return _StatePayrollTaxPayrollCategory;
			}
			set
			{
				// The new collection is stored as given; only a NotifyingHashSet gets entity
				// services injected, and any other ICollection is used without them.
				_StatePayrollTaxPayrollCategory = value;

				(_StatePayrollTaxPayrollCategory as NotifyingHashSet<StatePayrollTaxPayrollCategory>)?.InjectEntityServices(this);

				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Reads the field directly rather than going through the RecordId or Id properties.
		/// </summary>
		int IEntityServices.RealId
		{
			get
			{
				return _RecordId;
			}
		}

		#region INotifyPropertyChanging Members

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		/// <summary>
		/// Always sends one shared args instance with an empty property name, so handlers are not
		/// told which property is about to change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			//// http://msdn.microsoft.com/en-us/library/ms811031.aspx
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		#endregion

		#region INotifyPropertyChanged Members

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void SendPropertyChanged(String propertyName)
		{
			//// http://msdn.microsoft.com/en-us/library/ms811031.aspx
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		/// <summary>
		/// Static and shared by all instances, so no allocation happens per notification.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Raises PropertyChanging for the parent before it points the child's back reference at
		/// this entity.
		/// </summary>
		private void attach_StatePayrollTaxPayrollCategory(StatePayrollTaxPayrollCategory entity)
		{
			SendPropertyChanging();
			entity.StatePayrollTax = this;
		}

		/// <summary>
		/// Clears the child's back reference after raising PropertyChanging, mirroring attach.
		/// </summary>
		private void detach_StatePayrollTaxPayrollCategory(StatePayrollTaxPayrollCategory entity)
		{
			SendPropertyChanging();
			entity.StatePayrollTax = null;
		}

		#region IEntityServices Members

		/// <summary>
		/// Each factory runs only when its field is still null, so services passed to the
		/// constructor or injected earlier are kept.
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
		/// Afterwards lazy loading, load invocation and forced change detection are all off until
		/// SetServices runs again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Writes the field directly, so resetting the key to 0 raises no events and forces no
		/// change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordId = 0;
		}

		#endregion

		/// <summary>
		/// Reads through the RecordId property, which returns the same field as RealId.
		/// </summary>
		public override int Id
		{
			get
			{
				return this.RecordId;
			}
		}

		/// <summary>
		/// Runs the parameterless constructor first, so the default collection and event
		/// subscription exist before Copy replaces the collection.
		/// </summary>
		protected StatePayrollTax(StatePayrollTax source) : this()
		{
			this.Copy(source);
		}

		/// <summary>
		/// Backs Clone: base state, then the source's tracking list, then clones of each of the
		/// source's children.
		/// </summary>
		protected void Copy(StatePayrollTax other)
		{
			CopyEntity(other);
			// Reading other.TrackingLines builds the source's list if it does not exist yet, which
			// may lazy load its children. The copy receives a clone of that list, with any pending
			// Added and Removed entries.
			_lines = ((ICloneable<IEntityTrackingCollection<IStatePayrollTaxPayrollCategoryRef>>)other.TrackingLines).Clone();

			// Assigned through the property, so the setter injects entity services into the new
			// set before the cloned children are added.
			this.StatePayrollTaxPayrollCategory = new NotifyingHashSet<StatePayrollTaxPayrollCategory>();
			foreach (StatePayrollTaxPayrollCategory child in other.StatePayrollTaxPayrollCategory)
			{
				this.StatePayrollTaxPayrollCategory.Add((StatePayrollTaxPayrollCategory)child.Clone());
			}

		}

		/// <summary>
		/// Null until TrackingLines is first read; after that it is never rebuilt from the
		/// children.
		/// </summary>
		private IEntityTrackingCollection<IStatePayrollTaxPayrollCategoryRef> _lines;
	  
		private IEntityTrackingCollection<IStatePayrollTaxPayrollCategoryRef> TrackingLines
		{
		  get 
		  { 
			if(_lines == null)
			{
				// Each child becomes a value object keyed by its category id and type; a child
				// with PayrollCategoryId 7 and type 1 becomes {7,
				// (StatePayrollTaxPayrollCategoryType)1}.
				var lines = this.StatePayrollTaxPayrollCategory.Select(e => new StatePayrollTaxPayrollCategoryRefVO
		  		{
		  			PayrollCategoryId = e.PayrollCategoryId,
			  		PayrollCategoryTypeEnum = (StatePayrollTaxPayrollCategoryType)e.PayrollCategoryType
				});
				// ToList takes a snapshot, so later changes to the child set do not alter the
				// tracking list.
				this._lines = new EntityTrackingCollection<IStatePayrollTaxPayrollCategoryRef, StatePayrollTaxPayrollCategoryRefVO, StatePayrollTaxPayrollCategoryRefVO>
				(lines.ToList().Cast<IStatePayrollTaxPayrollCategoryRef>());
			}
			return _lines; 
		   } 
		}

		#region IStatePayrollTax Members

		/// <summary>
		/// Returns a separate instance built by the copy constructor, with cloned children and a
		/// cloned tracking list.
		/// </summary>
		public ISAPIStatePayrollTax Clone()
		{
			return new StatePayrollTax(this);
		}

		StateAndTerritory IStatePayrollTax.State
		{
			get
			{
				return (StateAndTerritory)State;
			}
			set
			{
				State = (int)value;
			}
		}

		/// <summary>
		/// Exposes the tracking collection itself, so caller edits land in the same object whose
		/// Added and Removed entries drive persistence.
		/// </summary>
		public IList<IStatePayrollTaxPayrollCategoryRef> TaxablePayrollCategories
		{
			get
			{
				return TrackingLines;
			}
		}

		#endregion

		/// <summary>
		/// Children are created and prepared before base.PrepareForInsert runs.
		/// </summary>
		public override void PrepareForInsert()
		{
			

			// Only lines added since the list was built become new children; lines that came from
			// existing children are not re-created.
			foreach (var line in TrackingLines.Added)
			{
				// Adding the child to the collection fires the attach callback, which sets the
				// child's StatePayrollTax reference.
				var child = new StatePayrollTaxPayrollCategory(line.PayrollCategoryId, (int)line.PayrollCategoryTypeEnum);
				this.StatePayrollTaxPayrollCategory.Add(child);
				child.PrepareForInsert();
			}
			base.PrepareForInsert();
		}

		/// <summary>
		/// The result is the base list followed by the attach lists of every child.
		/// </summary>
		public override IEnumerable<IPersistable> GetListForAttach()
		{
		  var children = new List<IPersistable>();
		  
		  foreach(var child in StatePayrollTaxPayrollCategory)
		  {
		  	children.AddRange(child.GetListForAttach());
		  }

		  return base.GetListForAttach().Concat(children);
		}

		/// <summary>
		/// Children's delete change lists are gathered first, then merged into the base change
		/// list.
		/// </summary>
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
		  var insync = new List<IPersistable>();
		  var deletes = new List<IPersistable>();

		  foreach(var child in StatePayrollTaxPayrollCategory)
		  {
		  	var cl = child.GetChangeListForDelete();
		  	insync.AddRange(cl.ItemsToInsert);
		  	deletes.AddRange(cl.ItemsToDelete);
		  }

		  return base.GetChangeListForDelete().MergeWith(new ChangeList<IPersistable>(insync, deletes));
		}

		/// <summary>
		/// Each child is prepared before base.PrepareForUpdate runs.
		/// </summary>
		public override void PrepareForUpdate()
		{
			

			foreach (var item in this.StatePayrollTaxPayrollCategory)
			{
				item.PrepareForUpdate();
			}

			base.PrepareForUpdate();
		}

		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
		  var insert = new List<IPersistable>();
		  var deletes = new List<IPersistable>();

		  // An added line becomes an insert only when no child has the same category id and type,
		  // so re-adding an existing pair inserts nothing.
		  foreach (var line in TrackingLines.Added)
		  {
			if (this.StatePayrollTaxPayrollCategory.Count(e => e.PayrollCategoryId == line.PayrollCategoryId && e.PayrollCategoryType == (int)line.PayrollCategoryTypeEnum) == 0)
			{
			   var data = new StatePayrollTaxPayrollCategory(line.PayrollCategoryId, (int)line.PayrollCategoryTypeEnum);
			   // The foreign key is set from Id because the new row is not attached to the
			   // collection, so no back reference is set.
			   data.StatePayrollTaxId = Id;
			   insert.AddRange(data.GetChangeListForInsert().ItemsToInsert);
			}
		  }
          
		  // Lines that are neither added nor removed but have no matching child are also inserted,
		  // so every tracked line ends up with a row.
		  foreach (var line in TrackingLines.Where(t => !TrackingLines.Added.Contains(t) && !TrackingLines.Removed.Contains(t)))
		  {
			if (this.StatePayrollTaxPayrollCategory.Count(e => e.PayrollCategoryId == line.PayrollCategoryId && e.PayrollCategoryType == (int)line.PayrollCategoryTypeEnum) == 0)
		    {
			   var data = new StatePayrollTaxPayrollCategory(line.PayrollCategoryId, (int)line.PayrollCategoryTypeEnum);
			   data.StatePayrollTaxId = Id;
			   insert.AddRange(data.GetChangeListForInsert().ItemsToInsert);
			}
		  }

		  // Children whose id and type pair appears in the Removed entries.
		  IEnumerable<StatePayrollTaxPayrollCategory> matchedForDel = this.StatePayrollTaxPayrollCategory.Where(m => TrackingLines.Removed.Contains(new StatePayrollTaxPayrollCategoryRefVO
			  {
				  PayrollCategoryId = m.PayrollCategoryId, PayrollCategoryTypeEnum = (StatePayrollTaxPayrollCategoryType)m.PayrollCategoryType
			  }));
		  // Children with no matching line anywhere in the tracking list.
		  IEnumerable<StatePayrollTaxPayrollCategory> needToRemove =
			  this.StatePayrollTaxPayrollCategory.Where(e => !TrackingLines.Contains(new StatePayrollTaxPayrollCategoryRefVO
			  {
				  PayrollCategoryId = e.PayrollCategoryId, PayrollCategoryTypeEnum = (StatePayrollTaxPayrollCategoryType)e.PayrollCategoryType
			  }));

			  // Union drops duplicates, so a child in both sequences is added to the deletes once.
			  foreach (var item in matchedForDel.Union(needToRemove))
			  {
				  var cl = item.GetChangeListForDelete();
				  deletes.AddRange(cl.ItemsToDelete);
			  }


			  // The child inserts and deletes gathered here are merged into the base change list
			  // for the parent row.
			  return base.GetChangeListForUpdate().MergeWith(new ChangeList<IPersistable>(insert, deletes));
		}
	}
}
