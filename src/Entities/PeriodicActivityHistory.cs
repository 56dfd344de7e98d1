/*
 * Holds one period's units, sales and cost-of-sales figures for a row of the
 * PeriodicActivityHistory table, linked to a parent yearly record through YearlyActivityHistoryId.
 * Each mapped setter follows the same sequence: skip when the value is unchanged, raise
 * PropertyChanging, store the value, raise PropertyChanged, then ask the injected change-detection
 * service to re-scan. The three decimal setters first check that the value fits a SQL decimal of
 * precision 19, scale 3. The loader, invoker and change-detection services arrive through the
 * constructor or SetServices and are dropped by ClearServices, after which loading and detection
 * silently do nothing.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("PeriodicActivityHistory")]
	public class PeriodicActivityHistory  : IBusinessEntity
	{
	
        /// <summary>
        /// _RecordID is also reset directly by ResetEntityId, and _YearlyActivityHistoryId by the
        /// navigation setter; neither path raises change events.
        /// </summary>
        private int _RecordID;
        /// <summary>
        /// The setter compares this array by reference, so assigning a new array with the same
        /// bytes still counts as a change and raises events.
        /// </summary>
        private byte[] _ChangeCtr;
        private int _YearlyActivityHistoryId;
        private int _Period;
        private decimal? _Units;
        private decimal? _SalesAmount;
        private decimal? _CostOfSalesAmount;

        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate field, so
        /// subscribers are not serialized along with the entity.
        /// </summary>
        [field:NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NonSerialized]
        private YearlyActivityHistory _YearlyActivityHistory;

        /// <summary>
        /// The services are excluded from serialization, so a deserialized entity has none until
        /// SetServices runs. Until then, the null-conditional calls make loading and change
        /// detection no-ops.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        public PeriodicActivityHistory()
        {
            _YearlyActivityHistory = default(YearlyActivityHistory);
        }

        /// <summary>
        /// A caller can supply the loader and invoker up front. SetServices later fills only the
        /// services that are still null, so these survive, while change detection stays unset until
        /// that call.
        /// </summary>
        public PeriodicActivityHistory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [MappedAttribute, Key, Column("RecordID")]
        public int RecordID
        {
            get
            {
                return _RecordID;
    		}
            set
            {
                // Because of the equality guard, assigning the current value raises no events and
                // triggers no detection.
                if (_RecordID != value)
                {
                    // Changing is raised before the field is written and Changed after it, so
                    // listeners see the old value first. ForceDetectChanges runs last so that the
                    // new value is already visible to it.
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged(@"RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute, Timestamp, Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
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
                    SendPropertyChanged(@"ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute, Column("YearlyActivityHistoryId")]
        public int YearlyActivityHistoryId
        {
            get
            {
                return _YearlyActivityHistoryId;
    		}
            set
            {
                if (_YearlyActivityHistoryId != value)
                {
                    SendPropertyChanging();
                    _YearlyActivityHistoryId = value;
                    SendPropertyChanged(@"YearlyActivityHistoryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute, Column("Period")]
        public int Period
        {
            get
            {
                return _Period;
    		}
            set
            {
                if (_Period != value)
                {
                    SendPropertyChanging();
                    _Period = value;
                    SendPropertyChanged(@"Period");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute, Column("Units")]
        public decimal? Units
        {
            get
            {
                return _Units;
    		}
            set
            {
                if (_Units != value)
                {
    				// A null value needs no range check and goes straight to storage.
    				if (value.HasValue)
                    {
						try
						{
							// The converted result is discarded; the call only throws when the
							// value cannot fit precision 19, scale 3, which leaves at most 16
							// digits before the point. For example, 12345678901234567 (17 digits)
							// is rejected before any event, and the field keeps its old value.
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 3);
						}
						catch (Exception e)
						{
							// This is bad news for LLBL as LLBL doesn't understand the cause of the exception was this data violating the VALNEVIK SQL defaults for a decimal so instead to be sure we also throw a HuxleyDataException.
							throw new HuxleyDataException((ExceptionCodes)SystemExceptionCodes.ERR_INSERT, e);
						}
					}

                    SendPropertyChanging();
                    _Units = value;
                    SendPropertyChanged(@"Units");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute, Column("SalesAmount")]
        public decimal? SalesAmount
        {
            get
            {
                return _SalesAmount;
    		}
            set
            {
                if (_SalesAmount != value)
                {
    				if (value.HasValue)
                    {
						try
						{
							// This is the same precision 19, scale 3 fit check as for Units, done
							// before any event, so a rejected value raises nothing and changes
							// nothing.
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 3);
						}
						catch (Exception e)
						{
							// This is bad news for LLBL as LLBL doesn't understand the cause of the exception was this data violating the VALNEVIK SQL defaults for a decimal so instead to be sure we also throw a HuxleyDataException.
							throw new HuxleyDataException((ExceptionCodes)SystemExceptionCodes.ERR_INSERT, e);
						}
					}

                    SendPropertyChanging();
                    _SalesAmount = value;
                    SendPropertyChanged(@"SalesAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute, Column("CostOfSalesAmount")]
        public decimal? CostOfSalesAmount
        {
            get
            {
                return _CostOfSalesAmount;
    		}
            set
            {
                if (_CostOfSalesAmount != value)
                {
    				if (value.HasValue)
                    {
						try
						{
							// This is the same fit check again, so an oversized cost raises the
							// data exception with the conversion failure as its inner exception.
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 3);
						}
						catch (Exception e)
						{
							// This is bad news for LLBL as LLBL doesn't understand the cause of the exception was this data violating the VALNEVIK SQL defaults for a decimal so instead to be sure we also throw a HuxleyDataException.
							throw new HuxleyDataException((ExceptionCodes)SystemExceptionCodes.ERR_INSERT, e);
						}
					}

                    SendPropertyChanging();
                    _CostOfSalesAmount = value;
                    SendPropertyChanged(@"CostOfSalesAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

		/// <summary>
		/// This is the private navigation to the parent. Reading it first asks the lazy loader to
		/// fill _YearlyActivityHistory and then passes the result to the load invoker; both steps
		/// are skipped when the services are absent.
		/// </summary>
		[MappedAttribute]
		private YearlyActivityHistory YearlyActivityHistory
        {
            get
            {
				_LazyLoader?.Load(this, @"YearlyActivityHistory");
				_LoadInvoker?.Invoke(_YearlyActivityHistory);
                return _YearlyActivityHistory;
            }
            set
            {
                if (_YearlyActivityHistory != value)
                {
                    SendPropertyChanging();
                    _YearlyActivityHistory = value;
                    SendPropertyChanged(@"YearlyActivityHistory");

                    // The foreign key field is written directly, so no YearlyActivityHistoryId
                    // events fire. It takes the parent's RealId, and a null parent clears it to 0.
                    if (value != null)
                    {
                        _YearlyActivityHistoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _YearlyActivityHistoryId = 0;
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

		/// <summary>
		/// Navigation setters read this value through the interface and copy it into their own
		/// foreign key fields.
		/// </summary>
		int IEntityServices.RealId { get { return _RecordID; } }

        /// <summary>
        /// One shared args instance with no property name is reused for every PropertyChanging
        /// event, so listeners cannot tell from it which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Unlike the changing event, each call allocates new args carrying the name passed
                // by the setter.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Each factory is invoked only when its field is null, so existing services are never
        /// replaced and factories for services already present are never called.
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
        /// After this, navigation getters return whatever is already cached without loading, and
        /// setters no longer trigger change detection.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }

        /// <summary>
        /// The field is written directly, so no change events or detection follow.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

	}

}
